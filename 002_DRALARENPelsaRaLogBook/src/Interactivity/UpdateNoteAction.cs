/*
 * Edits the note of an UpdateNoteNotification in a modal UpdateNoteDialog owned by the associated
 * element's root, prefilled with the current note and title.
 */
using System.Windows;
using System.Windows.Interactivity;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.LogBook.Views;
using DRALAREN.PelsaRa.Utility;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    public class UpdateNoteAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;
            if (args == null) { return; }

            var notification = args.Context as UpdateNoteNotification;
            if (notification == null) { return; }

            var dialog = new UpdateNoteDialog();

            WindowHelper.SetOwner(dialog, FrameworkElementHelper.FindRootElement(AssociatedObject));
            dialog.Note = notification.Note;
            dialog.Title = notification.Title;

            var result = dialog.ShowDialog();
            // Only an explicit true writes the edited note back; otherwise the original note
            // stays.
            if (result.HasValue && result.Value)
            {
                notification.Note = dialog.Note;
            }

            // The callback runs whether the dialog was accepted or cancelled.
            if (args.Callback != null)
            {
                args.Callback();
            }
        }
    }
}
