/*
 * Wizard step where the user chooses the folders to scan for files. The page is valid once any
 * folder has Convert set. The add-folder command raises an interaction request that asks the view
 * for a browse dialog. The callback adds the chosen folder with an empty file list unless a folder
 * with that name already exists. The command is unavailable while the audit-trail security service
 * reports security as enabled.
 */
using System;
using System.Linq;
using System.Windows.Input;
using CommonControls;
using CommonControls.EnhancedSecurity;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.UpgradeTool.Models;
using DRALAREN.PelsaRa.UpgradeTool.Resources;

namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    public class FolderSelectionPageViewModel : WizardPageViewModel
    {
        #region Fields

        /// <summary>
        /// Created on the first read of AddFolderCommand and reused after that.
        /// </summary>
        private RelayCommand _addFolderCommand;

        #endregion

        #region Constructors

        public FolderSelectionPageViewModel(UpgradeFilesModel upgradeFilesModel, int helpID)
            : base(upgradeFilesModel, helpID)
        {
            // Created in the constructor so the view can bind to it before AddFolder first raises
            // it.
            BrowseForFolderRequest = new InteractionRequest<BrowseFolderNotification>();
        }
        #endregion

        #region WizardPageViewModel Overrides

        /// <summary>
        /// Gets the DisplayName to be used on the page.
        /// </summary>
        public override string DisplayName
        {
            get { return Strings.PageDisplayName_FolderSelection; }
        }

        public override string StepDisplayName
        {
            get
            {
                return Strings.StepDisplayName_FolderSelection;
            }
        }

        /// <summary>
        /// Checks at least one folder is checked.
        /// </summary>
        internal override bool IsValid
        {
            get
            {            
                // An empty folder list gives false, so the user cannot move on without checking a
                // folder.
                return UpgradeFilesModel.FoldersModel.Any(folder => folder.Convert);
            }
        }
        
        internal override bool IsFolderSelectionPage
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Gets the AddFolderCommand.
        /// </summary>
        public ICommand AddFolderCommand
        {
            get
            {
                // The command parameter is ignored. CanExecute is false whenever audit-trail
                // security is enabled, which blocks adding folders by browsing.
                return _addFolderCommand ?? (_addFolderCommand = new RelayCommand(o => 
                {
                    AddFolder();
                }, 
                p => !AuditTrailServiceLocator.AuditTrailService.IsSecurityEnabled));
            }
        }

        private void AddFolder()
        {
            // The callback runs after the view handles the request, and it acts only when the
            // browse reports success.
            BrowseForFolderRequest.Raise(new BrowseFolderNotification(), browse =>
                {
                    if (browse.Successful)
                    {
                        // Skips a folder name that is already listed, so the same folder is never
                        // added twice.
                        if (!UpgradeFilesModel.FoldersModel.Exists(browse.FileFolderName))
                        {
                            UpgradeFilesModel.FoldersModel.Add(new FolderModel(browse.FileFolderName, new FilesModel(), true));
                        }
                    }
                });
        }
        #endregion

        #region Properties for Interaction Requests

        /// <summary>
        /// Returns InteractionRequest applicable to the BrowseForFolder action.
        /// </summary>
        public InteractionRequest<BrowseFolderNotification> BrowseForFolderRequest { get; private set; }

        #endregion
    }
}
