/*
 * Wraps one maintenance reminder item for editing. Every change to alert values or to the alert
 * flag is applied immediately. Built-in items are pushed to the maintenance controller and
 * refreshed from it, while custom items are saved in custom maintenance storage. Turning an alert
 * off and resetting an item each ask for confirmation through ConfirmRequest, and the reset
 * command is enabled only while the alert is on.
 */
using System.Windows;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;
using DRALAREN.PelsaRa.InstrumentPanel.Interactivity;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.InstrumentPanel.Models;
using System;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance
{
    internal class MaintenanceItemViewModel : ViewModel
    {
        private readonly InstrumentMaintenanceItem _item;

        public MaintenanceItemViewModel(InstrumentMaintenanceItem item)
        {
            _item = item;

            // Item notifications are forwarded under the same names, so bindings to the matching
            // wrapper properties refresh.
            _item.PropertyChanged += (sender, e) =>
            {
                RaisePropertyChanged(e.PropertyName);
            };

            GetDefaultsCommand = new DelegateCommand(GetDefaults);
            ResetCommand = new DelegateCommand(Reset, CanReset);
            ConfirmRequest = new InteractionRequest<ConfirmationNotification>();
        }

        public InstrumentMaintenanceItem Item
        {
            get { return _item; }
        }

        public Guid Uid
        {
            get { return Item.Uid; }
            set { Item.Uid = value; }
        }

        public string Component
        {
            get { return Item.Component; }
            set { Item.Component = value; }
        }

        public string Criteria
        {
            get { return Item.Criteria; }
            set { Item.Criteria = value; }
        }

        public double UsagePercentage
        {
            // The item stores a fraction, and this returns a percentage. For example, 0.25 gives
            // 25.
            get { return Item.UsagePercentage * 100; }
        }

        public string Remaining
        {
            get { return Item.Remaining; }
            set { Item.Remaining = value; }
        }

        public double AlertValue
        {
            get { return Item.AlertValue; }
            // There is no equality check, so every assignment applies and persists the item, even
            // when the value is unchanged.
            set
            {
                Item.AlertValue = value;

                if (IsCustom)
                {
                    // For custom items, the remaining text is rebuilt from the new alert value.
                    // For example, 30 gives "30" followed by the custom time unit.
                    Remaining = string.Format("{0} {1}", value.ToString(), Resources.CustomMaintenanceTimeUnit);
                }

                Apply();
            }
        }

        public double AlertWarningValue
        {
            get { return Item.AlertWarningValue; }
            set
            {
                Item.AlertWarningValue = value;

                Apply();
            }
        }

        public bool IsAlertOn
        {
            get { return Item.IsAlertOn; }
            set
            {
                // Turning the alert off only takes effect once the user answers Yes; turning it on
                // applies at once.
                if (value == false)
                {
                    ConfirmationNotification notification = new ConfirmationNotification
                    {
                        Title = Resources.ConfirmationText,
                        Tip = Resources.TurnOffAlertNotification
                    };

                    ConfirmRequest.Raise(notification, (x) =>
                    {
                        if (x.Result == MessageBoxResult.Yes)
                        {
                            SetIsAlertOn(value);
                        }
                    });
                }
                else
                {
                    SetIsAlertOn(value);
                }
            }
        }

        public bool IsCustom
        {
            get { return Item.IsCustom; }
            set { Item.IsCustom = value; }
        }

        public string[] AlertString
        {
            // The item holds the alert options as one semicolon-separated string. For example,
            // "a;b" gives two entries, and a null string gives null.
            get { return Item.AlertStrings != null ? Item.AlertStrings.Split(';') : null; }
        }

        public DelegateCommand GetDefaultsCommand { get; private set; }
        public DelegateCommand ResetCommand { get; private set; }

        public InteractionRequest<ConfirmationNotification> ConfirmRequest { get; private set; }

        /// <summary>
        /// The item is applied before the notifications, and the reset command is re-queried
        /// afterwards because CanReset reads IsAlertOn.
        /// </summary>
        private void SetIsAlertOn(bool value)
        {
            Item.IsAlertOn = value;
            Apply();

            RaisePropertyChanged(() => IsAlertOn);
            ResetCommand.RaiseCanExecuteChanged();
        }

        private void GetDefaults()
        {
            //the item is from dll
            if (!IsCustom)
            {
                // For built-in items, the defaults are loaded into the item, and then the item is
                // refreshed from the controller. Custom items are left unchanged.
                DeviceManager.Instance.MaintenanceController.GetDefaultsReminderItem(_item);

                DeviceManager.Instance.MaintenanceController.UpdateReminderItem(_item);
            }
        }

        private void Apply()
        {
            //the item is from dll
            if (!IsCustom)
            {
                // Built-in items are pushed by Id with their current warning value, then the item is
                // refreshed from the controller.
                DeviceManager.Instance.MaintenanceController.SetReminderItemValues(Item.Id, this.AlertValue, this.AlertWarningValue, this.IsAlertOn);

                DeviceManager.Instance.MaintenanceController.UpdateReminderItem(_item);
            }
            else
            {
                CustomMaintenanceStorage.Instance.UpdateMaintenance(Item);
            }
        }

        private void Reset()
        {
            ConfirmationNotification notification = new ConfirmationNotification
            {
                Title = Resources.ConfirmationText
            };

			// Custom items and items without statistics get a different confirmation text from
			// items that have statistics.
			if (IsCustom || Item.Statistics is InstrumentMaintenanceItemNoStatistics)
			{
				notification.Tip = Resources.ReminderNoStatisticsResetConfirmationText;
			}
			else
			{
				notification.Tip = Resources.ReminderWithStatisticsResetConfirmationText;
			}

            ConfirmRequest.Raise(notification, (x) =>
            {
                if (x.Result == MessageBoxResult.Yes)
                {
                    //the item is from dll
                    if (!IsCustom)
                    {
                        DeviceManager.Instance.MaintenanceController.ResetReminderItem(_item);

                        DeviceManager.Instance.MaintenanceController.UpdateReminderItem(_item);
                    }
                    else
                    {
						// A custom reset clears the current value and sets the remaining text back
						// to the full alert value before the change is stored.
						_item.CurrentValue = 0d;
                        _item.Remaining = string.Format("{0} {1}", _item.AlertValue, Resources.CustomMaintenanceTimeUnit);

                        CustomMaintenanceStorage.Instance.ResetMaintenance(_item);
                    }
                }
            }
            );
        }

        private bool CanReset()
        {
            return IsAlertOn;
        }
    }

    /// <summary>
    /// Base for the maintenance statistics view models, holding the item they describe; the
    /// placeholder subclass passes null.
    /// </summary>
    abstract class MaintenanceItemStaticsViewModel : ViewModel
    {
        private readonly InstrumentMaintenanceItem _item;

        public MaintenanceItemStaticsViewModel(InstrumentMaintenanceItem item)
        {
            _item = item;
        }

        public InstrumentMaintenanceItem Item
        {
            get { return _item; }
        }
    }
}
