/*
 * Describes a main instrument firmware file for download: it stores the given name, shows that
 * name as status-bar text and reports a fixed timeout.
 */
namespace Torsano.Elan.CommandClient
{
    public class InstMainFirmwareFile : IFirmwareFileType
    {
        /// <summary>
        /// The largest of the three file-type timeouts; FPGA uses 60 and XML uses 20.
        /// </summary>
        private const int InstMainTimeout = 80;
        private readonly string _fileName;

        public InstMainFirmwareFile(string fileName)
        {
            _fileName = fileName;
        }

        public int Timeout
        {
            get { return InstMainTimeout; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public string StatusBarText
        {
            get { return FileName; }
        }
    }
}
