/*
 * Abstract base for the override editors, holding the diagnostics item and translating its change
 * notifications into this view model's IsEnabled and Value notifications.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics
{
    public abstract class DiagnosticsOverrideViewModel : ViewModel
    {
		public DiagnosticsOverrideViewModel(InstrumentDiagnosticsItem item)
		{
			Item = item;
			Item.PropertyChanged +=
				(sender, e) =>
				{
					// IsEnabled is derived from these three item properties, so a change in any of
					// them must refresh it.
					if (e.PropertyName == PropertySupport.ExtractPropertyName(() => Item.IsReadOnly) ||
						e.PropertyName == PropertySupport.ExtractPropertyName(() => Item.CanOverride) ||
						e.PropertyName == PropertySupport.ExtractPropertyName(() => Item.IsOverridden))
					{
						RaisePropertyChanged(() => IsEnabled);
					}

					if (e.PropertyName == PropertySupport.ExtractPropertyName(() => Item.Override))
					{
						//Value has been changed
						RaisePropertyChanged("Value");
					}
				};
		}

		public InstrumentDiagnosticsItem Item { get; private set; }
		public DiagnosticsOverride DiagnosticsOverride { get { return Item.Override; } }
		/// <summary>
		/// Disabled when the item is read-only; otherwise enabled unless the item can be overridden
		/// and is not overridden. For example, not read-only, CanOverride true and IsOverridden
		/// false gives false.
		/// </summary>
		public virtual bool IsEnabled { get { return !Item.IsReadOnly && (!Item.CanOverride || Item.IsOverridden); } }
    }
}
