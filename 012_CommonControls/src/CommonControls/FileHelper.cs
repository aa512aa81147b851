/*
 * Connects file and folder dialogs to the notification objects and adds small path checks.
 * BrowseFile and BrowseFolder read options from a notification, show a dialog and write the result
 * back into the same object. The other methods are string or directory checks that return a value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text.RegularExpressions;
using DialogResult = System.Windows.Forms.DialogResult;

namespace CommonControls
{
    public class FileHelper
    {
        /// <summary>
        /// Removes every occurrence of Strings.Modified from the name, and returns the original
        /// string when it contains none.
        /// </summary>
        public static string RemoveModifiedFlag(string fileName)
        {
            if (!fileName.Contains(Strings.Modified))
            {
                return fileName;
            }

            return fileName.Replace(Strings.Modified, "");
        }

        public static void BrowseFile(BrowseFileNotification browseFileNotification)
        {
            browseFileNotification.Successful = true;

            try
            {
                // Any exception from building or showing the dialog is caught below and reported
                // as Successful = false.
                var openFileDialog = new Microsoft.Win32.OpenFileDialog
                {
                    DefaultExt = browseFileNotification.DefaultExt,
                    Filter = browseFileNotification.Filter,
                    InitialDirectory = browseFileNotification.InitialDirectory,
                    CheckFileExists = browseFileNotification.CheckFileExists
                };

                if (!String.IsNullOrEmpty(browseFileNotification.LastFolderUsed))
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(browseFileNotification.LastFolderUsed);
                }

                if (openFileDialog.ShowDialog().Value)
                {
                    var extension = Path.GetExtension(openFileDialog.FileName);
                    // Path.GetExtension includes the dot, so DefaultExt must be written with it,
                    // for example ".mdb". The comparison is ordinal and case-sensitive, so "a.MDB"
                    // fails against ".mdb" and FileName is left unchanged.
                    if (extension == null || !extension.Equals(browseFileNotification.DefaultExt))
                    {
                        browseFileNotification.Successful = false;
                    }
                    else
                    {
                        browseFileNotification.LastFolderUsed = Path.GetDirectoryName(openFileDialog.FileName);
                        browseFileNotification.FileName = openFileDialog.FileName;    
                    }
                }
            }
            catch (Exception)
            {
                browseFileNotification.Successful = false;
            }
        }

        public static void BrowseFolder(BrowseFolderNotification browseFolderNotification)
        {
            var folderBrowse = new FolderBrowserDialog
            {
                Description = browseFolderNotification.Description,
                SelectedPath = browseFolderNotification.FileFolderName
            };

            // FileFolderName and Successful change only when the dialog returns OK; otherwise the
            // notification keeps its earlier values.
            if (FolderBrowserLauncher.ShowFolderBrowser(folderBrowse, null) == DialogResult.OK)
            {
                browseFolderNotification.FileFolderName = folderBrowse.SelectedPath;
                browseFolderNotification.Successful = true;
            }
        }

        public static int GetDatasetFileCountFromFolder(string datasetFolder)
        {
            int count = 0;
            try
            {
                if (!string.IsNullOrEmpty(datasetFolder))
                {
                    DirectoryInfo directory = new DirectoryInfo(datasetFolder);
                    // Counts files in the top folder only whose extension, with the dot removed,
                    // parses as an int. For example, "run.001" counts, while "run.txt" and files
                    // without an extension don't, because an empty string fails to parse.
                    count = directory.GetFiles().Where(file => IsNumber(Path.GetExtension(file.Name).Replace(".", ""))).Count();
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable folder is only traced, and the method returns 0.
                Trace.WriteLine("Error reading folder: " + datasetFolder + " - " + ex.Message);
            }
            return count;
        }

        private static bool IsNumber(string keyChar)
        {
            int number;
            return int.TryParse(keyChar, out number);
        }

        /// <summary>
        /// Accepts only paths that start with a drive letter, a colon and a backslash, and then
        /// rejects any later invalid path character or any of : / ? * ". Example: "C:\data\a.txt"
        /// passes, "C:\a?b" and "data\a" fail, and "C:\" alone passes because nothing follows it.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            if (path == null || path.Length < 3)
            {
                return false;
            }

            var driveCheck = new Regex(@"^[a-zA-Z]:\\$");
            if (!driveCheck.IsMatch(path.Substring(0, 3)))
            {
                // Invalid drive specified.
                return false;
            }

            string strTheseAreInvalidFileNameChars = new string(Path.GetInvalidPathChars());
            strTheseAreInvalidFileNameChars += @":/?*" + "\"";
            var containsABadCharacter = new Regex("[" + Regex.Escape(strTheseAreInvalidFileNameChars) + "]");
            if (containsABadCharacter.IsMatch(path.Substring(3, path.Length - 3)))
            {
                // Path contains a bad character.
                return false;
            }

            // Path is good.
            return true;
        }
    }
}
