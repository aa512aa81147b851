/*
 * Presents a pump control panel over the pump controller held by DeviceManager.Instance; this view
 * model stores almost no pump state itself. Property getters read straight from the controller.
 * Setters push values to it, put the controller's Status or a resource message into
 * DisplayMessage, and record out-of-range errors in _errors, which the IDataErrorInfo indexer
 * serves to bindings. Command handlers call a controller action, then reassign Speed so the new
 * speed is written back and Speed/IsRunning are re-raised. Diagnostics ItemsChanged events also
 * re-raise Speed and IsRunning, except while HasFocusPumpSpeed is true.
 */
#region Using directive

using System;
using System.ComponentModel;
using System.Collections;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.InstrumentPanel.Exceptions;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;

#endregion Using directive

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    /// <summary>
    /// Most controller-specific members cast PumpControler to IPKIPumpController or
    /// IMiniPulsPumpController. Which members apply depends on the current pump type.
    /// </summary>
    internal sealed class PeristalticViewModel : ViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Upper speed limit for non-Gama instruments. The constructor mirrors it to get the lower
        /// limit, giving a range of -48 to 48.
        /// </summary>
        private const double MAXPUMPSPEED = 48.0;
        /// <summary>
        /// Upper speed limit used when GlobalSettingsService reports the Gama family, giving a
        /// range of -150 to 150.
        /// </summary>
        private const double MAXPUMPSPEED_GAMA_FAMILY = 150.0;

        /// <summary>
        /// Maps a property name, such as "Speed", to its current out-of-range message. Setters
        /// remove their key before trying the write, so a later successful write clears the error
        /// and Hashtable.Add never meets a duplicate key.
        /// </summary>
        private Hashtable _errors;
        private string _displayMessage;
        /// <summary>
        /// Last nonzero speed seen when Speed was assigned. PlayPause restores it to resume the
        /// pump.
        /// </summary>
        private double? _lastSpeed;
        /// <summary>
        /// Previous diagnostic speed returned by the Speed getter. It is used only to detect a
        /// change and announce it in DisplayMessage.
        /// </summary>
        private double? _lastReadSpeed;
        private bool _HasFocusPumpSpeed;
        private double _MaxPumpSpeed;
        private double _MinPumpSpeed;
        private double _MaxPumpIdleSpeed;
        private double _MinPumpIdleSpeed;

        /// <summary>
        /// Formatted on every read, so it reflects MaxPumpSpeed at the time the binding reads it.
        /// </summary>
        public string PumpSpeedTT { get { return string.Format(Resources.PeriPumpSpeedTBTT, MaxPumpSpeed); } }

        public PeristalticViewModel()
        {
            _errors = new Hashtable();
            SpeedMinusCommand = new DelegateCommand(SpeedMinus);
            SpeedPlusCommand = new DelegateCommand(SpeedPlus);
            SpeedFastCommand = new DelegateCommand(SpeedFast);
            DirectionClockwiseRotateCommand = new DelegateCommand(DirectionClockwiseRotate);
            DirectionCounterClockwiseRotateCommand = new DelegateCommand(DirectionCounterClockwiseRotate);
            PlayPauseCommand = new DelegateCommand(PlayPause);
            ConnectOrDisconnectCommand = new DelegateCommand(ConnectOrDisconnect, CanConnectOrDisconnect);

            // Looks up the status text with the pump type's enum name as the resource key.
            DisplayMessage = string.Format(Resources.PumpSelectionStatusFormat, Resources.ResourceManager.GetString(PumpType.ToString()));
            
            // Lets periodic diagnostics readings reach the view without any user action.
            DeviceManager.Instance.DiagnosticsController.ItemsChanged += new EventHandler(OnDiagnosticsControllerItemsChanged);

            bool isGamaFamily = ServiceLocator.GlobalSettingsService.IsGamaFamily;
            MaxPumpSpeed = isGamaFamily ? MAXPUMPSPEED_GAMA_FAMILY : MAXPUMPSPEED;
            MinPumpSpeed = -MaxPumpSpeed;

            MaxPumpIdleSpeed = isGamaFamily ? MAXPUMPSPEED_GAMA_FAMILY : MAXPUMPSPEED;
            MinPumpIdleSpeed = -MaxPumpIdleSpeed;
        }

        /// <summary>
        /// Skipping refresh while the speed field has focus keeps incoming readings from replacing
        /// a value the user is still typing.
        /// </summary>
        private void OnDiagnosticsControllerItemsChanged(object sender, EventArgs e)
        {
            if (!HasFocusPumpSpeed)
            {
                RaisePropertyChanged(() => Speed);
                RaisePropertyChanged(() => IsRunning);
            }
        }


        public bool HasFocusPumpSpeed
        {
            get { return _HasFocusPumpSpeed; }
            set
            {
                if (_HasFocusPumpSpeed != value)
                {
                    _HasFocusPumpSpeed = value;
                    RaisePropertyChanged(() => HasFocusPumpSpeed);
                }
            }
        }

        public double MaxPumpSpeed
        {
            get 
            {
                return _MaxPumpSpeed; 
            }
            set
            {
                if (_MaxPumpSpeed != value)
                {
                    _MaxPumpSpeed = value;
                    RaisePropertyChanged(() => MaxPumpSpeed);
                }
            }
        }
        public double MinPumpSpeed
        {
            get
            {
                return _MinPumpSpeed;
            }
            set
            {
                if (_MinPumpSpeed != value)
                {
                    _MinPumpSpeed = value;
                    RaisePropertyChanged(() => MinPumpSpeed);
                }
            }
        }

        public double MaxPumpIdleSpeed
        {
            get
            {
                return _MaxPumpIdleSpeed;
            }
            set
            {
                if (_MaxPumpIdleSpeed != value)
                {
                    _MaxPumpIdleSpeed = value;
                    RaisePropertyChanged(() => MaxPumpIdleSpeed);
                }
            }
        }
        public double MinPumpIdleSpeed
        {
            get
            {
                return _MinPumpIdleSpeed;
            }
            set
            {
                if (_MinPumpIdleSpeed != value)
                {
                    _MinPumpIdleSpeed = value;
                    RaisePropertyChanged(() => MinPumpIdleSpeed);
                }
            }
        }

        public PumpTypes PumpType { get { return DeviceManager.Instance.CurrentPumpType; } }
        /// <summary>
        /// Setting true selects DRALAREN_PUMP, and setting false selects RPFQ12. RefreshUI then
        /// re-raises every controller-backed property and re-evaluates ConnectOrDisconnectCommand,
        /// whose enablement depends on this value.
        /// </summary>
        public bool UseInternalPump
        {
            get
            {
                return DeviceManager.Instance.CurrentPumpType == PumpTypes.DRALAREN_PUMP;
            }
            set
            {
                if (UseInternalPump != value)
                {
                    DeviceManager.Instance.CurrentPumpType = value ? PumpTypes.DRALAREN_PUMP : PumpTypes.RPFQ12;
                    DisplayMessage = string.Format(Resources.PumpSelectionStatusFormat, Resources.ResourceManager.GetString(PumpType.ToString()));
                    this.RefreshUI();
                    RaisePropertyChanged(() => UseInternalPump);
                }
            }
        }

        public string DisplayMessage
        {
            get
            {
                return _displayMessage;
            }
            set
            {
                if (_displayMessage != value)
                {
                    _displayMessage = value;
                    RaisePropertyChanged(() => DisplayMessage);
                }
            }
        }

        public double? Speed
        {
            get 
            {
                // Every read goes to the controller. A read therefore also has side effects: it
                // may update _lastReadSpeed and DisplayMessage.
                double? speed = DeviceManager.Instance.PumpControler.DiagnosticSpeed;
                // A null first reading leaves nothing recorded, so the next non-null reading is
                // stored silently instead of being announced.
                if (!_lastReadSpeed.HasValue)
                {
                    _lastReadSpeed = speed;
                }
                else  if (_lastReadSpeed.HasValue)
                {
                    // Example: the previous read was 10.0 and the current one is 12.5.
                    // DisplayMessage becomes "Pump speed was set to: 12.5", and 12.5 becomes the
                    // new reference value.
                    if (_lastReadSpeed.Value != speed)
                    {
                        DisplayMessage = string.Format("Pump speed was set to: {0:N1}", speed);
                        _lastReadSpeed = speed;
                    }
                }
                return speed; 
            }
            set 
            {
                // Reads the current speed before writing the new one. A stop command (value 0)
                // therefore still leaves the running speed in _lastSpeed. Example: running at 12.5
                // and set to 0, _lastSpeed stays 12.5.
                double? actualSpeed = Speed;
                if (actualSpeed != null && actualSpeed != 0)
                {
                    _lastSpeed = actualSpeed;
                }
                _errors.Remove(PropertySupport.ExtractPropertyName(() => Speed));
                try
                {
                    // The controller validates the value. An out-of-range value raises
                    // ValueOutOfRanageException, whose MinValue and MaxValue fill the message
                    // shown by the indexer.
                    DeviceManager.Instance.PumpControler.Speed = value;
                    DisplayMessage = DeviceManager.Instance.PumpControler.Status;
                }
                catch (ValueOutOfRanageException<double> ex)
                {
                    _errors.Add(PropertySupport.ExtractPropertyName(() => Speed), string.Format(Resources.InputValueOutOfRange, ex.MinValue, ex.MaxValue));
                }

                // Raised even when the write failed, so the view re-reads the controller's actual
                // speed and the error state.
                RaisePropertyChanged(() => Speed);
                RaisePropertyChanged(() => IsRunning);
            }
        }

        public bool StayOnWhenSoftwareClosed
        {
            // Reports false for controllers that are not IPKIPumpController, instead of casting.
            get { return DeviceManager.Instance.PumpControler is IPKIPumpController && ((IPKIPumpController)DeviceManager.Instance.PumpControler).StayOnWhenSoftwareClose; }
            set
            {
                if (((IPKIPumpController)DeviceManager.Instance.PumpControler).StayOnWhenSoftwareClose != value)
                {
                    ((IPKIPumpController)DeviceManager.Instance.PumpControler).StayOnWhenSoftwareClose = value;
                    DisplayMessage = value ? Resources.PumpStayOnWhenClose : Resources.PumpShutdownWhenClose;
                    RaisePropertyChanged(() => StayOnWhenSoftwareClosed);
                }
            }
        }

        public bool EnableTubingSaver
        {
            get 
            {
                // Non-DRALAREN pumps always report false here, without touching the controller.
                if (PumpType != PumpTypes.DRALAREN_PUMP)
                {
                    return false;
                }
                return ((IPKIPumpController)DeviceManager.Instance.PumpControler).EnableTubingSaverDelayTime;
            }
            set
            {
                if (((IPKIPumpController)DeviceManager.Instance.PumpControler).EnableTubingSaverDelayTime != value)
                {
                    try
                    { 
                        ((IPKIPumpController)DeviceManager.Instance.PumpControler).EnableTubingSaverDelayTime = value;
                        DisplayMessage = value ? string.Format( Resources.TubeSaverEnabledFormat, TubingDelayTime) : Resources.TubeSaverDisabled;
                    }
                    catch (PumpException)
                    {
                        DisplayMessage = DeviceManager.Instance.PumpControler.Status;
                    }
                    // Assigns the reread value through the TubingDelayTime setter. Because the
                    // value equals the controller's, nothing is written back; the setter only
                    // clears that field's error and re-raises the delay.
                    TubingDelayTime = ((IPKIPumpController)DeviceManager.Instance.PumpControler).TubingSaverDelayTime;
                    RaisePropertyChanged(() => EnableTubingSaver);
                }
            }
        }

        public double TubingDelayTime
        {
            get 
            {
                // Non-IPKIPumpController controllers report 0.
                return DeviceManager.Instance.PumpControler is IPKIPumpController ? ((IPKIPumpController)DeviceManager.Instance.PumpControler).TubingSaverDelayTime : 0;
            }
            set
            {
                _errors.Remove(PropertySupport.ExtractPropertyName(() => TubingDelayTime));
                if (((IPKIPumpController)DeviceManager.Instance.PumpControler).TubingSaverDelayTime != value)
                {
                    try
                    {
                        ((IPKIPumpController)DeviceManager.Instance.PumpControler).TubingSaverDelayTime = value;
                        // A delay of 0 turns the saver off through the EnableTubingSaver setter.
                        // That setter, if the saver was on, writes false, shows TubeSaverDisabled,
                        // and re-raises both properties.
                        if (value == 0)
                        {
                            EnableTubingSaver = false;
                        }
                        else
                        {
                            // Reads TubingDelayTime back instead of using value, so the message
                            // shows the delay as the controller stored it.
                            DisplayMessage = string.Format(Resources.TubeSaverEnabledFormat, TubingDelayTime);
                        }
                    }
                    catch (ValueOutOfRanageException<double> ex)
                    {
                        _errors.Add(PropertySupport.ExtractPropertyName(() => TubingDelayTime), string.Format(Resources.InputValueOutOfRange, ex.MinValue, ex.MaxValue));
                    }
                    catch (PumpException)
                    {
                        DisplayMessage = DeviceManager.Instance.PumpControler.Status;
                    }
                }
                // Raised in every case, including an unchanged value or a rejected one, so the
                // field shows the controller's value again.
                RaisePropertyChanged(() => TubingDelayTime);
            }
        }

        public bool StartPumpAfterPlasmaIgnition
        {
            get 
            {
                if (PumpType != PumpTypes.DRALAREN_PUMP)
                {
                    return false;
                }
                // Reachable only for DRALAREN_PUMP; other pump types return false above.
                return ((IPKIPumpController)DeviceManager.Instance.PumpControler).StartPumpAfterPlasmaIgnition;
            }
            set
            {
                if (((IPKIPumpController)DeviceManager.Instance.PumpControler).StartPumpAfterPlasmaIgnition != value)
                {
                    try
                    {
                        ((IPKIPumpController)DeviceManager.Instance.PumpControler).StartPumpAfterPlasmaIgnition = value;
                        DisplayMessage = value ? string.Format(Resources.StartPumpAfterPlasmaIgnitionEnabledFormat, PumpIdleSpeed) : Resources.StartPumpAfterPlasmaIgnitionDisabled;
                    }
                    catch (PumpException)
                    {
                        DisplayMessage = DeviceManager.Instance.PumpControler.Status;
                    }
                    // Goes through the PumpIdleSpeed setter. An unchanged nonzero value clears
                    // that field's error and re-raises it without writing to the controller.
                    PumpIdleSpeed = ((IPKIPumpController)DeviceManager.Instance.PumpControler).IdlePumpSpeed;
                    RaisePropertyChanged(() => StartPumpAfterPlasmaIgnition);
                }
            }
        }

        public double PumpIdleSpeed
        {
            get 
            {
                return DeviceManager.Instance.PumpControler is IPKIPumpController ? ((IPKIPumpController)DeviceManager.Instance.PumpControler).IdlePumpSpeed : 0;
            }
            set
            {
                _errors.Remove(PropertySupport.ExtractPropertyName(() => PumpIdleSpeed));
                // A zero idle speed is never written. Example: the user enters 0 while the
                // controller holds 20; the closing RaisePropertyChanged makes the field show 20
                // again.
                if (((IPKIPumpController)DeviceManager.Instance.PumpControler).IdlePumpSpeed != value && value != 0)
                {
                    try
                    {
                        ((IPKIPumpController)DeviceManager.Instance.PumpControler).IdlePumpSpeed = value;
                        // Formats the message with the controller's read-back idle speed, not the
                        // entered value.
                        DisplayMessage = string.Format(Resources.StartPumpAfterPlasmaIgnitionEnabledFormat, PumpIdleSpeed);
                    }
                    catch (ValueOutOfRanageException<double> ex)
                    {
                        _errors.Add(PropertySupport.ExtractPropertyName(() => PumpIdleSpeed), string.Format(Resources.InputValueOutOfRange, ex.MinValue, ex.MaxValue));
                    }
                    catch (PumpException)
                    {
                        DisplayMessage = DeviceManager.Instance.PumpControler.Status;
                    }
                }
                RaisePropertyChanged(() => PumpIdleSpeed);
            }
        }
        
        public bool IsConnected
        {
            // Only IMiniPulsPumpController reports a connection state; every other controller
            // counts as not connected.
            get { return DeviceManager.Instance.PumpControler is IMiniPulsPumpController && ((IMiniPulsPumpController)DeviceManager.Instance.PumpControler).IsConnected; }
        }

        public bool IsRunning
        {
            // A null reading counts as stopped. Each call reads Speed, so it can also update
            // DisplayMessage.
            get { return Speed != null ? Speed.Value != 0.0 : false; }
        }

        public DelegateCommand SpeedMinusCommand { get; private set; }
        public DelegateCommand SpeedPlusCommand { get; private set; }
        public DelegateCommand SpeedFastCommand { get; private set; }
        public DelegateCommand DirectionClockwiseRotateCommand { get; private set; }
        public DelegateCommand DirectionCounterClockwiseRotateCommand { get; private set; }
        public DelegateCommand PlayPauseCommand { get; private set; }
        public DelegateCommand ConnectOrDisconnectCommand { get; private set; }

        /// <summary>
        /// Each handler below follows the same pattern: run a controller action, show its Status,
        /// then reassign the controller's Speed. The reassignment writes it back, records
        /// _lastSpeed, sets DisplayMessage to Status again, and raises Speed and IsRunning.
        /// </summary>
        private void SpeedMinus()
        {
            DeviceManager.Instance.PumpControler.SlowDown();
            DisplayMessage = DeviceManager.Instance.PumpControler.Status;
            Speed = DeviceManager.Instance.PumpControler.Speed;
        }

        private void SpeedPlus()
        {
            DeviceManager.Instance.PumpControler.SpeedUp();
            DisplayMessage = DeviceManager.Instance.PumpControler.Status;
            Speed = DeviceManager.Instance.PumpControler.Speed;
        }

        private void SpeedFast()
        {
            DeviceManager.Instance.PumpControler.Fast();
            DisplayMessage = DeviceManager.Instance.PumpControler.Status;
            Speed = DeviceManager.Instance.PumpControler.Speed;
        }

        private void DirectionClockwiseRotate()
        {
            DeviceManager.Instance.PumpControler.Clockwise();
            DisplayMessage = DeviceManager.Instance.PumpControler.Status;
            Speed = DeviceManager.Instance.PumpControler.Speed;
        }

        private void DirectionCounterClockwiseRotate()
        {
            DeviceManager.Instance.PumpControler.CounterClockwise();
            DisplayMessage = DeviceManager.Instance.PumpControler.Status;
            Speed = DeviceManager.Instance.PumpControler.Speed;
        }

        /// <summary>
        /// Toggles between stop and resume based on the speed the controller currently reports.
        /// </summary>
        private void PlayPause()
        {
            if (IsRunning)
            {
                DeviceManager.Instance.PumpControler.Stop();
                DisplayMessage = DeviceManager.Instance.PumpControler.Status;
                Speed = DeviceManager.Instance.PumpControler.Speed;
            }
            else
            {
                // Resumes at the last recorded nonzero speed. If none has been recorded yet, null
                // is passed to the controller.
                Speed = _lastSpeed;
            }
        }

        private void ConnectOrDisconnect()
        {
            // Does nothing for controllers without a connection.
            if (DeviceManager.Instance.PumpControler is IMiniPulsPumpController)
            {
                if (((IMiniPulsPumpController)DeviceManager.Instance.PumpControler).IsConnected)
                {
                    Disconnect();
                }
                else
                {
                    Connect();
                }
            }
        }

        private void Connect()
        {
            IMiniPulsPumpController controller = DeviceManager.Instance.PumpControler as IMiniPulsPumpController;
            if (controller != null)
            {
                controller.Connect();
                DisplayMessage = DeviceManager.Instance.PumpControler.Status;
                // Re-evaluates command enablement after the connection change.
                ConnectOrDisconnectCommand.RaiseCanExecuteChanged();
            }
        }

        private void Disconnect()
        {
            IMiniPulsPumpController controller = DeviceManager.Instance.PumpControler as IMiniPulsPumpController;
            if (controller != null)
            {
                controller.Disconnect();
                DisplayMessage = DeviceManager.Instance.PumpControler.Status;
                ConnectOrDisconnectCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanConnectOrDisconnect()
        {
            // Connection commands are only available when the RPFQ12 pump is selected, not the
            // internal one.
            return !UseInternalPump;
        }

        /// <summary>
        /// Re-raises everything that depends on which controller and pump type are active. Getters
        /// then re-read values and fall back to false or 0 for controllers that do not apply.
        /// </summary>
        private void RefreshUI()
        {
            RaisePropertyChanged(() => Speed);
            RaisePropertyChanged(() => IsConnected);
            ConnectOrDisconnectCommand.RaiseCanExecuteChanged();

            RaisePropertyChanged(() => StayOnWhenSoftwareClosed);
            RaisePropertyChanged(() => EnableTubingSaver);
            RaisePropertyChanged(() => StartPumpAfterPlasmaIgnition);

            RaisePropertyChanged(() => TubingDelayTime);
            RaisePropertyChanged(() => PumpIdleSpeed);
        }



        #region IDataErrorInfo Members

        /// <summary>
        /// Always empty, so validation is reported only per property through the indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns the stored out-of-range message for a bound property name, such as "Speed",
        /// "TubingDelayTime" or "PumpIdleSpeed". Any other name returns an empty string, meaning no
        /// error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (_errors.ContainsKey(columnName))
                {
                    return _errors[columnName].ToString();
                }
                return string.Empty;
            }
        }

        #endregion 

    }
}
