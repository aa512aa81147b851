/*
 * Shows a Yes/No message box for a Prism interaction request whose context is a
 * ConfirmationNotification. The answer is stored in the notification's Result, and then the
 * request's callback runs so the raiser can read it there.
 */
using System.Windows;
using System.Windows.Interactivity;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.InstrumentPanel.Interactivity
{
    /// <summary>
    /// Action that react to InteractionRequest's raised event, with an ConfirmationNotification object
    /// </summary>
    public class ConfirmationAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;

            // Requests raised before the element is loaded, or with other argument types, are
            // dropped without a callback.
            if (this.AssociatedObject != null && this.AssociatedObject.IsLoaded && args != null)
            {
                var notification = args.Context as ConfirmationNotification;

                if (notification != null)
                {
	                notification.Result = MessageBox.Show(notification.Tip,
					                                notification.Title,
					                                MessageBoxButton.YesNo);

                    // The callback runs whichever button is chosen, so the raiser tells Yes from
                    // No only by Result.
                    if (args.Callback != null)
                    {
                        args.Callback();
                    }
                }
            }
        }
    }

    public class ConfirmationNotification : Notification
    {
        public string Tip { get; set; }

        public MessageBoxButton ConfirmationType { get; set; }

        public MessageBoxResult Result { get; set; }

        public ConfirmationNotification()
        {
            this.ConfirmationType = MessageBoxButton.YesNo;
        }
    }
}
