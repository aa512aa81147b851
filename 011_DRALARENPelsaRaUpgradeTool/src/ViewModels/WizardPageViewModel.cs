using System.ComponentModel;
using CommonControls;
using Microsoft.Practices.Prism.ViewModel;
using DRALAREN.PelsaRa.UpgradeTool.Models;

namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    /// <summary>
    /// Base ViewModel for all wizard pages.
    /// </summary>
    public abstract class WizardPageViewModel : ObservableModel
    {
        #region Fields

        /// <summary>
        /// Pages read and write the model they are given, so pages sharing one instance see each
        /// other's changes.
        /// </summary>
        protected UpgradeFilesModel _upgradeFilesModel;
        private bool _isCurrentPage;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPageViewModel"/> class.
        /// </summary>
        /// <param name="upgradeFilesModel">The upgradeFilesModel whose data is to be displayed by this view.</param>
        /// <param name="helpID">The id of the Help Topic that applies to this page.</param>
        protected WizardPageViewModel(UpgradeFilesModel upgradeFilesModel, int helpID)
        {
            _upgradeFilesModel = upgradeFilesModel;
            HelpID = helpID;
        }
        #endregion

        #region Abstract Properties

        /// <summary>
        /// Gets the DisplayName to be used on the page.
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// Gets the step DisplayName to be used on the wizard's left-hand side.
        /// </summary>
        public abstract string StepDisplayName { get; }

        /// <summary>
        /// Gets whether or not all the data on this page is valid.
        /// </summary>
        internal abstract bool IsValid { get; }

        #endregion

        #region Virtual Properties

        /// <summary>
        /// Gets or sets the Help ID of the Help Topic that applies to this page.
        /// </summary>
        public int HelpID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the model whose data is displayed by this page.
        /// </summary>
        public UpgradeFilesModel UpgradeFilesModel
        {
            get { return _upgradeFilesModel; }
        }

        /// <summary>
        /// Gets or sets whether or not this page is the currently 
        /// displayed page.
        /// </summary>
        public bool IsCurrentPage
        {
            get { return _isCurrentPage; }
            set
            {
                // Setting the same value returns early, so no change is raised.
                if(value == _isCurrentPage)
                {
                    return;
                }
                _isCurrentPage = value;
                OnPropertyChanged(() => IsCurrentPage);
            }
        }

        /// <summary>
        /// Gets flag, the defines whether or not this is one of the 
        /// pages used for performing the upgrade.
        /// </summary>
        internal virtual bool IsUpgradePage
        {
            // Pages opt in by overriding this, and only the file selection pages return true.
            get { return false; }
        }

        /// <summary>
        /// Gets flag, the defines whether or not this is the 
        /// Folder Selection Page.
        /// </summary>
        internal virtual bool IsFolderSelectionPage
        {
            get { return false; }
        }
        #endregion
        
        /// <summary>
        /// Rebuilds page data. The base does nothing, so pages with no data need no override.
        /// </summary>
        internal virtual void Initialize()
        {
        }
    }
}
