using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CommonControls.Utility;
using Microsoft.Practices.Prism.Commands;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.PelsaRaSettings;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    public class TemperaturePoint
    {
        public float X { get; set; }
        public double Y { get; set; }

        public TemperaturePoint(float x, double y)
        {
            this.X = x;
            this.Y = y;
        }
    }

    internal class PC3ViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// With ticks every 10 seconds and X = count / 6, X is in minutes. 720 points is two hours,
        /// and DefaultMax keeps a ten-minute axis at first.
        /// </summary>
        private const int Max = 720;
        private const int DefaultMax = 10;
        private int _setpointTemperature;
        private bool _isAutomaticTurnOnOffwithPlasma;
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 10, 0) };
        private bool _isOff = true;
        private ObservableCollection<TemperaturePoint> _temperaturePointCollection = new ObservableCollection<TemperaturePoint>();
        private float _xMax = DefaultMax;
        #endregion
        #region Constructor

        public PC3ViewModel(IPC3Service service)
        {
            this.Service = service;
            this.StartOrStopCommand = new DelegateCommand(this.StartOrStop);
            this.ResetPlotCommand = new DelegateCommand(this.Reset);
            this.SetSetpointTemperatureCommand = new DelegateCommand(this.SetSetpointTemperature);
            this._timer.Tick += (sender, e) =>  this.AddTemperaturePoint();
            this.LoadSettings();
            DeviceManager.Instance.PlasmaController.StatusChanged += this.PlasmaController_StatusChanged;
        }

        #endregion

        #region Properties

        public IPC3Service Service { get; private set; }

        /// <summary>
        /// Gets or sets Xmax which indicacte X maximum value of plot chart.
        /// </summary>
        public float Xmax
        {
            get
            {
                return this._xMax;
            }
            set
            {
                this._xMax = value;
                RaisePropertyChanged(() => Xmax);
            }
        }

        /// <summary>
        /// Gets or sets whether PC3 is off or on.
        /// </summary>
        public bool IsOff
        {
            get
            {
                return this._isOff;
            }
            // Turning on clears the previous plot before the timer starts, so each run plots from
            // X = 0.
            set
            {
                this._isOff = value;

                if (this._isOff)
                {
                    this._timer.Stop();
                }
                else
                {
                    this.TemperaturePointCollection.Clear();
                    this._timer.Start();
                }

                RaisePropertyChanged(() => IsOff);
            }
        }

        /// <summary>
        /// Gets or sets collection of TemperaturePoint which is used to display plot chart.
        /// </summary>
        public ObservableCollection<TemperaturePoint> TemperaturePointCollection
        {
            get
            {
                return this._temperaturePointCollection;
            }
            set
            {
                this._temperaturePointCollection = value;
                RaisePropertyChanged(() => this.TemperaturePointCollection);
            }
        }

        /// <summary>
        /// Gets current temperature of PC3 divided by 10.
        /// </summary>
        public double CurrentTemperature
        {
            // The service reports tenths of a degree. For example, a raw value of 253 gives 25.3.
            get { return this.Service.CurrentTemperature / 10.0; }
        }

        /// <summary>
        /// Gets or sets setpoint temperature of PC3.
        /// </summary>
        public int SetpointTemperature
        {
            get
            {
                return this._setpointTemperature;
            }
            set
            {
                this._setpointTemperature = value;
                RaisePropertyChanged(() => SetpointTemperature);
            }
        }

        /// <summary>
        /// Gets or sets whether need to run automatic PC3 on/off when RFPower Turn on/off
        /// </summary>
        public bool IsAutomaticTurnOnOffwithPlasma
        {
            get
            {
                return this._isAutomaticTurnOnOffwithPlasma;
            }
            set
            {
                this._isAutomaticTurnOnOffwithPlasma = value;
                RaisePropertyChanged(() => this.IsAutomaticTurnOnOffwithPlasma);
                // Every assignment, including the one made in LoadSettings, writes the settings
                // file straight away.
                PelsaraXmlWriter.Instance.IsPC3AutomaticTurnOnOffwithPlasma = this._isAutomaticTurnOnOffwithPlasma;
                PelsaraXmlWriter.Instance.Serialize();
            }
        }
        #endregion

        #region ICommand
        /// <summary>
        /// Gets the StartOrStop command.
        /// </summary>
        /// <value>The Start or Stop command.</value>
        public DelegateCommand StartOrStopCommand { get; private set; }

        /// <summary>
        /// Gets the ResetPlot command.
        /// </summary>
        /// <value>The ResetPlot command.</value>
        public DelegateCommand ResetPlotCommand { get; private set; }

        /// <summary>
        /// Gets the SetSetpointTemperature command.
        /// </summary>
        /// <value>The SetSetpointTemperature command.</value>
        public DelegateCommand SetSetpointTemperatureCommand { get; private set; }
        #endregion
        #region Private Method
        /// <summary>
        /// Gets the PC3 Temperature data.
        /// </summary>
        private void AddTemperaturePoint()
        {
            if (this.TemperaturePointCollection.Count < Max)
            {
                // Below Max a point is added. At Max the oldest point is dropped first, so the plot
                // keeps at most Max points until cleared by Reset or by switching on.
                this.TemperaturePointCollection.Add(new TemperaturePoint(this.TemperaturePointCollection.Count / 6f, this.CurrentTemperature));
            }
            else
            {
                this.TemperaturePointCollection.RemoveAt(0);
                this.TemperaturePointCollection.Add(new TemperaturePoint(this.TemperaturePointCollection.Last().X + 1 / 6f, this.CurrentTemperature));
            }

            // After 60 points (ten minutes) the axis tracks the newest X. Before that it stays at
            // DefaultMax.
            this.Xmax = (this.TemperaturePointCollection.Count > 60) ? this.TemperaturePointCollection.Last().X : DefaultMax;
            this.RaisePropertyChanged(() => CurrentTemperature);
        }

        private void StartOrStop()
        {
            // IsOff is flipped first so the service receives the new state: true means stop.
            this.IsOff = !this.IsOff;
            this.Service.StartOrStop(this.IsOff);
        }

        /// <summary>
        /// Sets setpoint temperature
        /// </summary>
        private void SetSetpointTemperature()
        {
            this.Service.SetSetpointTemperature(this.SetpointTemperature);
            PelsaraXmlWriter.Instance.SetpointTemperatureForPC3 = this.SetpointTemperature;
            PelsaraXmlWriter.Instance.Serialize();
        }

        /// <summary>
        /// Resets chart
        /// </summary>
        private void Reset()
        {
            this.TemperaturePointCollection.Clear();
        }

        /// <summary>
        /// Loads Settings
        /// </summary>
        private void LoadSettings()
        {
            // The settings are read before the properties are set. Setting
            // IsAutomaticTurnOnOffwithPlasma serializes again.
            PelsaraXmlWriter.Instance.Deserialize(string.Empty);
            this.IsAutomaticTurnOnOffwithPlasma = PelsaraXmlWriter.Instance.IsPC3AutomaticTurnOnOffwithPlasma ?? false;
            this.SetpointTemperature = PelsaraXmlWriter.Instance.SetpointTemperatureForPC3 ?? 0;
        }

        /// <summary>
        /// Responds to PlasmaController StatusChanged event.
        /// </summary>
        /// <param name="sender">The sender of StatusChanged event.</param>
        /// <param name="e">Event argument of the StatusChanged event.</param>
        private void PlasmaController_StatusChanged(object sender, EventArgs e)
        {
            // Any failure talking to the service or the plasma is swallowed, so an exception in
            // the event handler cannot reach the plasma controller.
            try
            {
                if (!this.Service.IsAvailable)
                {
                    return;
                }

                // _isOff equals IsOn only when the view disagrees with the device, so this brings
                // the displayed state in line with the device.
                if (this._isOff == this.Service.IsOn)
                {
                    this.Dispatcher.CheckAccessAndInvoke(() =>
                    {
                        this.IsOff = !this.Service.IsOn;
                    });
                }

                if (!this._isAutomaticTurnOnOffwithPlasma)
                {
                    return;
                }

                // The unit is started with the plasma and the stored setpoint is sent first. It is
                // stopped when the plasma goes off. The UI-bound state changes on the dispatcher.
                if (!this.Service.IsOn && ServiceLocator.PlasmaService.IsOn)
                {
                    this.SetSetpointTemperature();
                    this.Dispatcher.CheckAccessAndInvoke(() =>
                    {
                        this.IsOff = false;
                        this.Service.StartOrStop(this.IsOff);
                    });
                }
                else if (this.Service.IsOn && !ServiceLocator.PlasmaService.IsOn)
                {
                    this.Dispatcher.CheckAccessAndInvoke(() =>
                    {
                        this.IsOff = true;
                        this.Service.StartOrStop(this.IsOff);
                    });
                }
            }
            catch (Exception)
            {
                //It is ignored.
            }
        }
        #endregion
    }
}
