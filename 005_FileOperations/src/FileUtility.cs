/*
 * Static helpers that find files on disk and read path strings. RetrieveLatestFile and FindFiles
 * both list one directory level through GrabFilesFromDirectory, which returns an empty array for a
 * missing directory instead of throwing. GetFileName and FileExistence each work on a single path
 * string.
 */
using System;
using System.IO;

namespace FileOperations
{
    public class FileUtility
    {
        static public string RetrieveLatestFile(string sFileDirectory, string sFilter)
        {
            var files = GrabFilesFromDirectory(sFileDirectory, sFilter);

            // An empty or missing directory, or no match for the filter, gives an empty string
            // rather than null.
            if (files.Length == 0)
            {
                return "";
            }

            FileInfo fileFound = files[0];

            foreach (FileInfo entry in files)
            {
                // The strict comparison keeps the earlier-listed file when two files share the
                // latest write time.
                if (entry.LastWriteTime > fileFound.LastWriteTime)
                {
                    fileFound = entry;
                }
            }
            return fileFound.FullName;
        }

        static private FileInfo[] GrabFilesFromDirectory(string sFileDirectory, string sFilter)
        {
            var directory = new DirectoryInfo(sFileDirectory);

            if (!directory.Exists)
            {
                return new FileInfo[0];
            }

            return directory.GetFiles(sFilter, SearchOption.TopDirectoryOnly);
        }

        static public string GetFileName(string sFullPathName)
        {
            // With no backslash or slash, LastIndexOfAny gives -1, so the whole string is returned.
            // For example, "C:\fw\orb0101" and "/fw/orb0101" give "orb0101".
            return sFullPathName.Substring(sFullPathName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }

        static public bool FileExistence(string sFullPathName)
        {
            // An empty path counts as existing and returns true; only a non-empty path that names
            // no file returns false.
            if (sFullPathName.Length > 0 && !File.Exists(sFullPathName))
            {
                return false;
            }
            return true;
        }

        public static FileInfo[] FindFiles(string sFileDirectory, string fileToFind)
        {
            return GrabFilesFromDirectory(sFileDirectory, fileToFind);
        }
    }
}
