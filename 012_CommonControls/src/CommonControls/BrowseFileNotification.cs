/*
 * Carries file-dialog options into FileHelper.BrowseFile, and carries back the outcome, which that
 * method writes into Successful, FileName and LastFolderUsed.
 */
using System;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace CommonControls
{
    public class BrowseFileNotification : Notification
    {
        public string DefaultExt { get; set; } // \\\\FileName.ext
        public string Filter { get; set; }//Access .mdb (*.mdb)|*.mdb|Excel .xls (.xls;.xlsx)|*.xls;*.xlsx
        public String InitialDirectory { get; set; }//"C:\\Documents and Settings\\All Users\\Documents"
        public String FileName { get; set; } //c:\\FileName.ext
        public String LastFolderUsed { get; set; }
        public bool Successful{ get; set; }
        public bool CheckFileExists { get; set; }

        public BrowseFileNotification()
        {
            // Defaults to true, so the dialog refuses names of files that don't exist unless the
            // caller clears this flag.
            CheckFileExists = true;
        }
    }
}
