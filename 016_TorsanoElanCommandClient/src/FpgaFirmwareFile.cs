/*
 * Describes an FPGA firmware file for download: it stores the given name, shows that name as
 * status-bar text and reports a fixed timeout.
 */
namespace Torsano.Elan.CommandClient
{
    public class FpgaFirmwareFile : IFirmwareFileType
    {
        /// <summary>
        /// The same for every instance; the main instrument and XML file types use 80 and 20.
        /// </summary>
        private const int FpgaTimeout = 60;
        private readonly string _fileName;

        public FpgaFirmwareFile(string fileName)
        {
            _fileName = fileName;
        }

        public int Timeout
        {
            get { return FpgaTimeout; }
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
