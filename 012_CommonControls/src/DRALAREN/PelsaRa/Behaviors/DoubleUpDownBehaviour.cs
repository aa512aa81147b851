/*
 * Attaches the inherited RegularExpression check to a DoubleUpDown, so typed and pasted text that
 * fails to match is rejected.
 */
using System.Windows;
using Xceed.Wpf.Toolkit;

namespace DRALAREN.PelsaRa.Behaviors
{
    public class DoubleUpDownBehaviour : TextFilter<DoubleUpDown>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            // hook in and also to any pastes
            AssociatedObject.PreviewTextInput += OnPreviewTextInput;
            DataObject.AddPastingHandler(AssociatedObject, OnPaste);
        }
    }
}
