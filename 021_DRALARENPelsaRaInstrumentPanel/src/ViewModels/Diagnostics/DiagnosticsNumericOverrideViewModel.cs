/*
 * Exposes a numeric override value for a diagnostics item; reads come from the item's override,
 * and writes go through the diagnostics controller.
 */
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics
{
	internal class DiagnosticsNumericOverrideViewModel : DiagnosticsOverrideViewModel
	{
		public DiagnosticsNumericOverrideViewModel(InstrumentDiagnosticsItem item)
			: base(item)
		{
		}

		public double Value
		{
			get
			{
				return (DiagnosticsOverride as DiagnosticsNumericOverride).Value;
			}

			set
			{
				if (Value != value)
				{
					// The number is sent as text, formatted with ToString in the current culture,
					// and the UI is then notified of the change.
					DeviceManager.Instance.DiagnosticsController.UpdateOverride(Item, value.ToString());
					RaisePropertyChanged(() => Value);
				}
			}
		}
	}
}
