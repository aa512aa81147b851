using System.Windows;

namespace DRALAREN.PelsaRa.Behaviors
{
    /// <summary>
    /// Behavior that prevents a textbox form entering text that cannot be converted to an Integer
    /// </summary>
    public class IntegerTextBoxBehavior : TextFilter<System.Windows.Controls.TextBox>
    {
        /// <summary>
        /// Both typed text and pastes go through the inherited RegularExpression filter.
        /// OnDetaching removes the same two handlers.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            // hook in and also to any pastes
            AssociatedObject.PreviewTextInput += OnPreviewTextInput;
            DataObject.AddPastingHandler(AssociatedObject, OnPaste);
        }

        /// <summary>
        /// Unhooks exactly the handlers added in OnAttached, so attaching again does not double
        /// them.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();

            // hook off
            AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
            DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
        }
    }
}
