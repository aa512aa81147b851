using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DRALAREN.PelsaRa.LogBook.Interactivity;
using DRALAREN.PelsaRa.LogBook.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using DRALAREN.PelsaRa.LogBook.Models.Selection;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Represents the model for the one section with performance checks of the same method
    /// </summary>
    public class LogBookSectionViewModel : ViewModel
    {
        private readonly LogBookModeViewModel _modeViewModel;
        private readonly string _method;
        private ICollectionView _performanceChecks;
        private PerformanceCheckViewModel _activePerformanceCheck;
        private bool _isSelected;

        private ObservableCollection<PerformanceCheckViewModel> _selectedPerformanceChecks = new ObservableCollection<PerformanceCheckViewModel>();

        /// <summary>
        /// Creates a new instance from <see cref="LogBookSectionViewModel"/>
        /// </summary>
        public LogBookSectionViewModel(string method, LogBookModeViewModel modeViewModel)
        {
            // Both fields are set before the sub view models are created. Their constructors read
            // ModeViewModel, and the section view is built from it and filtered by Method.
            _modeViewModel = modeViewModel;
            _method = method;
            // Statistics is created before the diagnostics view model, which adds items to it and
            // removes items from it.
            StatisticsViewModel = new LogBookStatisticsViewModel(this);
            AnalytesViewModel = new AnalytesViewModel(this);
            ConditionsViewModel = new LogBookInstrumentParamsConditionsViewModel(this);
            DiagonosticsViewModel = new LogBookInstrumentParamsDiagnosticsViewModel(this);
            MassCalViewModel = new LogBookInstrumentParamsMassCalViewModel(this);

            SelectedPerformanceChecks.CollectionChanged += SelectedPerformanceChecks_CollectionChanged;
            // The manager raises this event for every mode. CanUndoChanged filters it by mode.
            PerformanceCheckManager.Instance.CanUndoChanged += CanUndoChanged;

            DeleteRecordCommand = new DelegateCommand(OnDeleteRecords, 
                () => SelectedPerformanceChecks.Count() > 0);

            UndoDeleteCommand = new DelegateCommand(OnUndoDelete,
                () => PerformanceCheckManager.Instance.CanUndoDelete(_modeViewModel.Mode));

            RemoveFromStatisticsCommand = new DelegateCommand(OnRemoveFromStatistic,
                () => SelectedPerformanceChecks.Any(x => !x.IsExcludedFromStatistics));

            AddToStatisticsCommand = new DelegateCommand(OnAddToStatistic,
                () => SelectedPerformanceChecks.Any(x => x.IsExcludedFromStatistics));
        }

        /// <summary>
        /// Gets the mode viewmodel for this section
        /// </summary>
        public LogBookModeViewModel ModeViewModel
        {
            get
            {
                return _modeViewModel;
            }
        }

        /// <summary>
        /// The method for all performance checks in this section
        /// </summary>
        public string Method
        {
            get
            {
                return _method;
            }
        }

        /// <summary>
        /// A <see cref="ICollectionView"/> representing a view onto all <see cref="PerformanceCheckViewModel"/>
        /// </summary>
        public ICollectionView PerformanceChecksView
        {
            get
            {
                if (_performanceChecks == null)
                {
                    // fix needed, because the concrete mode viewmodel can be decorated with filters which should only apply
                    // to usage outside of the logbook analysis, for example trendcharts, histories or statistics
                    _performanceChecks = new CollectionView(ModeViewModel.PerformanceChecksView);
                    // Only Lab mode splits checks by method. In other modes every section shows
                    // all checks of the mode.
                    if (ModeViewModel.Mode == PerformanceCheckMode.Lab)
                    {
                        _performanceChecks.Filter = x => ((PerformanceCheckViewModel)x).Method == Method;
                    }
                }
                return _performanceChecks;
            }
        }

        /// <summary>
        /// Gets or sets the performance check which is currently active for this section. This needs to be available as viewmodel.
        /// </summary>
        public PerformanceCheckViewModel ActivePerformanceCheck
        {
            get
            {
                return _activePerformanceCheck;
            }
            set
            {
                // The change is always raised, even for the same value. The mass cal view model
                // depends on this to refresh its command.
                _activePerformanceCheck = value;
                RaisePropertyChanged(() => ActivePerformanceCheck);
            }
        }

        /// <summary>
        /// The collection which is linked to the datagrid
        /// </summary>
        public ObservableCollection<PerformanceCheckViewModel> SelectedPerformanceChecks
        {
            get
            {
                return _selectedPerformanceChecks;
            }
        }

        /// <summary>
        /// Indicates if the tab is currently selected
        /// </summary>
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
                }
            }
        }


        /// <summary>
        /// Contains subdatacontext with analyte data of the performance checks
        /// </summary>
        public AnalytesViewModel AnalytesViewModel { get; private set; }

        /// <summary>
        /// Contains subdatacontext with instrument parameter data of the performance checks
        /// </summary>
        public LogBookInstrumentParamsConditionsViewModel ConditionsViewModel { get; private set; }

        /// <summary>
        /// Contains subdatacontext with diagnostics data of the performance checks
        /// </summary>
        public LogBookInstrumentParamsDiagnosticsViewModel DiagonosticsViewModel { get; private set; }

        /// <summary>
        /// Contains subdatacontext with mass cal data of the performance checks
        /// </summary>
        public LogBookInstrumentParamsMassCalViewModel MassCalViewModel { get; private set; }

        /// <summary>
        /// The view model for the statistics of this section
        /// </summary>
        public LogBookStatisticsViewModel StatisticsViewModel { get; private set; }

        /// <summary>
        /// Command which raises removing the selected performance checks
        /// </summary>
        public DelegateCommand DeleteRecordCommand { get; private set; }

        /// <summary>
        /// Command which raises the undo of the delete command
        /// </summary>
        public DelegateCommand UndoDeleteCommand { get; private set; }

        /// <summary>
        /// Command which raises the excluding the selected performance checks from statistics
        /// </summary>
        public DelegateCommand RemoveFromStatisticsCommand { get; private set; }

        /// <summary>
        /// Command which raises the including the selected performance checks in statistics
        /// </summary>
        public DelegateCommand AddToStatisticsCommand { get; private set; }

        private void OnDeleteRecords()
        {
            _modeViewModel.ConfirmRequest.Raise(
                new LogBookConfirmation { Title = DRALAREN.PelsaRa.LogBook.Properties.Resources.ApplicationName, 
                    Content = Properties.Resources.DeleteConfirmation},
                confirmation =>
                    {
                        if (confirmation.Result == MessageBoxResult.Yes)
                        {
                            ProcessDeleteRecord();
                            // When the deletion leaves the section without visible checks, its
                            // statistics are emptied as well.
                            if (PerformanceChecksView.Cast<PerformanceCheckViewModel>().Count() == 0)
                            {
                                StatisticsViewModel.RemoveAllItems();
                            }
                        }
                    });
        }

        private void OnUndoDelete()
        {
            PerformanceCheckManager.Instance.UndoDeletePerformanceCheck(_modeViewModel.Mode);
        }

        private void OnRemoveFromStatistic()
        {
            // Only items whose flag actually changes are touched.
            foreach (var item in SelectedPerformanceChecks.Where(x => !x.IsExcludedFromStatistics))
            {
                item.IsExcludedFromStatistics = true;
            }
            // Toggling the flag does not change the selection, so the enabled state of the
            // commands must be refreshed explicitly.
            RefreshStatisticCommand();
        }

        private void OnAddToStatistic()
        {
            foreach (var item in SelectedPerformanceChecks.Where(x => x.IsExcludedFromStatistics))
            {
                item.IsExcludedFromStatistics = false;
            }
            RefreshStatisticCommand();
        }

        private void SelectedPerformanceChecks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DeleteRecordCommand.RaiseCanExecuteChanged();
            RefreshStatisticCommand();
        }

        private void CanUndoChanged(object sender, CanUndoChangedEventArg e)
        {
            if(e.Mode == _modeViewModel.Mode)
            {
                UndoDeleteCommand.RaiseCanExecuteChanged();
            }
        }

        private void ProcessDeleteRecord()
        {
            PerformanceCheckManager.Instance.DeletePerformanceCheck(SelectedPerformanceChecks.Select(x => x.PerformanceCheck), _modeViewModel.Mode);
            // After deleting, the top remaining check becomes active again.
            SetDefaultPerformanceCheck();
        }

        private void RefreshStatisticCommand()
        {
            AddToStatisticsCommand.RaiseCanExecuteChanged();
            RemoveFromStatisticsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Sets the default selected performance check to the top item within the collectionview
        /// </summary>
        public void SetDefaultPerformanceCheck()
        {
            // The visible, filtered order decides which check is the top one.
            var all = PerformanceChecksView.Cast<PerformanceCheckViewModel>();
            // For an empty view, ActivePerformanceCheck and the selection stay as they are.
            if (all.Count() > 0)
            {
                ActivePerformanceCheck = all.First();
                // The top check is added to the selection without clearing it first.
                SelectedPerformanceChecks.Add(ActivePerformanceCheck);
            }
        }
    }
}
