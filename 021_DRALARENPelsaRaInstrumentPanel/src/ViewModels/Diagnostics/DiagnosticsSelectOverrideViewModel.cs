/*
 * Exposes a string selection override for a diagnostics item; reads come from the item's override,
 * and writes go through the diagnostics controller.
 */
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;
using System.Windows;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics
{
	internal class DiagnosticsSelectOverrideViewModel : DiagnosticsOverrideViewModel
	{
		public DiagnosticsSelectOverrideViewModel(InstrumentDiagnosticsItem item)
			: base(item)
		{
		}

		public string Value
		{
			get
			{
				return (DiagnosticsOverride as DiagnosticsSelectOverride).Value;
			}

			set
			{
				// Writes happen only when the value differs, so re-selecting the current value
				// makes no controller call.
				if (Value != value)
				{
					DeviceManager.Instance.DiagnosticsController.UpdateOverride(Item, value);
					RaisePropertyChanged(() => Value);
				}
			}
		}
	}
}
