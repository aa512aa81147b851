/*
 * Passes a Description and a start folder to FileHelper.BrowseFolder, which writes back the chosen
 * folder and Successful.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace CommonControls
{
    public class BrowseFolderNotification : Notification
    {
        public string Description { get; set; }
        public string FileFolderName { get; set; }
        public bool Successful { get; set; }
    }
}
