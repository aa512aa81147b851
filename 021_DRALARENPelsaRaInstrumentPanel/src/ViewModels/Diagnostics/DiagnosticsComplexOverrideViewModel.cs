/*
 * Lets the user apply a complex override to a diagnostics item through a command, which is enabled
 * only while the diagnostics controller reports that the item's details can be modified.
 */
using Microsoft.Practices.Prism.Commands;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics
{
	internal class DiagnosticsComplexOverrideViewModel : DiagnosticsOverrideViewModel
	{
		public DiagnosticsComplexOverrideViewModel(InstrumentDiagnosticsItem item)
			: base(item)
		{
			// Any change on the item may change what the controller allows, so the command's
			// enabled state is re-queried on every change.
			Item.PropertyChanged += (sender, e) => OverrideCommand.RaiseCanExecuteChanged();

			OverrideCommand = new DelegateCommand(Override, CanOverride);
		}

		public DelegateCommand OverrideCommand { get; private set; }

		private void Override()
		{
			DeviceManager.Instance.DiagnosticsController.ModifyDetatils(Item);
		}

		private bool CanOverride()
		{
			return DeviceManager.Instance.DiagnosticsController.CanModifyDetatils(Item);
		}
	}
}
