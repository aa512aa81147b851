/*
 * Keeps a set of grid columns in step with the diagnostic parameter filter the user has selected,
 * and mirrors column selection into the section's statistics. Filters and the selected filter come
 * from DiagnosticParameterManager; the view model subscribes to changes in the filter list and in
 * the selected filter's mnemonic list, and both lead back to UpdateColumns. Statistics items point
 * at a GridColumnDefinition instance, so removing an item always looks up the column by name while
 * that column still exists.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CommonControls;
using DRALAREN.PelsaRa.LogBook.Controls;
using DRALAREN.PelsaRa.LogBook.Interactivity;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Selection;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Handles results of diagnostic parameters
    /// </summary>
    public class LogBookInstrumentParamsDiagnosticsViewModel : DynamicColumnsViewModel
    {
        private ObservableCollection<DiagnosticParameterFilter> _filters;
        private DiagnosticParameterFilter _selectedFilter;

        /// <summary>
        /// Creates a new instance of <see cref="LogBookInstrumentParamsDiagnosticsViewModel"/>
        /// </summary>
        public LogBookInstrumentParamsDiagnosticsViewModel(LogBookSectionViewModel sectionViewModel)
            : base(sectionViewModel)
        {
            // Filters is assigned before SelectedFilter so that the list's CollectionChanged
            // handler is already attached when the first filter is chosen. With a null or empty
            // list, SelectedFilter stays null and no columns are built.
            Filters = DiagnosticParameterManager.Instance.GetAllFilters();
            if (Filters != null && Filters.Count > 0)
            {
                SelectedFilter = Filters[0];
            }

            EditFilterListCommand = new DelegateCommand(OnEditFilterList);
        }


        /// <summary>
        /// The list of available filters
        /// </summary>
        public ObservableCollection<DiagnosticParameterFilter> Filters
        {
            get { return _filters; }
            private set
            {
                if (_filters != value)
                {
                    // Unsubscribing from the old list keeps a replaced collection from still
                    // driving this view model.
                    if (_filters != null) _filters.CollectionChanged -= OnFilterChanged;
                    _filters = value;
                    if (_filters != null) _filters.CollectionChanged += OnFilterChanged;
                    RaisePropertyChanged(() => Filters);
                }
            }
        }

        /// <summary>
        /// The filter which acts as predicat to inform which columns should be in display
        /// </summary>
        public DiagnosticParameterFilter SelectedFilter
        {
            get
            {
                return _selectedFilter;
            }
            set
            {
                if (_selectedFilter != value)
                {
                    // The handler moves with the selection, so only edits to the currently
                    // selected filter's mnemonics rebuild columns.
                    if (_selectedFilter != null) _selectedFilter.ContainedParameterMnemonics.CollectionChanged -= OnSelectedMnemonicChanged;
                    _selectedFilter = value;
                    if (_selectedFilter != null) _selectedFilter.ContainedParameterMnemonics.CollectionChanged += OnSelectedMnemonicChanged;

                    // Columns are rebuilt before PropertyChanged is raised, so listeners see
                    // columns that match the new filter.
                    UpdateColumns();
                    RaisePropertyChanged(() => SelectedFilter);
                }
            }
        }

        /// <summary>
        /// Command to raise the command to call <see cref="OnEditFilterList"/>
        /// </summary>
        public ICommand EditFilterListCommand { get; private set; }

        /// <summary>
        /// Event handler when the edit command is requested
        /// </summary>
        public void OnEditFilterList()
        {
            DiagnosticParameterManager.Instance.RequestEditFilterList();
        }

        private void OnSelectedMnemonicChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Mnemonics removed from the selected filter are also taken out of the statistics, while
            // their columns are still there to find them by. Additions only produce new columns.
            if (e.OldItems != null)
            {
                // Each removed mnemonic must still have exactly one column here, because the
                // columns are only updated afterwards.
                foreach (string removedName in e.OldItems)
                {
                    RemoveItemFromStatistics(removedName);
                }
            }

            UpdateColumns();
        }

        private void OnFilterChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Remove actions are checked. If the selected filter was removed, the first
            // remaining filter is selected instead, or null when the list is now empty, which
            // clears all columns.
            if (e.Action == NotifyCollectionChangedAction.Remove
                && e.OldItems.Contains(SelectedFilter))
            {
                SelectedFilter = Filters.FirstOrDefault();
            }
        }

        private void RemoveItemFromStatistics(string parameterName)
        {
            // Single requires exactly one column with this name and throws otherwise.
            GridColumnDefinition column = Columns.Single(x => x.Name == parameterName);
            if (SectionViewModel != null)
            {
                // Items are matched by column instance, not by name. This works because
                // ColumnSelected stores the column object found in Columns.
                SelectionItem item = SectionViewModel.StatisticsViewModel.SelectedItems.FirstOrDefault(x => x.Column == column);
                SectionViewModel.StatisticsViewModel.RemoveItem(item);
            }
        }

        /// <inheritdoc />
        protected override void PerformanceChecksView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // not supported yet.
        }

        /// <inheritdoc />
        protected override void UpdateColumns()
        {
            if (SelectedFilter == null)
            {
                Columns.Clear();
            }
            else
            {
                // Mnemonics the manager cannot resolve to a parameter are dropped first. For
                // example, with mnemonics A and B where only A is known, only an A column is kept
                // or created. Existing columns are matched by Name, so unchanged mnemonics keep
                // their column instances.
                CollectionSynchronizer<string, GridColumnDefinition>.Sync(
                    SelectedFilter.ContainedParameterMnemonics.Where(x => DiagnosticParameterManager.Instance.GetDiagnosisParameter(x) != null).ToList(), Columns,
                    (mnemonic, column) => mnemonic == column.Name,
                    mnemonic =>
                    {
                        // The lookup here cannot return null, because the list passed in was
                        // already filtered on the same call.
                        DiagnosticParameter parameter = DiagnosticParameterManager.Instance.GetDiagnosisParameter(mnemonic);
                        return new GridColumnDefinition
                        {
                            Name = mnemonic,
                            Header = parameter.DisplayName,
                            ValuePath = "Diagnostics[" + mnemonic + "].Value"
                        };
                    },
                    null);
            }
        }

        /// <inheritdoc />
        protected override void ColumnSelected(ColumnSelectedEventArgs e)
        {
            // Capacity is checked once for the whole batch, so either all selected names are
            // considered or none of them is added.
            if (SectionViewModel.StatisticsViewModel.CanAdd(e.SelectedColumnNames.Count))
            {
                foreach (string name in e.SelectedColumnNames)
                {
                    var parameter = DiagnosticParameterManager.Instance.GetDiagnosisParameter(name);
                    // Names that the manager does not know are skipped silently.
                    if (parameter != null)
                    {
                        var item = new SelectionItem(SectionViewModel.StatisticsViewModel,
                            new DiagnosticParameterValueChooser(name))
                        {
                            Unit = parameter.Unit,
                            Title = string.Format("{0} ({1})", parameter.DisplayName, parameter.Unit),
                            Column = Columns.Single(x => x.Name == name)
                        };
                        SectionViewModel.StatisticsViewModel.AddItem(item);
                    }
                }
            }

            // Unselected columns are removed even when the add step above was refused.
            foreach (var name in e.UnselectedColumnNames)
            {
                RemoveItemFromStatistics(name);
            }
        }
    }
}
