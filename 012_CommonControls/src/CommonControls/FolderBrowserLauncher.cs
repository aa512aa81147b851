using System.Windows.Forms;

namespace CommonControls
{
    public static class FolderBrowserLauncher
    {
        /// <summary>
        /// Shows the folder dialog modally over the owner, or over the active window when the owner
        /// is null.
        /// </summary>
        public static DialogResult ShowFolderBrowser(FolderBrowserDialog folderBrowserDialog, IWin32Window owner)
        {
            return folderBrowserDialog.ShowDialog(owner);
        }
    }
}
