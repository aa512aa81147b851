/*
 * Supplies the diagnostics grid with item view models built from the diagnostics controller's
 * items, and opens a details dialog when a row is double-clicked. The cached list is dropped
 * whenever the controller's filter changes, so the next read rebuilds it. IsEnable follows the
 * acquiring state and the enhanced security setting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Diagnostics;
using CommonControls.Utility;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics
{
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	internal class DiagnosticsViewModel : ViewModel
	{
		private IList<InstrumentDiagnosticsItemViewModel> _items;
		private ICommand doubleClickCommand;

		public DiagnosticsViewModel()
		{
			DeviceManager.Instance.DiagnosticsController.FilterChanged +=
			(sender, e) =>
			{
				// Clearing the cache and raising the notification makes the bound grid re-read
				// DiagnosticsItems, which rebuilds the wrappers from the filtered items.
				_items = null;
				RaisePropertyChanged(() => DiagnosticsItems);
			};

			// The acquiring event may be raised off the UI thread, so the notification is
			// marshalled through the dispatcher.
			DeviceManager.Instance.AcquiringStatusChanged += (sender, e) => Dispatcher.CheckAccessAndInvoke(() => RaisePropertyChanged(() => IsEnable));
			DoubleClickItemCommand = new DiagnosticsItemDoubleClickCommand();
		}

		public bool IsEnable
		{
			// The result reduces to "security disabled or not acquiring": with security on, the
			// view is disabled only while acquiring.
			get { return (!DeviceManager.Instance.IsAcquiring && ServiceLocator.EnhancedSecurityService.IsSecurityEnabled) || !ServiceLocator.EnhancedSecurityService.IsSecurityEnabled; }
		}

		public DiagnosticsItemDoubleClickCommand DoubleClickItemCommand { get; set; }

		public IList<InstrumentDiagnosticsItemViewModel> DiagnosticsItems
		{
			get
			{
				// The list is built lazily. If the controller has no items, null is returned, and
				// the next read tries again.
				if (_items == null)
				{
					var items = DeviceManager.Instance.DiagnosticsController.Items;

					if (items != null)
					{
						_items = items.Select(x => new InstrumentDiagnosticsItemViewModel(x)).ToList();
					}
				}

				return _items;
			}
		}

		public ICommand DoubleClickCommand
		{
			get
			{
				if (this.doubleClickCommand == null)
				{
					this.doubleClickCommand = new RelayCommand<object>(this.DoubleClickCommandExecute, this.CanDoubleClickCommandExecute);
				}

				return this.doubleClickCommand;
			}
		}

		/// <summary>
		/// Accepts either a grid data record, whose data item is used, or an item view model passed
		/// directly. Any other value, or null, does nothing.
		/// </summary>
		void DoubleClickCommandExecute(object parameter)
		{
			if (parameter != null)
			{
				var record = parameter as Infragistics.Windows.DataPresenter.DataRecord;

				if (record != null)
				{
					var diagnosticDetailsView = new DiagnosticDetailsView(record.DataItem as InstrumentDiagnosticsItemViewModel);
					diagnosticDetailsView.ShowDialog();
					return;
				}

				var itemViewModel = parameter as InstrumentDiagnosticsItemViewModel;

				if (itemViewModel != null)
				{
					var diagnosticDetailsView = new DiagnosticDetailsView(itemViewModel);
					diagnosticDetailsView.ShowDialog();
				}
			}
		}

		bool CanDoubleClickCommandExecute(object parameter)
		{
			return true;
		}
	}
}
