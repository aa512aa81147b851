/*
 * Connects the FIAS panel to the FIAS controller: status text and an enabled flag are pushed in
 * through controller events, the reference autosampler location is read and written straight
 * through to the controller, and three commands forward initialize, run-step and run-program
 * requests. The commands have no CanExecute check; IsEnabled combines the controller's flag with
 * whether DeviceManager reports an instrument control session.
 */
using System;
using Microsoft.Practices.Prism.Commands;
namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    internal sealed class FiasViewModel :ViewModel
    {
        #region Fields
        private IFIASController _controller;
        private string _status;
        /// <summary>
        /// Starts true, so controls count as enabled until the controller reports otherwise, still
        /// subject to the session check in the getter.
        /// </summary>
        private bool _isEnabled = true;
        #endregion

        #region Constructor
        public FiasViewModel()
        {
            this._controller = DeviceManager.Instance.FIASControler;
            // The event arguments carry the new values; each setter raises PropertyChanged only
            // when its value actually changes.
            this._controller.StatusChanged += (sender, e) => this.Status = e.Status;
            this._controller.EnableControlsChanged += (sender, e) => this.IsEnabled = e.Enable;
            this.InitializeCommand = new DelegateCommand(this.Initialize);
            this.RunCurrentStepCommand = new DelegateCommand(this.RunCurrentStep);
            this.RunCurrentProgramCommand = new DelegateCommand(this.RunCurrentProgram);
        }
        #endregion

        #region Properties
        public bool IsEnabled
        {
            // The session part is read live but never announced, so the view learns of a session
            // change only when the local flag changes.
            get { return this._isEnabled && DeviceManager.Instance.IsInstrumentControlSession; }
            set
            {
                // Compares only the local flag, so the value read back can differ from the value
                // set when no session is active.
                if (this._isEnabled != value)
                {
                    this._isEnabled = value;
                    this.RaisePropertyChanged(() => this.IsEnabled);
                }
            }
        }

        /// <summary>
        /// Gets the current status.
        /// </summary>
        /// <value>The current status.</value>
        public string Status
        {
            get
            {
                return this._status;
            }
            private set
            {
                if (this._status != value)
                {
                    this._status = value;
                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Location kept by the controller and shown as text; a negative value means none and
        /// displays as empty.
        /// </summary>
        public string ReferenceASLocation
        {
            set
            {
                short location;
                // Empty text, non-numbers and numbers outside the short range such as "40000" all
                // store -1. A typed negative such as "-5" parses and is stored, but then also
                // reads back as empty.
                if (short.TryParse(value, out location))
                {
                    _controller.RefASLocation = location;
                }
                else
                {
                    _controller.RefASLocation = -1;
                }

                // Raised on every set, even when unchanged, so the view re-reads the normalized
                // text; e.g. "abc" comes back empty.
                RaisePropertyChanged(() => ReferenceASLocation);
            }
            get
            {
                if (_controller.RefASLocation < 0)
                {
                    return String.Empty;
                }
                else
                {
                    return _controller.RefASLocation.ToString();
                }
            }
        }
        #endregion

        #region ICommand
        /// <summary>
        /// Gets the Initialize command.
        /// </summary>
        /// <value>The run method command.</value>
        public DelegateCommand InitializeCommand { get; private set; }

        /// <summary>
        /// Gets the RunCurrentStep command.
        /// </summary>
        /// <value>The RunCurrentStep command.</value>
        public DelegateCommand RunCurrentStepCommand { get; private set; }

        /// <summary>
        /// Gets the RunCurrentProgram command.
        /// </summary>
        /// <value>The RunCurrentProgram command.</value>
        public DelegateCommand RunCurrentProgramCommand { get; private set; }
        #endregion
        #region Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // Each command body forwards straight to the controller with no extra checks.
            this._controller.Initialize();
        }

        /// <summary>
        /// RunCurrentSteps this instance.
        /// </summary>
        private void RunCurrentStep()
        {
            this._controller.RunCurrentStep();
        }

        /// <summary>
        /// RunCurrentPrograms this instance.
        /// </summary>
        private void RunCurrentProgram()
        {
            this._controller.RunCurrentProgram();
        }
        #endregion
    }
}
