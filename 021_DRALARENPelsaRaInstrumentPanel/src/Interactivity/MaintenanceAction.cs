/*
 * Opens a modal MaintenanceDialog for a Prism interaction request whose context is a
 * MaintenanceNotification. When the user confirms, the dialog's component, description and alert
 * values are copied into that notification before the request's callback runs.
 */
using System.Windows;
using System.Windows.Interactivity;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Maintenance;
using Microsoft.Practices.Prism.Interactivity;

namespace DRALAREN.PelsaRa.InstrumentPanel.Interactivity
{
    /// <summary>
    /// This action will display an MaintenanceDialog (a custom window), in which you can input 
    /// the Maintenance Information
    /// </summary>
    public class MaintenanceAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;

            if (args != null)
            {
                var notification = args.Context as MaintenanceNotification;

                if (notification != null)
                {
                    var maintenanceDialog = new MaintenanceDialog();
                    maintenanceDialog.Title = notification.Title;
                    // The action must be attached, because AssociatedObject is dereferenced here
                    // to find the root element that becomes the dialog's owner.
                    maintenanceDialog.SetOwner(this.AssociatedObject.FindRootElement());

                    var dialogResult = maintenanceDialog.ShowDialog();
                    // ShowDialog returns a nullable bool, and only true counts as confirmation. On
                    // false or null the notification keeps its previous values and the callback
                    // never runs, so the raiser hears nothing back.
                    if (dialogResult.HasValue && dialogResult.Value)
                    {
                        notification.Component = maintenanceDialog.Component;
                        notification.Description = maintenanceDialog.Description;
                        notification.AlertValue = maintenanceDialog.AlertValue;
                        notification.AlertWarningValue = maintenanceDialog.AlertWarningValue;

                        if (args.Callback != null)
                        {
                            args.Callback();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Custom interaction request object to offer inputs for Custom Maintenance.
    /// </summary>
    public class MaintenanceNotification : Notification
    {
        /// <summary>
        /// Filled in by MaintenanceAction from the dialog; a cancelled dialog leaves these at their
        /// prior values, which are null or zero on a new instance.
        /// </summary>
        public string Component { get; set; }

        public string Description { get; set; }

        public int AlertValue { get; set; }

        public int AlertWarningValue { get; set; }
    }
}
