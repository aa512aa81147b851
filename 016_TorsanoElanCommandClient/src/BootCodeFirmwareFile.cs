/*
 * Describes a boot code firmware file for the download queue, with a fixed timeout of 30, the
 * given file name, and that same name as its status bar text.
 */
namespace Torsano.Elan.CommandClient
{
    public class BootCodeFirmwareFile : IFirmwareFileType
    {
        private const int BootCodeTimeout = 30;
        private readonly string _fileName;
        public BootCodeFirmwareFile(string fileName)
        {
            _fileName = fileName;
        }

        public int Timeout { get { return BootCodeTimeout; } }
        public string FileName { get { return _fileName;} }
        public string StatusBarText
        {
            get { return FileName; }
        }
    }
}
