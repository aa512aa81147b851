// Stand-in for the instrument application's enhanced security service (017's
// IEnhancedSecurityService). Plain: security, QC sign-off and challenging are off unless the host
// turns them on; the members that no hosted part calls are not supported.
using System;
using DRALAREN.PelsaRa.ElanServices;

namespace ElanHost
{
    public class EnhancedSecurityService : IEnhancedSecurityService
    {
        public bool IsSecurityEnabled { get; set; }

        public bool IsQCSignoffEnabled { get; set; }

        public bool IsChallengingEnabled { get; set; }

        public string ProjectFolder
        {
            get { throw new NotSupportedException(); }
        }

        public void EnableUI()
        {
            throw new NotSupportedException();
        }

        public void DisableUI()
        {
            throw new NotSupportedException();
        }

        public string GenerateDbPassword()
        {
            throw new NotSupportedException();
        }

        public string GetLoggedInUser()
        {
            throw new NotSupportedException();
        }

        public bool SvcBrowseForFolderEs(ref string selectedFolder, string initialPath)
        {
            throw new NotSupportedException();
        }

        public bool SvcBrowseForFilesEs(ref string selectedFile, string initialPath, string filter)
        {
            throw new NotSupportedException();
        }
    }
}
