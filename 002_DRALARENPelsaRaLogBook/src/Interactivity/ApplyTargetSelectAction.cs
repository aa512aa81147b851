/*
 * Handles an ApplyTargetSelectNotification request with a modal ApplyTargetSelectDialog, seeded
 * from the notification and owned by the associated element's root; on acceptance the chosen type
 * and file name are copied back before the callback runs.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.LogBook.Views;
using System.Windows.Interactivity;
using DRALAREN.PelsaRa.Utility;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    public class ApplyTargetSelectAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;
            if (args == null) { return; }

            var notification = args.Context as ApplyTargetSelectNotification;
            if (notification == null) { return; }

            var dialog = new ApplyTargetSelectDialog(notification.DefaultTargetFolder, notification.TargetExtension);
            dialog.Title = notification.Title;
            WindowHelper.SetOwner(dialog, FrameworkElementHelper.FindRootElement(AssociatedObject));
            var result = dialog.ShowDialog();
            // Only an explicit true counts; cancel or close leaves the notification unchanged and
            // skips the callback.
            if (result.HasValue && result.Value)
            {
                notification.TargetType = dialog.ApplyTargetType;
                notification.TargetFileName = dialog.TargetFileName;

                if (args.Callback != null)
                {
                    args.Callback();
                }
            }
        }
    }
}
