/*
 * Root view model of the diagnostics schematic. It builds one item per key of
 * DiagnosticsFilters.TypeToFilter, using the torch subclass for XYZ, and exposes them in a
 * dictionary the view can index by component type. Acquisition, plasma and communication state are
 * surfaced as flags refreshed from device and settings events, while vacuum pressure is polled on
 * a half-second timer and turned into text. Every notification here goes through
 * Dispatcher.CheckAccessAndInvoke.
 */
using System;
using System.Collections.Generic;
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
    internal class SchematicViewModel : ViewModel
    {
        private readonly IDictionary<DiagnosticsComponentType, SchematicItemViewModel> _items;
        private DispatcherTimer _timer;

        public SchematicViewModel()
        {
            _items = new Dictionary<DiagnosticsComponentType, SchematicItemViewModel>();
            // The set of items is fixed at construction from the keys present in the filter map at
            // that moment.
            foreach (DiagnosticsComponentType type in DiagnosticsFilters.TypeToFilter.Keys)
            {
                // XYZ is the only type given the torch subclass, which adds position polling.
                if (type == DiagnosticsComponentType.XYZ)
                {
                    _items.Add(type, new SchematicTorchItemViewModel());
                }
                else
                {
                    _items.Add(type, new SchematicItemViewModel(type));
                }
            }

            // These events come from device and settings objects, so each notification is passed
            // through Dispatcher.CheckAccessAndInvoke rather than raised directly.
            DeviceManager.Instance.AcquiringStatusChanged += (sender, e) => Dispatcher.CheckAccessAndInvoke(() => RaisePropertyChanged(() => IsAcquiring));
            DeviceManager.Instance.PlasmaController.StatusChanged += (sender, e) => Dispatcher.CheckAccessAndInvoke(() => RaisePropertyChanged(() => IsPlasmaOn));
            ServiceLocator.GlobalSettingsService.IsCommunicationLostChanged += (sender, e) => Dispatcher.CheckAccessAndInvoke(() => RaisePropertyChanged(() => IsCommunicationLost));
        
            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Tick += (sender, e) => Dispatcher.CheckAccessAndInvoke(() => RaisePropertyChanged(() => VacuumPressure));
            _timer.Start();
        }

        public IDictionary<DiagnosticsComponentType, SchematicItemViewModel> Items
        {
            get 
            { 
                return _items; 
            }
        }

        public bool IsPlasmaOn
        {
            get
            {
                // True only for InstrumentState.On; every other progress state counts as off.
                return DeviceManager.Instance.PlasmaController.ProgressState == InstrumentState.On;
            }
        }

        public bool IsAcquiring
        {
            get
            {
                return DeviceManager.Instance.IsAcquiring;
            }
        }

        public bool IsCommunicationLost
        {
            get
            {
                return ServiceLocator.GlobalSettingsService.IsCommunicationLost;
            }
        }

        /// <summary>
        /// Read when the binding evaluates; nothing in this class raises a change for it.
        /// </summary>
        public bool IsNotPelsaRa300Q
        {
            get
            {
                return !ServiceLocator.GlobalSettingsService.IsPelsaRa300Q;
            }
        }

        public string VacuumPressure
        {
            get
            {
                double pressure = ServiceLocator.DiagnosticsService.CurrentPressure;
                // Example: a pressure of 2.5e-6 formats as "2.50e-6 Torr".
                string description = String.Format("{0:0.00e+0} Torr", pressure);
                // An exact -1 gives an empty string and values below 1e-8 give "<1.0e-8" without a
                // unit. The -1 test must come first, since -1 is also below 1e-8 and would
                // otherwise show "<1.0e-8".
                if (pressure == -1)
                {
                    description = String.Empty;
                }
                else if (pressure < 1e-08)
                {
                    description = "<1.0e-8";
                }

                return description;
            }
        }
    }
}
