using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interactivity;
using System.Windows.Interop;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using MessageBox = System.Windows.Forms.MessageBox;

namespace DRALAREN.PelsaRa.Interaction
{
    /// <summary>
    /// Displays a Yes/No MessageBox and provides an action with the yes/no response
    ///  Based on: 
    ///    http://stackoverflow.com/questions/6464027/display-confirm-box-instead-of-popupwindow-trigger-with-mvvm-light-toolkit
    /// </summary>
    public class ConfirmationAction : TriggerAction<System.Windows.FrameworkElement>
    {
        /// <summary>
        /// This acts only when the element is loaded and the context is a Confirmation with
        /// content. Otherwise Confirmed keeps its value and Callback is not called.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;
            if (AssociatedObject != null && AssociatedObject.IsLoaded && args != null)
            {
                var confirmation = args.Context as Confirmation;
                if (confirmation != null && confirmation.Content != null)
                {
                    // The hosting window's handle makes the box modal to it. When the element has
                    // no HwndSource, IntPtr.Zero is passed instead.
                    HwndSource hwndSource = PresentationSource.FromVisual(AssociatedObject) as HwndSource;

                    // save returned value
                    confirmation.Confirmed = (MessageBox.Show(new Win32Window { Handle = hwndSource == null ? System.IntPtr.Zero : hwndSource.Handle },  confirmation.Content.ToString(), confirmation.Title, MessageBoxButtons.YesNo) == DialogResult.Yes);

                    //we have to call "Callback" in order to allow the viewmodels to continue if they have "pause" their process
                    if (args.Callback != null)
                    {
                        // This runs after Confirmed is set, so the callback can read the answer.
                        args.Callback();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps a raw window handle so Windows Forms dialogs can take a WPF window as their owner.
    /// </summary>
    public class Win32Window : System.Windows.Forms.IWin32Window
    {
        public IntPtr Handle { get; set; }
    }
}
