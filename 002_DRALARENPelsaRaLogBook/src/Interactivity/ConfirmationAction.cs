/*
 * Answers a LogBookConfirmation request with a Windows Forms Yes/No message box parented to the
 * element's window, stores the answer in Result, then runs the callback.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interactivity;
using System.Windows.Interop;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.Interaction;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    internal class ConfirmationAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            var originalContext = parameter as InteractionRequestedEventArgs;
            if (AssociatedObject != null && AssociatedObject.IsLoaded && originalContext != null)
            {
                var confirmation = originalContext.Context as LogBookConfirmation;

                // Without Content no box is shown and the callback is not invoked; the same holds
                // when the element is not loaded.
                if (confirmation != null && confirmation.Content != null)
                {
                    var handleSource = PresentationSource.FromVisual(AssociatedObject) as HwndSource;
                    // DialogResult is cast directly to MessageBoxResult, which holds because Yes
                    // and No have the same numeric values in both enums; a zero handle is used
                    // when no HwndSource is found.
                    confirmation.Result =
                        (MessageBoxResult)
                        System.Windows.Forms.MessageBox.Show(new Win32Window { Handle = (handleSource == null) ? System.IntPtr.Zero : handleSource.Handle }, confirmation.Content.ToString(), confirmation.Title, MessageBoxButtons.YesNo);

                    if (originalContext.Callback != null)
                    {
                        originalContext.Callback();
                    }
                }
            }
        }
    }
}
