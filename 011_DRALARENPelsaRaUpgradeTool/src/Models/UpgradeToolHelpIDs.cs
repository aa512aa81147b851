/*
 * Gives each wizard page a help topic number; the wizard adds a fixed offset before opening help.
 */
namespace DRALAREN.PelsaRa.UpgradeTool.Models
{
    #region Using...


    #endregion
    public enum UpgradeToolHelpIDs
    {
        #region Page Help ID´s
        
        FileTypeSelectionPageHelpID = 6901,
        FolderSelectionPageHelpID = 6902,
        FileSelectionPageHelpID = 6903,        
        UpgradeCompletePage = 6904,

        #endregion
    }
}
