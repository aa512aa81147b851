using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DRALAREN.PelsaRa.LogBook.Interactivity;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Exceptions;
using CommonControls;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Represents the model for the mode tab, for example lab or inst setup.
    /// </summary>
    public class LogBookModeViewModel : ViewModel
    {
        /// <summary>
        /// Kept in a field so the connection between checks and view models stays alive as long as
        /// this view model.
        /// </summary>
        private CollectionSynchronizer<PerformanceCheck, PerformanceCheckViewModel> _synchronizer;

        private bool _isActive;
        private ObservableCollection<PerformanceCheck> _performanceChecks;
        private ObservableCollection<PerformanceCheckViewModel> _performanceCheckViewModels;
        private ObservableCollection<LogBookSectionViewModel> _sections;
        private LogBookSectionViewModel _activeSection;
        private ObservableCollection<PerformanceCheckViewModel> _selectedPerformanceChecks = new ObservableCollection<PerformanceCheckViewModel>();

        /// <summary>
        /// Creates a new instance of <see cref="LogBookModeViewModel"/>
        /// </summary>
        public LogBookModeViewModel(PerformanceCheckMode mode, string title)
        {
            Mode = mode;
            Title = title;

            ConfirmRequest = new InteractionRequest<LogBookConfirmation>();

            // The default collection view is shared, so this filter applies to every consumer of
            // PerformanceChecksView. A null filter shows all records; otherwise only passed ones
            // are shown.
            Options.Instance.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == PropertySupport.ExtractPropertyName(() => Options.Instance.ShowFailedRecords))
                    {
                        if (Options.Instance.ShowFailedRecords)
                        {
                            PerformanceChecksView.Filter = null;
                        }
                        else
                        {
                            PerformanceChecksView.Filter = x => ((PerformanceCheckViewModel)x).IsPassed;
                        }
                    }
                };
        }

        /// <summary>
        /// The mode you are currently active for the performance check.
        /// </summary>
        public PerformanceCheckMode Mode { get; private set; }

        /// <summary>
        /// The title of the tab
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Indicates if the tab is currently selected
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    RaisePropertyChanged(() => IsActive);

                    // Reactivating the tab selects the active section's top check again.
                    if (_isActive && ActiveSection != null)
                    {
                        ActiveSection.SetDefaultPerformanceCheck();
                    }
                }
            }
        }

        // loads the sections only on demand. It probably is not a good idea to load a bunch of sections which are
        // not even displayed. Maybe somebody does not even want to see this tab. Moreover, then we also save some loadtime
        // in the runtime, since we probably have up to two tabs. For more tabs it would make sense to load everything from 
        // the beginning to avoid creating wrong collections as datasource
        private ObservableCollection<PerformanceCheck> PerformanceChecks
        {
            get
            {
                if (_performanceChecks == null)
                {
                    try
                    {
                        _performanceChecks = PerformanceCheckManager.Instance.GetPerformanceChecks(Mode);
                    }
                    catch (StorageFileInvalidException)
                    {
                        // An invalid storage file gets exactly one retry. An exception from this
                        // second call is not caught here.
                        _performanceChecks = PerformanceCheckManager.Instance.GetPerformanceChecks(Mode);
                    }
                    catch (StorageFileAccessException e)
                    {
                        // After an access or unknown error the field stays null and the method
                        // returns null. The next access tries to load again.
                        MessageBox.Show(e.Message, Properties.Resources.ApplicationName);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(DRALAREN.PelsaRa.LogBook.Properties.Resources.UnknownError, DRALAREN.PelsaRa.LogBook.Properties.Resources.ApplicationName);
                    }
                }
                return _performanceChecks;
            }
        }

        /// <summary>
        /// The collection of all viewmodels from the underlying model data
        /// </summary>
        public ObservableCollection<PerformanceCheckViewModel> PerformanceCheckViewModels
        {
            get
            {
                if (_performanceCheckViewModels == null)
                {
                    // The field must be set before Connect below reads the
                    // PerformanceCheckViewModels property. Otherwise the getter would re-enter
                    // this branch.
                    _performanceCheckViewModels = new ObservableCollection<PerformanceCheckViewModel>();
                    // While Connect fills the collection, this handler returns early unless
                    // Sections has already been built.
                    _performanceCheckViewModels.CollectionChanged += PerformanceCheckViewModels_CollectionChanged;

                    _synchronizer = new CollectionSynchronizer<PerformanceCheck, PerformanceCheckViewModel>();
                    _synchronizer.Connect(PerformanceChecks, PerformanceCheckViewModels,
                        (pc, vm) => pc == vm.PerformanceCheck,
                        pc => new PerformanceCheckViewModel(pc),
                        vm => vm.Dispose());

                    if (!Options.Instance.ShowFailedRecords)
                    {
                        CollectionViewSource.GetDefaultView(_performanceCheckViewModels).Filter = x => ((PerformanceCheckViewModel)x).IsPassed;
                    }
                }
                return _performanceCheckViewModels;
            }
        }

        /// <summary>
        /// The collection of all descriminated sections by its method
        /// </summary>
        public ObservableCollection<LogBookSectionViewModel> Sections
        {
            get
            {
                if (_sections == null)
                {
                    _sections = new ObservableCollection<LogBookSectionViewModel>();

                    // the sections just changed, because we never access their informations. We check the sections
                    // only on demand because we only know this binding. Otherwise we had to overwrite the vmviewmodel collection
                    // which would be even slower. Or we had to listen to the collection in the mode viewmodel
                    // which would also slow us down.
                    PerformanceCheckViewModels_CollectionChanged(this, null);
                }
                return _sections;
            }
        }

        /// <summary>
        /// The section which is currently selected, null if no section has rows at all.
        /// </summary>
        public LogBookSectionViewModel ActiveSection
        {
            get
            {
                return _activeSection;
            }
            set
            {
                // There is no equality check, so assigning the same section again re-runs
                // SetDefaultPerformanceCheck.
                _activeSection = value;
                RaisePropertyChanged(() => ActiveSection);

                if (_activeSection != null)
                {
                    _activeSection.SetDefaultPerformanceCheck();
                }
            }
        }

        /// <summary>
        /// Gets the collection view which represents a view to the performance checks.
        /// </summary>
        public ICollectionView PerformanceChecksView
        {
            get { return CollectionViewSource.GetDefaultView(PerformanceCheckViewModels); }
        }

        /// <summary>
        /// Gets the interaction request which asks the user for confirmation
        /// </summary>
        public InteractionRequest<LogBookConfirmation> ConfirmRequest { get; private set; }

        private void PerformanceCheckViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Sections are built lazily. Until Sections is first read, check changes do not create
            // sections.
            if (_sections == null) return;

            // There is one section per distinct method. Checks with methods A, A and B give two
            // sections. Sections whose method disappeared are dropped with no cleanup.
            CollectionSynchronizer<string, LogBookSectionViewModel>.Sync(
                PerformanceCheckViewModels.Select(x => x.Method).Distinct().ToList(),
                    _sections,
                    (method, section) => method == section.Method,
                    (method) => new LogBookSectionViewModel(method, this),
                    section => { });

            // The first section is only activated when none is active yet. An existing active
            // section is kept even if its method disappears.
            if (ActiveSection == null && Sections.Count > 0)
            {
                ActiveSection = Sections.First();
                Sections.First().IsSelected = true;
            }
        }
    }
}
