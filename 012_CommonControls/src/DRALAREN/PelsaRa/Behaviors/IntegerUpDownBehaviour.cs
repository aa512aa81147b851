/*
 * Attaches the inherited RegularExpression check to an IntegerUpDown, so typed characters and
 * pasted text that don't match are rejected.
 */
using System.Windows;
using Xceed.Wpf.Toolkit;

namespace DRALAREN.PelsaRa.Behaviors
{
    public class IntegerUpDownBehaviour : TextFilter<IntegerUpDown>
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
