/*
 * Describes an XML firmware file for download: it stores the given name, shows that name as
 * status-bar text and reports a fixed timeout.
 */
namespace Torsano.Elan.CommandClient
{
    public class XmlFirmwareFile : IFirmwareFileType
    {
        /// <summary>
        /// The smallest of the three file-type timeouts; FPGA uses 60 and main instrument uses 80.
        /// </summary>
        private const int XmlTimeout = 20;
        private readonly string _fileName;

        public XmlFirmwareFile(string fileName)
        {
            _fileName = fileName;
        }

        public int Timeout
        {
            get { return XmlTimeout; }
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
