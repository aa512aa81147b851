/*
 * The wizard's first page, where the user picks Method, Dac or SmartTune. Each flag reads and
 * writes straight through to the shared UpgradeFilesModel, whose setters keep exactly one type
 * chosen. Each setter then raises the page's own change event under the same name.
 */
namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    #region Using...

    using DRALAREN.PelsaRa.UpgradeTool.Models;
    
    #endregion

    public class FileTypeSelectionPageViewModel : WizardPageViewModel
    {
        #region Constructor...
        public FileTypeSelectionPageViewModel(UpgradeFilesModel upgradeFilesModel, int helpID)
            : base(upgradeFilesModel, helpID)
        {
        }

        #endregion // Constructor...

        #region Properties...

        public bool IsMethod
        {
            get { return UpgradeFilesModel.IsMethod; }
            set
            {
                UpgradeFilesModel.IsMethod = value;
                OnPropertyChanged("IsMethod");
            }
        }

        public bool IsDac
        {
            get { return UpgradeFilesModel.IsDac; }
            set
            {
                UpgradeFilesModel.IsDac = value;
                OnPropertyChanged("IsDac");
            }
        }

        public bool IsSmartTune
        {
            get { return UpgradeFilesModel.IsSmartTune; }
            set
            {
                UpgradeFilesModel.IsSmartTune = value;
                OnPropertyChanged("IsSmartTune");
            }
        }

        public override string DisplayName
        {
            get { return Resources.Strings.PageDisplayName_FileTypeSelection; }
        }

        public override string StepDisplayName
        {
            get { return Resources.Strings.StepDisplayName_FileTypeSelection; }
        }

        /// <summary>
        /// The page is always valid, so Next on this page depends only on AllowTryUpgrade, which
        /// the wizard sets from the permission check when leaving this page.
        /// </summary>
        internal override bool IsValid
        {
            get { return true; }
        }

        #endregion Properties
    }
}
