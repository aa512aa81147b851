/*
 * Keeps the chosen items, their brushes and their unit axes for one section's chart. It tells
 * every item to redraw when the section's listed records change or a record's exclusion from
 * statistics flips. Items read their values through AvailablePerformanceChecks. Dispose must be
 * called to detach the handlers on the section's view and on its records.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Selection;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// The columns of a section chosen for its chart: one series per selection item, one value axis
    /// per unit (Groups). The series are drawn from the section's listed records that are not
    /// excluded from statistics, oldest first.
    /// </summary>
    public class LogBookStatisticsViewModel : ViewModel, IPerformanceCheckFilter
    {
        /// <summary>
        /// Eight brushes, which also cap the number of items.
        /// </summary>
        private static readonly Brush[] SeriesBrushes =
        {
            Brushes.DarkBlue, Brushes.Red, Brushes.Green, Brushes.DarkOrange,
            Brushes.Purple, Brushes.Brown, Brushes.DeepPink, Brushes.Teal
        };

        private readonly LogBookSectionViewModel _sectionViewModel;
        /// <summary>
        /// Records whose PropertyChanged is handled; a set, so each record is subscribed once.
        /// Records that leave the view stay here until Dispose.
        /// </summary>
        private readonly HashSet<PerformanceCheckViewModel> _watched = new HashSet<PerformanceCheckViewModel>();

        public LogBookStatisticsViewModel(LogBookSectionViewModel sectionViewModel)
        {
            _sectionViewModel = sectionViewModel;
            SelectedItems = new ObservableCollection<SelectionItem>();
            Groups = new ObservableCollection<string>();
            WatchRecords();
            _sectionViewModel.PerformanceChecksView.CollectionChanged += OnRecordsChanged;
        }

        public ObservableCollection<SelectionItem> SelectedItems { get; private set; }

        public ObservableCollection<string> Groups { get; private set; }

        public IEnumerable<PerformanceCheck> AvailablePerformanceChecks
        {
            get
            {
                // Follows the view's current filter and order; Reverse flips that order.
                return _sectionViewModel.PerformanceChecksView.Cast<PerformanceCheckViewModel>()
                    .Where(x => !x.IsExcludedFromStatistics).Select(x => x.PerformanceCheck).Reverse();
            }
        }

        /// <summary>
        /// At most one item per series brush.
        /// </summary>
        public bool CanAdd(int count)
        {
            // With 6 items, adding 2 gives 8 and is allowed; adding 3 is not.
            return SelectedItems.Count + count <= SeriesBrushes.Length;
        }

        /// <summary>
        /// Gives the item the first brush no other item has; its unit's axis comes first, as the
        /// chart needs.
        /// </summary>
        public void AddItem(SelectionItem item)
        {
            // A freed brush is reused: with DarkBlue and Green taken, the next item gets Red. With
            // all eight taken, First throws, so CanAdd must be checked first.
            item.Brush = SeriesBrushes.First(b => SelectedItems.All(x => x.Brush != b));
            if (!Groups.Contains(item.Unit))
            {
                Groups.Add(item.Unit);
            }

            SelectedItems.Add(item);
        }

        public void RemoveItem(SelectionItem item)
        {
            // A null item or one not held changes nothing.
            if (item == null || !SelectedItems.Remove(item))
            {
                return;
            }

            // The unit's axis goes only when no remaining item shares that unit.
            if (SelectedItems.All(x => x.Unit != item.Unit))
            {
                Groups.Remove(item.Unit);
            }
        }

        public void RemoveAllItems()
        {
            // Copied first, since RemoveItem changes SelectedItems while it is being enumerated.
            foreach (var item in SelectedItems.ToList())
            {
                RemoveItem(item);
            }
        }

        private void OnRecordsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            WatchRecords();
            RefreshValues();
        }

        private void WatchRecords()
        {
            // HashSet.Add returns false for a record already watched, so only new records get a
            // handler.
            foreach (var record in _sectionViewModel.PerformanceChecksView.Cast<PerformanceCheckViewModel>().Where(x => _watched.Add(x)))
            {
                record.PropertyChanged += OnRecordChanged;
            }
        }

        private void OnRecordChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only this property changes which records the series are drawn from.
            if (e.PropertyName == "IsExcludedFromStatistics")
            {
                RefreshValues();
            }
        }

        private void RefreshValues()
        {
            foreach (var item in SelectedItems)
            {
                item.RaiseValuesChanged();
            }
        }

        public override void Dispose()
        {
            _sectionViewModel.PerformanceChecksView.CollectionChanged -= OnRecordsChanged;
            foreach (var record in _watched)
            {
                record.PropertyChanged -= OnRecordChanged;
            }

            _watched.Clear();
        }
    }
}
