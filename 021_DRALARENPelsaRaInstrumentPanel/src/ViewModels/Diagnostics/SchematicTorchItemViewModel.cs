/*
 * Extends the schematic item for the XYZ component with torch X, Y and Z positions and a connected
 * flag. The positions are read straight from the torch controller in each getter; a half-second
 * timer raises change notifications so bound views re-read them. The connected flag is refreshed
 * on the same communication-lost event the base class uses for its fault flag.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Threading;
using CommonControls;
using CommonControls.Utility;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces;
using DRALAREN.PelsaRa.InstrumentPanel.Interactivity;
using DRALAREN.PelsaRa.ElanServices;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics
{
    internal class SchematicTorchItemViewModel : SchematicItemViewModel
    {
        private DispatcherTimer _timer;

        /// <summary>
        /// The base constructor runs first, so the fault subscriptions exist before this one and
        /// before the timer starts.
        /// </summary>
        public SchematicTorchItemViewModel() : base(DiagnosticsComponentType.XYZ)
        {
            ServiceLocator.GlobalSettingsService.IsCommunicationLostChanged += (sender, e) => RaisePropertyChanged(() => IsCommunicationConnected);
 
            _timer = new DispatcherTimer();
            // 500 ms makes the position readouts refresh about twice a second; a DispatcherTimer
            // ticks on the dispatcher of the thread that created it.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Tick += (sender, e) =>
                                  {
                                      RaisePropertyChanged(() => X);
                                      RaisePropertyChanged(() => Y);
                                      RaisePropertyChanged(() => Z);
                                  };
            // The timer is started here and not stopped anywhere in this class, so polling lasts
            // as long as the object does.
            _timer.Start();
        }

        public double X
        {
            get
            {
                return DeviceManager.Instance.TorchController.X;
            }
        }

        public double Y
        {
            get
            {
                return DeviceManager.Instance.TorchController.Y;
            }
        }

        public double Z
        {
            get
            {
                return DeviceManager.Instance.TorchController.Z;
            }
        }

        public bool IsCommunicationConnected
        {
            get
            {
                // The inverse of the global communication-lost flag, kept as its own property for
                // binding.
                return !ServiceLocator.GlobalSettingsService.IsCommunicationLost;
            }
        }
    }
}
