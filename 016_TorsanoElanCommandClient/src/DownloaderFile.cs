/*
 * Describes a downloader firmware file with a timeout of 80 and a status bar text built from a
 * resource prefix and the file name's last two characters.
 */
using System;
namespace Torsano.Elan.CommandClient
{
    public class DownloaderFile : IFirmwareFileType
    {
        private const int DownloaderFileTimeout = 80;
        private readonly string _filename;
        private const int NumVersionDigits = 2;

        public DownloaderFile(string filename)
        {
            _filename = filename;
        }

        public int Timeout { get { return DownloaderFileTimeout; } }

        public string FileName  { get { return _filename ;} }

        public string StatusBarText
        {
            get { return Strings.FreedomStatusBarPrefixDuringUpdate + GetVersion(_filename); }
        }

        /// <summary>
        /// Removes all but the last NumVersionDigits characters, so abc07 gives 07. A name shorter
        /// than two characters gives a negative count, and Remove throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string GetVersion(string filename)
        {
            return filename.Trim().Remove(0, filename.Length - NumVersionDigits);
        }
    }
}
