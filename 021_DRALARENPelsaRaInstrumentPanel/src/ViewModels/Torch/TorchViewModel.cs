/*
 * Offers X, Y and Z torch position controls. Each one reads its live position and step from the
 * device manager's torch controller and writes a setpoint back to it. A 500 ms dispatcher timer
 * re-raises CurrentValue on every item, so the view keeps showing fresh positions.
 * ViewLoadedCommand copies each live position into its setpoint, and that assignment goes through
 * the setter. X and Y let the controller adjust the value before writing it. Z writes only values
 * within ±3.0 and reports other values as a validation error.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using CommonControls.Utility;
using Microsoft.Practices.Prism.Commands;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Torch
{
    internal class TorchViewModel : ViewModel
    {
        // ReSharper disable NotAccessedField.Local
        private System.Windows.Threading.DispatcherTimer _timer;
        // ReSharper restore NotAccessedField.Local

        public TorchViewModel()
        {
            // The list is built once, in a fixed X, Y, Z order; both the timer and ViewLoaded walk
            // this same list.
            Items = new List<TorchItemViewModel> { new TorchXViewModel(), new TorchYViewModel(), new TorchZViewModel() };

            ViewLoadedCommand = new DelegateCommand(ViewLoaded);

            _timer = new System.Windows.Threading.DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500); // 500ms
            _timer.Tick += (sender, e) =>
            {
                foreach (var item in Items)
                {
                    item.RaiseCurrentValueChanged();
                }
            };
            _timer.Start();

            // Acquisition status can change on another thread, so the IsEnable notification is
            // sent through the view model's dispatcher.
            DeviceManager.Instance.AcquiringStatusChanged += (sender, e) => Dispatcher.CheckAccessAndInvoke(() => RaisePropertyChanged(() => IsEnable));
        }

        public bool IsEnable
        {
            get
            {
                // True only during an instrument control session, and then only when security is
                // off or nothing is acquiring. Example: security on while acquiring gives false;
                // security off while acquiring gives true.
                return ((!DeviceManager.Instance.IsAcquiring && ServiceLocator.EnhancedSecurityService.IsSecurityEnabled)
                    || !ServiceLocator.EnhancedSecurityService.IsSecurityEnabled)
                    && DeviceManager.Instance.IsInstrumentControlSession;
            }
        }

        public IList<TorchItemViewModel> Items { get; private set; }

        public DelegateCommand ViewLoadedCommand { get; private set; }
        private void ViewLoaded()
        {
            foreach (var item in Items)
            {
                item.Initialize();
            }
        }
    }

    internal abstract class TorchItemViewModel : ViewModel
    {
        /// <summary>
        /// The setpoint is shared by all subclasses; X and Y pass this field by ref so the
        /// controller can adjust it in place.
        /// </summary>
        protected double _settingValue;

        public void RaiseCurrentValueChanged()
        {
            RaisePropertyChanged(() => CurrentValue);
        }

        /// <summary>
        /// Assigning through the setter means nothing is sent when the live value equals the stored
        /// setpoint. Otherwise the setter validates the value and writes it to the controller.
        /// </summary>
        public void Initialize()
        {
            SettingValue = CurrentValue;
        }

        public abstract String Description { get; }

        public abstract double CurrentValue { get; }

        public abstract double Step { get; set; }
        public abstract double SettingValue { get; set; }
    }

    internal class TorchXViewModel : TorchItemViewModel
    {
        public override String Description { get { return Resources.TorchDescX; } }

        public override double CurrentValue { get { return DeviceManager.Instance.TorchController.X; } }

        /// <summary>
        /// The step is not stored here; it is read from and written to the controller, with a
        /// notification only when the value changes.
        /// </summary>
        public override double Step
        {
            get { return DeviceManager.Instance.TorchController.XStep; }
            set
            {
                if (DeviceManager.Instance.TorchController.XStep != value)
                {
                    DeviceManager.Instance.TorchController.XStep = value;
                    RaisePropertyChanged(() => Step);
                }
            }
        }

        public override double SettingValue
        {
            get { return _settingValue; }
            set
            {
                // The check compares the incoming value, before adjustment, with the stored one.
                if (_settingValue != value)
                {
                    _settingValue = value;
                    // The controller may change the value here. The notification comes after this
                    // call, so the view shows the adjusted value, and that is the value written to
                    // X.
                    DeviceManager.Instance.TorchController.GetValidX(ref _settingValue);

                    RaisePropertyChanged(() => SettingValue);
                    DeviceManager.Instance.TorchController.X = _settingValue;
                }
            }
        }
    }

    internal class TorchYViewModel : TorchItemViewModel
    {
        public override String Description { get { return Resources.TorchDescY; } }

        public override double CurrentValue { get { return DeviceManager.Instance.TorchController.Y; } }

        public override double Step
        {
            get { return DeviceManager.Instance.TorchController.YStep; }
            set
            {
                if (DeviceManager.Instance.TorchController.YStep != value)
                {
                    DeviceManager.Instance.TorchController.YStep = value;
                    RaisePropertyChanged(() => Step);
                }
            }
        }

        public override double SettingValue
        {
            get { return _settingValue; }
            set
            {
                if (_settingValue != value)
                {
                    _settingValue = value;
                    // Same order as X: adjust through the controller, notify, then write Y.
                    DeviceManager.Instance.TorchController.GetValidY(ref _settingValue);

                    RaisePropertyChanged(() => SettingValue);
                    DeviceManager.Instance.TorchController.Y = _settingValue;
                }
            }
        }
    }

    internal class TorchZViewModel : TorchItemViewModel, System.ComponentModel.IDataErrorInfo
    {
        public override String Description { get { return Resources.TorchDescZ; } }

        public override double CurrentValue { get { return DeviceManager.Instance.TorchController.Z; } }

        public override double Step
        {
            get { return DeviceManager.Instance.TorchController.ZStep; }
            set
            {
                if (DeviceManager.Instance.TorchController.ZStep != value)
                {
                    DeviceManager.Instance.TorchController.ZStep = value;
                    RaisePropertyChanged(() => Step);
                }
            }
        }

        public override double SettingValue
        {
            get { return _settingValue; }
            set
            {
                if (_settingValue != value)
                {
                    // An out-of-range value is still stored and notified, so the binding shows the
                    // range error for it; only valid values reach the controller.
                    _settingValue = value;

                    RaisePropertyChanged(() => SettingValue);

                    if (IsValid())
                    {
                        DeviceManager.Instance.TorchController.Z = _settingValue;
                    }
                }
            }
        }

        private bool IsValid()
        {
            // Inclusive bound: 3.0 and -3.0 are valid, while 3.01 is not.
            return Math.Abs(_settingValue) <= 3.0;
        }

        //
        // DataErrorInfo
        //
        #region IDataErrorInfo Members

        public string this[string columnName]
        {
            get
            {
                // Only SettingValue is validated; other properties report no error.
                if (columnName == "SettingValue")
                {
                    if (!IsValid())
                        return Resources.ZOutOfRange;
                }

                return null;
            }
        }
        
        public string Error { get { return null; } }

        #endregion
    }
}
