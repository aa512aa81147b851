/*
 * Drives the wizard page where the user picks which files to upgrade. Initialize flattens the
 * files of every selected folder into one list, and the UpgradeFilesModel mode picks the view
 * model type for all of them: method, DAC or SmartTune. The page tracks the current file and a
 * check-all state that follows each file's Convert flag. It counts as valid only when at least one
 * file is checked, every checked file is valid and both gas names are valid. The constructor
 * subscribes to the model and gas events, Initialize must run before the file list is read, and
 * Dispose detaches the per-file handlers that Initialize attached.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DRALAREN.PelsaRa.UpgradeTool.Models;
using CommonControls;
using CommonControls.Upgrade.Models;
using CommonControls.Upgrade.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.UpgradeTool.Resources;


namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    /// <summary>
    /// Base ViewModel for those pages that allow the user to select a collection of files to be upgraded.
    /// </summary>
    public class FileSelectionPageViewModel : WizardPageViewModel, IDisposable
    {
        #region Read-Only Fields
        /// <summary>
        /// Created once in the constructor and passed to every MethodFileViewModel built in
        /// Initialize, so all method files check against the same gas selection.
        /// </summary>
        private readonly GasesInfoViewModel _gasesInfoViewModel;
        #endregion

        #region Fields

        private FileViewModel _currentFile;
        /// <summary>
        /// Stays null until Initialize runs; FilesViewModel, AllFilesChecked, IsValid and HasData
        /// all read through it.
        /// </summary>
        private FilesViewModel _filesViewModel;
        
        #endregion

        #region Commands
        /// <summary>
        /// Bound to a key press; it flips Convert on the current file.
        /// </summary>
        public DelegateCommand KeyPressedCommand { get; private set; }

        /// <summary>
        /// Not Used.
        /// </summary>
        public DelegateCommand AllFilesCheckedCommand { get; private set; }

        #endregion

        #region Constructors

        public FileSelectionPageViewModel(UpgradeFilesModel upgradeFilesModel, GasesInfoModel gasesinfoModel, bool isModelX, int helpID)
            : base(upgradeFilesModel, helpID)
        {
            _upgradeFilesModel = upgradeFilesModel;
            // Display texts depend on IsMethod, so the page listens to the model and re-raises
            // them when that flag changes.
            _upgradeFilesModel.PropertyChanged += UpgradeFilesModelOnPropertyChanged;

            _gasesInfoViewModel = new GasesInfoViewModel(gasesinfoModel, isModelX,true);
            _gasesInfoViewModel.PropertyChanged += GasesInfoViewModelOnPropertyChanged;

            // Hands the gas view model's model to the shared UpgradeFilesModel, so later steps see
            // the same gas choice this page edits.
            UpgradeFilesModel.GasesInfoModel = _gasesInfoViewModel.Model;

            KeyPressedCommand = new DelegateCommand(OnKeyPressed);
        }

        #endregion

        #region Event Handlers

        private void OnKeyPressed()
        {
            CurrentFile.Convert = !CurrentFile.Convert;
            // Raises both notifications so the current row's checkbox and the check-all header
            // refresh together.
            OnPropertyChanged(() => CurrentFile.Convert);
            OnPropertyChanged(() => AllFilesChecked);
        }

        /// <summary>
        /// Called when upgradeFilesModel's property changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyChangedEventArgs">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void UpgradeFilesModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // These values depend uppon the IsMethod bool so if this bool changes, then these should 
            // as well.
            if (propertyChangedEventArgs.PropertyName == "IsMethod")
            {
                // DisplayName, StepDisplayName and MainText all branch on IsMethod, so each is
                // raised again here.
                OnPropertyChanged(() => DisplayName);

                OnPropertyChanged(() => StepDisplayName);

                OnPropertyChanged(() => MainText);
            }
        }

        /// <summary>
        /// Called when GasesInfoViewModel's property changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyChangedEventArgs">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void GasesInfoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any gas change is passed on as a change of the whole GasesInfoViewModel, so bindings
            // that read the gas name validity get read again.
            OnPropertyChanged(()=>GasesInfoViewModel);
        }
        #endregion

        #region Properties

        public bool IsMethod
        {
            get { return _upgradeFilesModel.IsMethod; }
        }

        public bool IsDac
        {
            get { return _upgradeFilesModel.IsDac; }
        }

        /// <summary>
        /// Does not read IsSmartTune; it is true whenever either the method or the DAC flag is set.
        /// </summary>
        public bool IsMethodOrDac { get { return IsMethod || IsDac; } }

        public bool IsSmartTune
        {
            get { return _upgradeFilesModel.IsSmartTune; }
        }

        public FilesViewModel FilesViewModel
        {
            get
            {
                return _filesViewModel;
            }
        }

        public FileViewModel CurrentFile
        {
            get { return _currentFile; }
            set
            {
                _currentFile = value;
                OnPropertyChanged(() => CurrentFile);
            }
        }

        /// <summary>
        /// The getter never returns null: it is true only when every file has Convert set, and on
        /// an empty list All returns true.
        /// </summary>
        public bool? AllFilesChecked
        {
            get
            {
                return FilesViewModel.All(x => x.Convert);
            }

            set
            {
                // A null value is ignored. True or false is written to every file, and each
                // Convert setter raises an event that fileVM_PropertyChanged turns into an
                // AllFilesChecked change.
                if (value != null)
                {
                    foreach (FileViewModel fileViewModel in FilesViewModel)
                    {
                        fileViewModel.Convert = (bool)value;
                    }
                }
            }
        }

        public GasesInfoViewModel GasesInfoViewModel
        {
            get
            {
                return _gasesInfoViewModel;
            }
        }

        #endregion

        
        #region WizardPageViewModel Overrides

        /// <summary>
        /// Gets the DisplayName to be used on the page.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // SmartTune is checked first, so it wins over IsMethod. If neither flag is set,
                // the DAC text is used; the same order applies to the three texts below.
                if (IsSmartTune)
                {
                    return Strings.PageDisplayName_SmartTunes;
                }
                return IsMethod ? Strings.PageDisplayName_Methods : Strings.PageDisplayName_Dacs;
            }
        }

        public override string StepDisplayName
        {
            get
            {
                if (IsSmartTune)
                {
                    return Strings.StepDisplayName_SmartTunes;
                }
                return IsMethod ? Strings.StepDisplayName_Methods : Strings.StepDisplayName_Dacs;
            }
        }

        public string MainText
        {
            get
            {
                if (IsSmartTune)
                {
                    return Strings.FileSelectionPage_SmartTuneMainText;
                }
                return IsMethod ? Strings.FileSelectionPage_MethodMainText : Strings.FileSelectionPage_DacMainText;
            }
        }

        public string NoFilesText
        {
            get
            {
                if (IsSmartTune)
                {
                    return Strings.FileSelectionPage_NoSmartTunesAvailable;
                }
                return IsMethod ? Strings.FileSelectionPage_NoMethodsAvailable : Strings.FileSelectionPage_NoDacsAvailable;
            }
        }

        /// <summary>
        /// Gets the bool on whether or not all the selected files are valid (on this page).
        /// </summary>
        internal override bool IsValid
        {
            get
            {
                // Unchecked files are ignored. For example, with three files where two are checked
                // and one checked file has an invalid item, the result is false. With no checked
                // files, the second condition fails. Both gas names must also be valid.
                return !FilesViewModel.Where(fileViewModel => fileViewModel.Convert).Any(fileViewModel => !fileViewModel.IsValid) 
                    && FilesViewModel.Any(method => method.Convert) 
                    && GasesInfoViewModel.ValidCellGasAName && GasesInfoViewModel.ValidCellGasBName;
            }
        }

        /// <summary>
        /// Gets whether or not any data exists for this page.
        /// </summary>
        public bool HasData
        {
            get
            {
                return FilesViewModel.Count > 0;
            }
        }

        /// <summary>
        /// Gets whether or not there is no data for for this page.
        /// </summary>
        public bool HasNoData
        {
            get
            {
                return !HasData;
            }
        }

        /// <summary>
        /// Gets whether or not this is one of ths pages used for upgrading files.
        /// </summary>
        internal override bool IsUpgradePage
        {
            get
            {
                return true;
            }
        }
        internal override void Initialize()
        {
            // A fresh collection is made on each call, so the list reflects the folder selection
            // at the time of the call.
            _filesViewModel = new FilesViewModel();

            // Flattens the files of all selected folders into one list, folder by folder.
            foreach (FileModel fileModel in UpgradeFilesModel.FoldersModel.Selected.SelectMany(folder => folder.FilesModel))
            {
                // Method takes precedence over DAC, and DAC over SmartTune. If none of the three
                // flags is set, no files are added and the list stays empty.
                if (UpgradeFilesModel.IsMethod)
                {
                    _filesViewModel.Add(new MethodFileViewModel(fileModel, _gasesInfoViewModel));
                }
                else if (UpgradeFilesModel.IsDac)
                {
                    _filesViewModel.Add(new DacFileViewModel(fileModel));
                }
                else if (UpgradeFilesModel.IsSmartTune)
                {
                    _filesViewModel.Add(new SmartTuneFileViewModel(fileModel));
                }
            }
            OnPropertyChanged(() => FilesViewModel);
            OnPropertyChanged(() => HasData);
            OnPropertyChanged(() => HasNoData);

            // The first file becomes current, or null when no file was found.
            CurrentFile = _filesViewModel.Count > 0 ? _filesViewModel.First() : null;

            OnPropertyChanged(() => CurrentFile);

            // Handlers are attached only after every view model is built, so Convert values set
            // inside their constructors raise nothing here; the single AllFilesChecked
            // notification below covers them.
            foreach (FileViewModel fileVM in _filesViewModel)
            {
                fileVM.PropertyChanged += fileVM_PropertyChanged;
            }

            OnPropertyChanged(() => AllFilesChecked);
            
        }

        /// <summary>
        /// Only Convert changes affect the check-all state, so other property changes are ignored.
        /// </summary>
        void  fileVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Convert")
            {
                OnPropertyChanged(() => AllFilesChecked);
            }
        }
        /// <summary>
        /// Removes the Convert handlers attached in Initialize from every file in the current list.
        /// </summary>
        public void Dispose()
        {
            foreach (FileViewModel fileVM in FilesViewModel)
            {
                fileVM.PropertyChanged -= fileVM_PropertyChanged;
            }
        }
        #endregion
    }
}
