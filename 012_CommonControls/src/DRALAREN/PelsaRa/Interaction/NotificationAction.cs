/*
 * When an interaction request fires, shows its Prism Notification as an OK-only Windows Forms
 * message box, using the notification's Content text and its Title.
 */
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
    /// Displays a Ok MessageBox only.
    ///  Based on: 
    ///    http://stackoverflow.com/questions/6464027/display-confirm-box-instead-of-popupwindow-trigger-with-mvvm-light-toolkit
    /// </summary>
    public class NotificationAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;
            if (AssociatedObject != null && args != null)
            {
                Notification notification = args.Context;
                
                // Nothing is shown while the element isn't loaded or the notification has no
                // Content.
                if (AssociatedObject.IsLoaded && notification != null && notification.Content != null)
                {
                    HwndSource hwndSource = PresentationSource.FromVisual(AssociatedObject) as HwndSource;
                    // The box is owned by the window that hosts the element; when no HwndSource is
                    // found, the handle passed is IntPtr.Zero.
                    MessageBox.Show(new Win32Window { Handle = hwndSource == null ? IntPtr.Zero : hwndSource.Handle }, notification.Content.ToString(), notification.Title);

                }

            }
        }
    }
}
