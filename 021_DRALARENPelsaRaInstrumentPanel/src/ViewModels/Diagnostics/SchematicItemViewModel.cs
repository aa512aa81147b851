/*
 * Backs one component of the diagnostics schematic, chosen by a DiagnosticsComponentType. Its
 * fault flag is read from the diagnostics controller through the type's filter and re-announced
 * whenever the controller's items or the global communication-lost flag change, and selecting the
 * item narrows the controller to that same filter.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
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
    internal class SchematicItemViewModel : ViewModel
    {
        private readonly DiagnosticsComponentType _type;
        private bool _isSelected;

        public SchematicItemViewModel(DiagnosticsComponentType type)
        {
            this._type = type;

            // Only a notification is raised; the getter recomputes the fault each time the view
            // reads it.
            DeviceManager.Instance.DiagnosticsController.ItemsChanged += (sender, e) => RaisePropertyChanged(() => IsFault);

            ServiceLocator.GlobalSettingsService.IsCommunicationLostChanged += (sender, e) => RaisePropertyChanged(() => IsFault);
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                    // Only selecting applies a filter; clearing the selection leaves the
                    // controller's current filter as it is, and setting an unchanged value does
                    // nothing.
                    if (_isSelected)
                    {
                        DeviceManager.Instance.DiagnosticsController.SetFilter(DiagnosticsFilters.TypeToFilter[_type]);
                    }
                }
            }
        }

        public bool IsFault
        {
            get
            {
                // A fault is hidden while communication is lost, even if the controller still
                // reports one for this filter.
                return DeviceManager.Instance.DiagnosticsController.HasItemFault(DiagnosticsFilters.TypeToFilter[_type])
                        && !ServiceLocator.GlobalSettingsService.IsCommunicationLost;
            }
        }
    }
}
