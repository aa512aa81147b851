/*
 * Interaction payload describing a progress update: which kind of progress notification it is and
 * the current progress value.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    #region ProgressBarNotification

    public class ProgressBarNotification : Notification
    {
        #region Properties

        public ProgressBarNotificationType NotificationType { get; set; }

        public int Progress { get; set; }

        #endregion
    }
    #endregion
}
