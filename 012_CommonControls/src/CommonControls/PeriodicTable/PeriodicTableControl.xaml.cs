/*
 * Code-behind for a periodic table control that keeps an isotope grid's row selection and the
 * isotope view models' IsSelected flags in step, and reports selection through two bubbling routed
 * events. Grid selection changes are written into the view models. Each IsSelected change is then
 * pushed back to the matching grid record and, unless a bulk update is running, raises
 * SelectedIsotopesChanged. Callers load and read selections as packed isotope indices via
 * UpdateSelectedIsotopes and GetSelectedIsotopes. When the grid is shown an element with nothing
 * selected, QueryDefaultIsotope lets a handler pick one isotope to preselect.
 */
using CommonControls.PeriodicTable.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;

namespace CommonControls.PeriodicTable
{
	/// <summary>
	/// Raised when the grid switches to an element with no selected isotope; a handler writes a
	/// zero-based position into the element's isotope list to IsotopeIndex, and an out-of-range
	/// value, including the initial -1, selects nothing.
	/// </summary>
	public class QueryDefaultIsotopeEventArgs : RoutedEventArgs
	{
		public QueryDefaultIsotopeEventArgs(int atomicNumber) : this(null, atomicNumber) { }

		public QueryDefaultIsotopeEventArgs(object source, int atomicNumber) : base(PeriodicTableView.QueryDefaultIsotopeEvent, source)
		{
			AtomicNumber = atomicNumber;
			IsotopeIndex = -1;
		}

		public int AtomicNumber { get; private set; }
		public int IsotopeIndex { get; set; }
	}

	/// <summary>
	/// Carries every currently selected isotope as a packed index from
	/// PeriodicTableIsotope.MakeIsotopeIndex, each listed once.
	/// </summary>
	public class SelectedIsotopesChangedEventArgs : RoutedEventArgs
	{
		public SelectedIsotopesChangedEventArgs(List<int> selectedIsotopes) : this(null, selectedIsotopes) { }

		public SelectedIsotopesChangedEventArgs(object source, List<int> selectedIsotopes) : base(PeriodicTableView.SelectedIsotopesChangedEvent, source)
		{
			SelectedIsotopes = selectedIsotopes;
		}

		public List<int> SelectedIsotopes { get; private set; }
	}

	public partial class PeriodicTableView
	{
		/// <summary>
		/// True only while UpdateSelectedIsotopes runs, so its per-isotope changes do not each
		/// raise SelectedIsotopesChanged.
		/// </summary>
		bool _isUpdating;

		public delegate void QueryDefaultIsotopeEventHandler(object sender, QueryDefaultIsotopeEventArgs e);
		public delegate void SelectedIsotopesChangedEventHandler(object sender, SelectedIsotopesChangedEventArgs e);

		public static readonly RoutedEvent QueryDefaultIsotopeEvent
			= EventManager.RegisterRoutedEvent("QueryDefaultIsotope", RoutingStrategy.Bubble, typeof(QueryDefaultIsotopeEventHandler), typeof(PeriodicTableView));
		public static readonly RoutedEvent SelectedIsotopesChangedEvent
			= EventManager.RegisterRoutedEvent("SelectedIsotopesChanged", RoutingStrategy.Bubble, typeof(SelectedIsotopesChangedEventHandler), typeof(PeriodicTableView));


		public PeriodicTableView()
		{
			InitializeComponent();

			// Creating the view model reads PeriodicTableElementDataManager.Elements, so its
			// Provider must already be set when the control is constructed.
			DataContext = new PeriodicTableViewModel();
		}


		public event QueryDefaultIsotopeEventHandler QueryDefaultIsotope
		{
			add { AddHandler(QueryDefaultIsotopeEvent, value); }
			remove { RemoveHandler(QueryDefaultIsotopeEvent, value); }
		}

		public event SelectedIsotopesChangedEventHandler SelectedIsotopesChanged
		{
			add { AddHandler(SelectedIsotopesChangedEvent, value); }
			remove { RemoveHandler(SelectedIsotopesChangedEvent, value); }
		}


		PeriodicTableViewModel ViewModel { get { return (PeriodicTableViewModel)DataContext; } }


		private void IsotopeGrid_InitializeRecord(object sender, InitializeRecordEventArgs e)
		{
			DataRecord record = (DataRecord)e.Record;
			IsotopeViewModel isotope = (IsotopeViewModel)record.DataItem;
			// New grid records start with the selection already stored in their isotope view
			// model.
			record.IsSelected = isotope.IsSelected;
		}

		private void IsotopeGrid_SelectedItemsChanging(object sender, SelectedItemsChangingEventArgs e)
		{
			ElementViewModel element = (ElementViewModel)IsotopeGrid.DataContext;

			// Both selections are copied with ToList before any flag is changed, so the
			// comparisons below work on fixed sets rather than on the grid's live collection.
			IEnumerable<IsotopeViewModel> selected = IsotopeGrid.SelectedItems.Records.OfType<DataRecord>().Select(x => x.DataItem).Cast<IsotopeViewModel>().ToList();
			IEnumerable<IsotopeViewModel> newSelected = e.NewSelection.Records.OfType<DataRecord>().Select(x => x.DataItem).Cast<IsotopeViewModel>().ToList();

			// Each flag set here fires Isotope_PropertyChanged, so a selection change touching
			// several rows can raise SelectedIsotopesChanged once per changed isotope.
			foreach (IsotopeViewModel isotope in selected.Where(x => !newSelected.Contains(x)))
			{
				isotope.IsSelected = false;
			}

			foreach (IsotopeViewModel isotope in newSelected.Where(x => !selected.Contains(x)))
			{
				isotope.IsSelected = true;
			}
		}

		public void UpdateSelectedIsotopes(List<int> isotopes)
		{
			_isUpdating = true;
			try
			{
				foreach (IsotopeViewModel isotope in ViewModel.Elements.SelectMany(x => x.Isotopes))
				{
					int index = PeriodicTableIsotope.MakeIsotopeIndex(isotope.Element.AtomicNumber, isotope.Index);

					// Duplicates are counted, e.g. a list holding 393218 twice (carbon, isotope 2)
					// gives that isotope SelectedNumTimes 2; isotopes absent from the list get 0
					// and are deselected.
					isotope.SelectedNumTimes = isotopes.FindAll(currentIndx => { return currentIndx == index; }).Count;

					isotope.IsSelected = isotope.SelectedNumTimes > 0;
				}
			}
			finally
			{
				// Reset in finally so an exception mid-loop does not leave change events
				// suppressed.
				_isUpdating = false;
			}
		}

		public List<int> GetSelectedIsotopes()
		{
			List<int> isotopes = new List<int>();

			foreach (ElementViewModel element in ViewModel.Elements)
			{
				foreach (IsotopeViewModel isotope in element.Isotopes)
				{
					if (isotope.IsSelected)
					{
						// An isotope selected through the grid has a count of 0, so it is treated
						// as selected once.
						if (isotope.SelectedNumTimes == 0)
						{
							isotope.SelectedNumTimes = 1;
						}

						// Each isotope is emitted SelectedNumTimes times, so a list passed to
						// UpdateSelectedIsotopes comes back with its duplicates.
						for (int i = 0; i < isotope.SelectedNumTimes; ++i)
						{
							int index = isotope.Index;
							int isotopeIndex = PeriodicTableIsotope.MakeIsotopeIndex(isotope.Element.AtomicNumber, index);

							isotopes.Add(isotopeIndex);
						}
					}
				}
			}

			return isotopes;
		}



		private void IsotopeGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ElementViewModel oldElement = e.OldValue as ElementViewModel;
			ElementViewModel newElement = e.NewValue as ElementViewModel;

			// Subscriptions follow the shown element, so only the current element's isotopes drive
			// record syncing and change events.
			if (oldElement != null)
			{
				foreach (var x in oldElement.Isotopes)
				{
					x.PropertyChanged -= Isotope_PropertyChanged;
				}
			}
			
			if (newElement != null)
			{
				foreach (var x in newElement.Isotopes)
				{
					x.PropertyChanged += Isotope_PropertyChanged;
				}

				bool isAnySelected = newElement.Isotopes.Any(x => x.IsSelected);

				if (!isAnySelected)
				{
					var args = new QueryDefaultIsotopeEventArgs(newElement.AtomicNumber);
					RaiseEvent(args);

					if (args.IsotopeIndex >= 0 && args.IsotopeIndex < newElement.Isotopes.Count())
					{
						// This selection goes through Isotope_PropertyChanged, so the default
						// choice also raises SelectedIsotopesChanged.
						newElement.Isotopes.ElementAt(args.IsotopeIndex).IsSelected = true;
					}
				}
			}
		}

		private void Isotope_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName != Microsoft.Practices.Prism.ViewModel.PropertySupport.ExtractPropertyName(() => new IsotopeViewModel(null, null).IsSelected))
				return;

			IsotopeViewModel isotope = sender as IsotopeViewModel;

			DataRecord record = IsotopeGrid.Records.OfType<DataRecord>().FirstOrDefault(x => x.DataItem == isotope);
			if (record != null)
			{
				// Writing only on a difference stops a record update from feeding back into
				// another grid selection change.
				if (record.IsSelected != isotope.IsSelected)
				{
					record.IsSelected = isotope.IsSelected;
				}
			}

			if (!_isUpdating)
			{
				// Unlike GetSelectedIsotopes, this list ignores SelectedNumTimes and contains each
				// selected isotope exactly once.
				var args = new SelectedIsotopesChangedEventArgs(ViewModel.Elements.SelectMany(x => x.Isotopes).Where(x => x.IsSelected).Select(x => PeriodicTableIsotope.MakeIsotopeIndex(x.Element.AtomicNumber, x.Index)).ToList());
				RaiseEvent(args);
			}
		}
	}	// PeriodicTableView
}
