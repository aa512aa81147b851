/*
 * Confirmation payload that defaults its button set to Yes/No and carries the user's answer back
 * in Result for the requester's callback.
 */
using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    public class LogBookConfirmation : Notification
    {
        public LogBookConfirmation()
        {
            ConfirmationType = MessageBoxButton.YesNo;
        }

        public MessageBoxButton ConfirmationType { get; set; }

        public MessageBoxResult Result { get; set; }
    }
}
