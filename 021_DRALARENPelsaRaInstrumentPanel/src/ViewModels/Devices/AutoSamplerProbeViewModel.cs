/*
 * Exposes the autosampler to the view: its axis limits and a manual X/Y/Z target, a tray of tube
 * view models built from the controller's tube list, and commands that move the probe to rinse,
 * standby, a coordinate or a numbered tube. The tube list is built lazily on the first read of
 * Tubes, which also fixes one shared radius for every tube and sets TubeDiameter. TrayWidth,
 * TrayHeight, IsLandscape and the Min/MaxPosition range all read through that list. When the
 * controller's initialized state changes, the handler clamps the target, drops the cached tubes,
 * picks the text or zoom view by tray shape and re-evaluates every command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    internal sealed class AutoSamplerProbeViewModel : ViewModel
    {
        #region private fields
        /// <summary>
        /// Read from the same DeviceManager property that TubeViewModel uses for its moves.
        /// </summary>
        private IAutoSamplerController _controller;
        private int _positionX;
        private int _positionY;
        private int _positionZ;
        private double _tubeDiameter;
        /// <summary>
        /// Cache of tube view models; null means not yet built, and Controller_IsInitializedChanged
        /// sets it back to null to force a rebuild.
        /// </summary>
        private IList<TubeViewModel> _tubes;
        /// <summary>
        /// Tube number typed in the text view; the setter accepts only values inside
        /// MinPosition..MaxPosition.
        /// </summary>
        private int _textViewAutoSamplerTubeNumber;
        #endregion

        #region Constuctor

        public AutoSamplerProbeViewModel()
        {
            this._controller = DeviceManager.Instance.AutoSamplerControler;
            // Change notifications for the limits, tubes, view choice and command states are
            // raised only from this handler.
            this._controller.IsInitializedChanged += this.Controller_IsInitializedChanged;

            // Both views start hidden; the handler shows at most one of them once the controller
            // is initialized.
            this.TextViewVisibility = Visibility.Hidden;
            this.ZoomViewBoxVisibility = Visibility.Hidden;

            // All four commands share CanMove, so they stay disabled until the controller reports
            // initialized and are re-queried through RaiseCanExecuteChanged in the handler.
            GoToRinseCommand = new DelegateCommand(GoToRinse, CanMove);
            GoToStandbyCommand = new DelegateCommand(GoToStandby, CanMove);
            GoToPositionCommand = new DelegateCommand(GoToPosition, CanMove);
            TextViewAutoSamplerGotoCommand = new DelegateCommand(this.TextViewAutoSamplerGotoCommandProc, CanMove);

            // Raised with an empty Notification at the end of each initialized-state change.
            FitTrayViewRequest = new InteractionRequest<Notification>();
        }
        #endregion

        #region Public Method
        public bool IsInitialized
        {
            // Read live from the controller; the view hears of changes only through
            // Controller_IsInitializedChanged.
            get { return this._controller.IsInitialized; }
        }

        public int PositionMinX
        {
            get { return this._controller.PositionMinX; }
        }

        public int PositionMaxX
        {
            get { return this._controller.PositionMaxX; }
        }

        public int PositionMinY
        {
            get { return this._controller.PositionMinY; }
        }

        public int PositionMaxY
        {
            get { return this._controller.PositionMaxY; }
        }

        public int PositionMinZ
        {
            get { return this._controller.PositionMinZ; }
        }

        public int PositionMaxZ
        {
            get { return this._controller.PositionMaxZ; }
        }

        /// <summary>
        /// Manual target used by GoToPosition; the setters do not clamp, only the handler pulls it
        /// into the controller's Min..Max range.
        /// </summary>
        public int PositionX
        {
            get { return this._positionX; }
            set
            {
                if (this._positionX != value)
                {
                    this._positionX = value;
                    RaisePropertyChanged(() => PositionX);
                }
            }
        }

        public int PositionY
        {
            get { return this._positionY; }
            set
            {
                if (this._positionY != value)
                {
                    this._positionY = value;
                    RaisePropertyChanged(() => PositionY);
                }
            }
        }

        public int PositionZ
        {
            get { return this._positionZ; }
            set
            {
                if (this._positionZ != value)
                {
                    this._positionZ = value;
                    RaisePropertyChanged(() => PositionZ);
                }
            }
        }

        public double TubeDiameter
        {
            get { return this._tubeDiameter; }
            set
            {
                if (this._tubeDiameter != value)
                {
                    this._tubeDiameter = value;
                    RaisePropertyChanged(() => TubeDiameter);
                }
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification; the handler raises it explicitly
        /// after setting them.
        /// </summary>
        public Visibility ZoomViewBoxVisibility { get; set; }

        public Visibility TextViewVisibility { get; set; }

        #region TextViw Property
        /// <summary>
        /// Smallest Tube.Number, or 0 when empty. Tubes also holds the rinse and standby entries,
        /// so when they are present this is -2 or -1.
        /// </summary>
        public int MinPosition
        {
            get 
            {
                if (this.Tubes.Any())
                {
                    return this.Tubes.Min(x => x.Tube.Number);
                }
                return 0;
            }
        }

        /// <summary>
        /// Largest tube number, or 0 when empty; it feeds TextViewAutoSamplerMaxLabel and the digit
        /// count in TextViewAutoSamplerTubeNumberMax.
        /// </summary>
        public int MaxPosition
        {
            get
            {
                if (this.Tubes.Any())
                {
                    return this.Tubes.Max(x => x.Tube.Number);
                }
                return 0;
            }
        }

        public string TextViewAutoSamplerButtonLabel
        {
            get { return Properties.Resources.TextViewAutoSamplerButtonLabel; }
        }

        public string TextViewAutoSamplerTopLabel
        {
            get { return Properties.Resources.TextViewAutoSamplerTopLabel; }
        }

        public string TextViewAutoSamplerMaxLabel
        {
            // Formatted from MaxPosition, so it follows the tray only after the handler rebuilds
            // the tube cache and raises this property.
            get { return String.Format(Properties.Resources.TextViewAutoSamplerMaxLabelFormat, this.MaxPosition); }
        }

        /// <summary>
        /// Set by the handler to the character count of MaxPosition's text, e.g. 96 gives 2 and 120
        /// gives 3.
        /// </summary>
        public int TextViewAutoSamplerTubeNumberMax
        {
            get;
            set;
        }

        public int TextViewAutoSamplerTubeNumber
        {
            get { return this._textViewAutoSamplerTubeNumber;}
            set
            {
                // Out-of-range values, and any value while the tray is empty, are dropped
                // silently; no change notification is raised here, so callers raise it themselves
                // as the handler does.
                if (this.Tubes.Any())
                {
                    int low = this.MinPosition;
                    int high = this.MaxPosition;
                    if (low <= value && value <= high)
                    {
                        this._textViewAutoSamplerTubeNumber = value;
                    }
                }
            }
        }

        public DelegateCommand TextViewAutoSamplerGotoCommand { get; set; }
        #endregion TextViw Property

        public IEnumerable<TubeViewModel> Tubes
        {
            get
            {
                // Building the cache writes the shared radius into each controller Tube object and
                // sets TubeDiameter, which raises its own change notification during this read.
                if (this._tubes == null)
                {
                    IList<Tube> tubes = this._controller.Tubes;

                    // calculate tube radius, it's minimal distance * 0.45
                    double distance = double.MaxValue;
                    // Every pair of tubes in the controller's list is compared. Tubes numbered -1 and -2
                    // are the rinse and standby stations (see TubeViewModel.GoTo) and are left out
                    // of the spacing.
                    for (int i = 0; i < tubes.Count - 1; i++)
                    {
                        Tube tube = tubes[i];
                        if ((tube.Number == -1) || (tube.Number == -2)) continue;
                        for (int j = i + 1; j < tubes.Count; j++)
                        {
                            Tube otherTube = tubes[j];
                            if ((otherTube.Number == -1) || (otherTube.Number == -2)) continue;
                            double dx = otherTube.X - tube.X;
                            double dy = otherTube.Y - tube.Y;
                            double squaredDistance = dx * dx + dy * dy;
                            distance = Math.Min(distance, squaredDistance);
                        }
                    }
                    // Only squared distances are compared in the loop, so one square root is taken
                    // here; e.g. nearest tubes 10 apart give 100, then 10, a radius of 4.5 and a
                    // TubeDiameter of 9. With fewer than two ordinary tubes, distance stays
                    // double.MaxValue and the radius comes out near 6e153.
                    distance = Math.Sqrt(distance);
                    double radius = distance * 0.45;
                    
                    this._tubes = 
                        tubes.Select(x =>
                        {
                            // Every tube, rinse and standby included, gets this radius even though
                            // those two were skipped when measuring the spacing.
                            x.Radius = radius;
                            return new TubeViewModel { Tube = x };
                        })
                        .ToList();

                    this.TubeDiameter = (radius * 2);

                }

                return this._tubes;
            }
        }

        public double TrayWidth
        {
            get
            {
                // An empty tray has zero size, which also makes IsLandscape false.
                if(this.Tubes.Count() == 0)
                {
                    return 0;
                }
                // Width of the box around all tube circles, radius included; e.g. centres from X 0
                // to 100 with radius 4.5 give 104.5 - (-4.5) = 109.
                double min = this.Tubes.Select(x=>x.Tube.X - x.Tube.Radius).Min();
                return this.Tubes.Select(x => x.Tube.X + x.Tube.Radius).Max() - min;
            }
        }

        public double TrayHeight
        {
            get
            {
                if (this.Tubes.Count() == 0)
                {
                    return 0;
                }
                // Same bounding rule on Y, compared with TrayWidth to decide orientation.
                double min = this.Tubes.Select(x => x.Tube.Y - x.Tube.Radius).Min();
                return this.Tubes.Select(x => x.Tube.Y + x.Tube.Radius).Max() - min;
            }
        }

        public bool IsLandscape
        {
            // A square tray counts as not landscape, so it gets the text view.
            get{ return TrayWidth > TrayHeight; }
        }
        #endregion

        #region ICommand
        public DelegateCommand GoToRinseCommand { get; private set; }
        public DelegateCommand GoToStandbyCommand { get; private set; }
        public DelegateCommand GoToPositionCommand { get; private set; }

        #region InteractionRequest

        public InteractionRequest<Notification> FitTrayViewRequest{ get; private set; }

        #endregion
        #endregion

        #region Method
    
        #region ICommand Method
        /// <summary>
        /// Single CanExecute for all four move commands, read live from the controller.
        /// </summary>
        private bool CanMove()
        {
            return this.IsInitialized;
        }

        private void GoToRinse()
        {
            this._controller.GoToRinse();
        }

        private void GoToStandby()
        {
            this._controller.GoToSandby();
        }

        private void GoToPosition()
        {
            // Sends the target as it stands; values edited after the last initialized-state change
            // are not clamped again.
            this._controller.GoToPosition(this.PositionX, this.PositionY, this.PositionZ);
        }

        private void TextViewAutoSamplerGotoCommandProc()
        {
            // The tube number is matched against Tube.Number, whatever order the tubes are stored in.
            var tubeViewModel = this.Tubes.FirstOrDefault(x => x.Tube.Number == this.TextViewAutoSamplerTubeNumber);
            if (tubeViewModel == null)
            {
                // A number with no matching tube does nothing.
                return;
            }
            // Going through the tube's own command routes numbers -1 and -2 to rinse and standby
            // instead of GoToNumber.
            tubeViewModel.GoToCommand.Execute();
        }
        #endregion

        #region Etc. Method
        private void Controller_IsInitializedChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => IsInitialized);

            RaisePropertyChanged(() => PositionMinX);
            RaisePropertyChanged(() => PositionMinY);
            RaisePropertyChanged(() => PositionMinZ);
            RaisePropertyChanged(() => PositionMaxX);
            RaisePropertyChanged(() => PositionMaxY);
            RaisePropertyChanged(() => PositionMaxZ);

            // Raising to the minimum first and then lowering to the maximum keeps each axis in
            // range; e.g. X 0 with limits 10..500 becomes 10, and X 900 becomes 500. If a minimum
            // exceeded its maximum, the maximum would win.
            this.PositionX = Math.Max(this.PositionX, this.PositionMinX);
            this.PositionY = Math.Max(this.PositionY, this.PositionMinY);
            this.PositionZ = Math.Max(this.PositionZ, this.PositionMinZ);
            this.PositionX = Math.Min(this.PositionX, this.PositionMaxX);
            this.PositionY = Math.Min(this.PositionY, this.PositionMaxY);
            this.PositionZ = Math.Min(this.PositionZ, this.PositionMaxZ);

            // Dropping the cache makes the next Tubes read, including the one inside IsLandscape
            // just below, rebuild from the controller's current list and radius.
            this._tubes = null;
            RaisePropertyChanged(() => Tubes);
            RaisePropertyChanged(() => TrayWidth);
            RaisePropertyChanged(() => TrayHeight);
            RaisePropertyChanged(() => IsLandscape);
            // When initialized, exactly one view shows: the text view for a portrait or square
            // tray, the zoom view for a landscape one; both hide when not initialized.
            this.TextViewVisibility = (this.IsInitialized && !this.IsLandscape) ? Visibility.Visible : Visibility.Hidden;
            this.ZoomViewBoxVisibility = (this.IsInitialized && this.IsLandscape) ? Visibility.Visible : Visibility.Hidden;

            RaisePropertyChanged(() => ZoomViewBoxVisibility);
            RaisePropertyChanged(() => TextViewVisibility);

            if (this.IsInitialized)
            {
                // The reset to 0 passes the setter's range check only when 0 lies within
                // MinPosition..MaxPosition; otherwise the previous number stays.
                this.TextViewAutoSamplerTubeNumber = 0;
                RaisePropertyChanged(() => TextViewAutoSamplerTubeNumber);
            }
            
            // Computed after the cache is dropped, so it reflects the rebuilt tube list.
            this.TextViewAutoSamplerTubeNumberMax = this.MaxPosition.ToString().Length;
            System.Diagnostics.Trace.WriteLine(
                    String.Format("TextViewAutoSamplerTubeNumberMax={0}",this.TextViewAutoSamplerTubeNumberMax));
            RaisePropertyChanged(() => TextViewAutoSamplerMaxLabel);
            RaisePropertyChanged(() => TextViewAutoSamplerTubeNumberMax);

            // CanMove reads IsInitialized live, so each command must be told to re-query it here.
            this.GoToRinseCommand.RaiseCanExecuteChanged();
            this.GoToStandbyCommand.RaiseCanExecuteChanged();
            this.GoToPositionCommand.RaiseCanExecuteChanged();
            this.TextViewAutoSamplerGotoCommand.RaiseCanExecuteChanged();

            // Raised last, after sizes, visibilities and command states are already updated.
            this.FitTrayViewRequest.Raise(new Notification());
            
        }
        #endregion

        #endregion
    }
}
