/*
 * Wraps one diagnostics item for display, forwarding each of its change notifications under the
 * same property name. Edits to the overridden state and the default step go to the diagnostics
 * controller. Flags decide which inputs the details view shows, and a cached override editor is
 * picked by the concrete type of the item's override.
 */
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics
{
    public class InstrumentDiagnosticsItemViewModel : ViewModel
    {
		private DiagnosticsOverrideViewModel _override;

		public InstrumentDiagnosticsItemViewModel(InstrumentDiagnosticsItem item)
		{
			DiagnosticsItem = item;
			// Forwarding the name unchanged works because the wrapper's properties share the
			// item's property names.
			item.PropertyChanged += (sender, e) => RaisePropertyChanged(e.PropertyName);
		}

		public InstrumentDiagnosticsItem DiagnosticsItem { get; private set; }	
		public string SubSystem { get { return DiagnosticsItem.SubSystem; } }		
		public string Status { get { return DiagnosticsItem.Status; } }		
		public string Component { get { return DiagnosticsItem.Component; } }

		public bool IsOverridden
		{
			get
			{
				return DiagnosticsItem.IsOverridden;
			}

			set
			{
				if (IsOverridden != value)
				{
					// The online/offline change goes through the controller rather than being
					// written straight to the item.
					DeviceManager.Instance.DiagnosticsController.MakeItemOnlineOffline(DiagnosticsItem,value);
					RaisePropertyChanged(() => IsOverridden);
				}
			}
		}

		public double DefaultStepValue
		{
			get
			{
				return DiagnosticsItem.DefaultStepValue;
			}

			set
			{
				if (DefaultStepValue != value)
				{
					// The item is updated locally first, and the controller is then told about the
					// new step value.
					DiagnosticsItem.DefaultStepValue = value;
					DeviceManager.Instance.DiagnosticsController.UpdateDefaultStepValue(DiagnosticsItem, value);
					RaisePropertyChanged(() => DefaultStepValue);
				}
			}
		}

		public bool IsNeedShowStepValue
		{
			get
			{
				var isNeed = false;

				// A step value is shown only for numeric items whose override type is neither the
				// DAC buttons type nor no override.
				if (DiagnosticsItem.IsNumericType &&
					DiagnosticsItem.OverrideType != DiagnosticOverrideType.SERVICE_MODE_DAC_PARAMETERS_BUTTONS &&
					DiagnosticsItem.OverrideType != DiagnosticOverrideType.NO_OVERRIDE)
				{
					isNeed = true;
				}

				return isNeed;
			}
		}

		public bool IsNeedShowRangeInput
		{
			get
			{
				var isNeed = false;

				// A range is shown only for numeric items with no alert message and a real range.
				// For example, MinValue 0 and MaxValue 0 hides it.
				if (DiagnosticsItem.IsNumericType &&
					string.IsNullOrEmpty(DiagnosticsItem.AlertMessage) &&
					DiagnosticsItem.MinValue != DiagnosticsItem.MaxValue)
				{
					isNeed = true;
				}

				return isNeed;
			}
		}

		public bool IsNeedShowAlertMessage
		{
			get
			{
				var isNeed = false;

				// For numeric items, the alert message and the range input exclude each other,
				// since the range needs an empty message.
				if (DiagnosticsItem.IsNumericType &&
					!string.IsNullOrEmpty(DiagnosticsItem.AlertMessage))
				{
					isNeed = true;
				}

				return isNeed;
			}
		}

		public DiagnosticsOverrideViewModel Override
		{
			get
			{
				// The editor is created once and reused. If the override matches none of the three
				// types, null is returned, and the check repeats on the next read.
				if (_override == null)
				{
					var diagnosticsOverride = DiagnosticsItem.Override;

					if (diagnosticsOverride is DiagnosticsSelectOverride)
					{
						_override = new DiagnosticsSelectOverrideViewModel(DiagnosticsItem);
					}
					else if (diagnosticsOverride is DiagnosticsNumericOverride)
					{
						_override = new DiagnosticsNumericOverrideViewModel(DiagnosticsItem);
					}
					else if (diagnosticsOverride is DiagnosticsComplexOverride)
					{
						_override = new DiagnosticsComplexOverrideViewModel(DiagnosticsItem);
					}
				}

				return _override;
			}
		}
    }
}
