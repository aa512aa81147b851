/*
 * Drives a four-page upgrade wizard over one shared UpgradeFilesModel. Pages are built on first
 * use, and commands move back and forth between them. Leaving the file type page may first ask the
 * audit-trail service for a change reason. Each forward move raises the interaction request for
 * the chosen file type, with the selected folder names, then copies file lists back from the
 * notification's model into folders of the same name. On the upgrade page, OnApplyUpgradeData
 * subscribers receive the model and challenge first; Cancel drops the model and raises
 * RequestClose.
 */
namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    #region Using...

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

    using CommonControls;
    using CommonControls.EnhancedSecurity;
    using CommonControls.Upgrade.Models;

    using DRALAREN.PelsaRa.UpgradeTool.Models;
    
    using System.Linq.Expressions;
    using System.Collections.ObjectModel;

    #endregion

    public class WizardViewModel : ObservableModel
    {
        #region Fields...

        /// <summary>
        /// Added to a page's help ID to form the topic number; for example, folder selection 6902
        /// gives 137974.
        /// </summary>
        const int HTML_ALIAS_START = 131072;

        UpgradeFilesModel _upgradeFilesModel;

        private string _HelpFilePath;

        private bool _allowTryUpgrade;

        /// <summary>
        /// There is one request per file type, and a forward move raises only the one matching the
        /// current type.
        /// </summary>
        public InteractionRequest<UpgradeFileModelNotification> RequestMethodModels;        
        public InteractionRequest<UpgradeFileModelNotification> RequestDacModels;

        public InteractionRequest<UpgradeFileModelNotification> RequestSmartTuneModels;

        WizardPageViewModel _currentPage;
        Collection<WizardPageViewModel> _pages;
        RelayCommand _cancelCommand;
        RelayCommand _moveNextCommand;
        RelayCommand _movePreviousCommand;
        /// <summary>
        /// Passed only to the file selection page when the pages are built.
        /// </summary>
        readonly bool _isModelX;
        #endregion Fields

        /// <summary>
        /// The field is assigned directly: the UpgradeFilesModel setter would call ResetPages while
        /// no page is current, giving index -1 and an out-of-range read. Pages[0] then builds the
        /// pages around the stored model.
        /// </summary>
        public WizardViewModel(UpgradeFilesModel upgradeFilesModel, bool isModelX)
        {
            _upgradeFilesModel = upgradeFilesModel;
            _isModelX = isModelX;
            CurrentPage = Pages[0];

            RequestMethodModels = new InteractionRequest<UpgradeFileModelNotification>();
            RequestDacModels = new InteractionRequest<UpgradeFileModelNotification>();
            RequestSmartTuneModels = new InteractionRequest<UpgradeFileModelNotification>();
            Challenge = new ESChallenge();

            // With auditing on, a challenge is prepared unsigned, with a fixed reason text;
            // CheckAllowUpgrade may later replace it when challenging is enabled.
            if (AuditTrailServiceLocator.AuditTrailService.IsAuditingEnabled)
            {
                Challenge.InitWithoutSigning();
                Challenge.Reason = DRALAREN.PelsaRa.UpgradeTool.Resources.Strings.UpgradedFile;
            }

            // Starts true so Next is offered on the first page.
            AllowTryUpgrade = true;
        }

        #region UpgradeHelpHandling

        /// <summary>
        /// ManageHelp passes this straight to the help viewer, so it must be set before help is
        /// requested.
        /// </summary>
        public string HelpFilePath
        {
            get
            {
                return _HelpFilePath;
            }

            set
            {
                if (_HelpFilePath != value)
                {
                    _HelpFilePath = value;
                    OnPropertyChanged(() => this.HelpFilePath);
                }
            }
        }

        /// <summary>
        /// Opens the help file at the current page's topic; on the first page that is 131072 + 6901
        /// = 137973. This needs a current page.
        /// </summary>
        public void ManageHelp(object sender, ExecutedRoutedEventArgs e)
        {
            int num = HTML_ALIAS_START + this.CurrentPage.HelpID;
            System.Windows.Forms.Help.ShowHelp(null, HelpFilePath, System.Windows.Forms.HelpNavigator.TopicId, num.ToString());
        }

        /// <summary>
        /// The command is created on first read and reused after that.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(o => this.Cancel()));
            }
        }

        public ESChallenge Challenge
        {
            get;
            set;
        }

        /// <summary>
        /// Subscribers receive apply = true, the model and the challenge when Next is pressed on
        /// the upgrade page.
        /// </summary>
        public event ApplyUpgradeData OnApplyUpgradeData;

        public void SetApplyUpgradeDataHandler(ApplyUpgradeData handler)
        {
            OnApplyUpgradeData += handler;
        }

        /// <summary>
        /// Clears the model reference before asking the view to close, so UpgradeFilesModel reads
        /// null afterwards.
        /// </summary>
        void Cancel()
        {
            _upgradeFilesModel = null;
            OnRequestClose();
        }
        #endregion UpgradeHelpHandling

        #region MovePreviousCommand

        public ICommand MovePreviousCommand
        {
            get
            {
                return _movePreviousCommand ??
                    (_movePreviousCommand = new RelayCommand(
                        o => MoveToPreviousPage(),
                        o => CanMoveToPreviousPage));
            }
        }
        /// <summary>
        /// Blocks Back on the first page (index 0) and on the last page; from the last page, only
        /// Next remains, and it wraps to page 0.
        /// </summary>
        bool CanMoveToPreviousPage
        {
            get
            {
                return CurrentPageIndex > 0 && !IsOnLastPage;
            }
        }

        public delegate void ApplyUpgradeData(bool apply, UpgradeFilesModel model, ESChallenge challenge);

        void MoveToPreviousPage()
        {
            if (CanMoveToPreviousPage)
            {
                CurrentPage = Pages[CurrentPageIndex - 1];

                // Going back to the first page sets AllowTryUpgrade again so that Next is offered
                // there.
                if (CurrentPage is FileTypeSelectionPageViewModel)
                {
                    AllowTryUpgrade = true;
                }
            }
        }

        #endregion // MovePreviousCommand

        #region MoveNextCommand

        public ICommand MoveNextCommand
        {
            get
            {
                return _moveNextCommand ??
                    (_moveNextCommand = new RelayCommand(
                        o => MoveToNextPage(),
                        o => CanMoveToNextPage));
            }
        }

        bool CanMoveToNextPage
        {
            get
            {
                // All three must hold: there is a page, that page passes its own checks, and the
                // permission flag is set.
                return CurrentPage != null && CurrentPage.IsValid && AllowTryUpgrade;
            }
        }

        /// <summary>
        /// A plain flag with no change notification; the Next command reads it through
        /// CanMoveToNextPage.
        /// </summary>
        public bool AllowTryUpgrade
        {
            get
            {
                return _allowTryUpgrade;
            }

            set
            {
                _allowTryUpgrade = value;
            }
        }

        /// <summary>
        /// Returns true without asking when challenging is off. Otherwise it picks the permission
        /// by file type (Method gives UD_MethodEdit, Dac gives UD_MethodUpgradeDac, anything else
        /// the SmartTune one), stores the returned challenge and passes only on Accepted.
        /// </summary>
        private bool CheckAllowUpgrade()
        {
            bool result = true;
            if (AuditTrailServiceLocator.AuditTrailService.IsChallengingEnabled)
            {
                var permissionIndex = UpgradeFilesModel.IsMethod ? ESPermissionIndex.UD_MethodEdit :
                                      UpgradeFilesModel.IsDac ? ESPermissionIndex.UD_MethodUpgradeDac : ESPermissionIndex.UD_MethodUpgradeSmartTune;
                
                Challenge = AuditTrailServiceLocator.AuditTrailService.GetChangeReason(ESOperationType.UpgradeTool, permissionIndex);
                result = (Challenge.ChallengeResult == ESChallenge_Result.Accepted);
            }

            return result;
        }

        void MoveToNextPage()
        {
            // The permission check runs only when leaving the file type page; its result gates the
            // CanMoveToNextPage test just below.
            if (CurrentPage is FileTypeSelectionPageViewModel)
            {
                AllowTryUpgrade = CheckAllowUpgrade();
            }

            if (CanMoveToNextPage)
            {
                // The challenge is copied into the model before subscribers run, so handlers see
                // it both as an argument and on the model.
                if (IsOnUpgradePage && this.OnApplyUpgradeData != null)
                {
                    this.UpgradeFilesModel.Challenge = Challenge;
                    this.OnApplyUpgradeData(true, this.UpgradeFilesModel, this.Challenge);
                }

                // The raise callbacks below are empty; the copy loop reads
                // notification.UpgradeFilesModel directly once Raise returns.
                UpgradeFileModelNotification notification = new UpgradeFileModelNotification(_upgradeFilesModel.SelectedFolderNames);

                if (_upgradeFilesModel.IsMethod)
                {
                    RequestMethodModels.Raise(notification,
                     (UpgradeFileModelNotification notification1) =>
                     {
                     }
                     );
                }
                else if (_upgradeFilesModel.IsDac)
                {
                    RequestDacModels.Raise(notification,
                     (UpgradeFileModelNotification notification1) =>
                     {
                     }
                     );
                }
                else if (_upgradeFilesModel.IsSmartTune)
                {
                    RequestSmartTuneModels.Raise(notification,
                    (UpgradeFileModelNotification notification1) =>
                    {
                    }
                    );
                }

                //update _upgradeFilesModel
                foreach (DRALAREN.PelsaRa.UpgradeTool.Models.FolderModel folder1 in _upgradeFilesModel.FoldersModel)
                {
                    foreach (DRALAREN.PelsaRa.UpgradeTool.Models.FolderModel folder2 in notification.UpgradeFilesModel.FoldersModel)
                    {
                        if (folder1.Name == folder2.Name)
                        {
                            folder1.FilesModel = folder2.FilesModel;
                        }
                    }
                }
                
                // Advances one page, or wraps from the last page (index 3 of 4) back to the first.
                if (CurrentPageIndex < Pages.Count - 1)
                {
                    CurrentPage = Pages[CurrentPageIndex + 1];
                }
                else
                {
                    CurrentPage = Pages[0];
                }

                // Every page reached by Next is initialized again, including the first page after
                // a wrap.
                CurrentPage.Initialize();
            }
            else
            {
                // When Next is refused, the flag is set back to true so a later press runs the
                // check again.
                AllowTryUpgrade = true;
            }

            
        }
       
        #endregion // MoveNextCommand

        #region Properties...

        public UpgradeFilesModel UpgradeFilesModel
        {
            get
            {
                return _upgradeFilesModel;
            }

            // A new model rebuilds every page around it, keeping the same page position through
            // ResetPages.
            set
            {
                _upgradeFilesModel = value;
                ResetPages();
            }
        }

        #region CurrentPage

        public WizardPageViewModel CurrentPage
        {
            get { return _currentPage; }
            // Moves the IsCurrentPage mark from the old page to the new one and refreshes the
            // flags derived from it; assigning the same page does nothing.
            private set
            {
                if (value == _currentPage)
                {
                    return;
                }

                if (_currentPage != null)
                {
                    _currentPage.IsCurrentPage = false;
                }

                _currentPage = value;

                if (_currentPage != null)
                {
                    _currentPage.IsCurrentPage = true;
                }

                OnPropertyChanged(() => this.CurrentPage);
                OnPropertyChanged(() => this.IsOnUpgradePage);
                OnPropertyChanged(() => this.IsOnLastPage);
                OnPropertyChanged(() => this.IsOnFolderSelectionPage);
            }
        }
        #endregion // CurrentPage        

        #region IsOnUpgradePage

        public bool IsOnUpgradePage
        {
            // Reads CurrentPage without a null check, so a page must be current; the constructor
            // sets one.
            get { return CurrentPage.IsUpgradePage; }
        }
        #endregion

        public bool IsOnFolderSelectionPage
        {
            get { return CurrentPage.IsFolderSelectionPage; }
        }

        #region IsOnLastPage

        public bool IsOnLastPage
        {
            // With four pages this is true only at index 3; with no current page the index is -1
            // and it is false.
            get { return CurrentPageIndex == Pages.Count - 1; }
        }
        #endregion // IsOnLastPage

        #region Pages

        public Collection<WizardPageViewModel> Pages
        {
            get
            {
                // The list is built on first read, using whatever model is stored at that moment.
                if (_pages == null)
                {
                    CreatePages();
                }
                return _pages;
            }
        }

        void ResetPages()
        {
            // The index must be taken before the list is dropped: CurrentPageIndex looks the old
            // page up in Pages, and after a rebuild it would find -1 and Pages[-1] would fail.
            int source = this.CurrentPageIndex;
            this._pages = null;

            this.CurrentPage = this.Pages[source];
        }
        #endregion // Pages

        #endregion // Properties

        #region UpgradeHelpHandling
        public event System.EventHandler RequestClose;

        /// <summary>
        /// The list order fixes navigation: file type, folder selection, file selection, complete.
        /// Every page shares this UpgradeFilesModel, but the file selection page gets a new
        /// GasesInfoModel of its own rather than the model's.
        /// </summary>
        void CreatePages()
        {
            List<WizardPageViewModel> pages = new List<WizardPageViewModel>
			{
                new FileTypeSelectionPageViewModel(UpgradeFilesModel, (int)UpgradeToolHelpIDs.FileTypeSelectionPageHelpID),
                new FolderSelectionPageViewModel(UpgradeFilesModel, (int)UpgradeToolHelpIDs.FolderSelectionPageHelpID),
                new FileSelectionPageViewModel(UpgradeFilesModel, new GasesInfoModel(), _isModelX, (int)UpgradeToolHelpIDs.FileSelectionPageHelpID),
                new UpgradeCompletePageViewModel(UpgradeFilesModel, (int)UpgradeToolHelpIDs.UpgradeCompletePage)
			};

            _pages = new Collection<WizardPageViewModel>(pages);
        }
        
        /// <summary>
        /// Gives -1 when there is no current page or the page is not in the current list.
        /// </summary>
        int CurrentPageIndex
        {
            get
            {
                if (CurrentPage != null)
                {
                    return Pages.IndexOf(CurrentPage);
                }
                return -1;
            }
        }
        
        void OnRequestClose()
        {
            // The handler is copied to a local so it cannot become null between the check and the
            // call.
            EventHandler handler = this.RequestClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion UpgradeHelpHandling
    }
}
