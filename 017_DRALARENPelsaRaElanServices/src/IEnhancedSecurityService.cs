/*
 * Reports which security features are enabled, enables or disables the UI, and gives the logged-in
 * user and project folder; the browse methods return success and pass the chosen path back through
 * their ref argument.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IEnhancedSecurityService
    {
        bool IsSecurityEnabled { get; }

        bool IsQCSignoffEnabled { get; }

        bool IsChallengingEnabled { get; }

        void EnableUI();

        void DisableUI();

        string GenerateDbPassword();

        string ProjectFolder { get; }

        string GetLoggedInUser();

        bool SvcBrowseForFolderEs(ref string selectedFolder, string initialPath);

        bool SvcBrowseForFilesEs(ref string selectedFile, string initialPath, string filter);
    }
}
