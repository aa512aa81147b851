/*
 * A Prism notification that carries a list of folder names, plus a settable UpgradeFilesModel to
 * be shown or updated on the UI through an interaction request.
 */
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.UpgradeTool.Models;

namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    public class UpgradeFileModelNotification : Notification
    {
        #region Read-Only Fields
        private readonly Collection<string> _folderNames;
        #endregion

        #region Constructors

        public UpgradeFileModelNotification(Collection <string> folderNames)
        {
            // Keeps the collection that was passed in, not a copy.
            _folderNames = folderNames;
        }

        #endregion

        #region Properties

        public Collection<string> FolderNames
        {
            get { return _folderNames; }
        }

        /// <summary>
        /// Holds the data to be updated/displayed on the UI.
        /// </summary>
        public UpgradeFilesModel UpgradeFilesModel { get; set; }

        #endregion

    }
}
