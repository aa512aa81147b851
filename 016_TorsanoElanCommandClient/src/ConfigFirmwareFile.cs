/*
 * Describes a configuration firmware file, with a fixed timeout of 20, the given name, and that
 * name again as status bar text; FirmwareFileQueue sums these timeouts.
 */
namespace Torsano.Elan.CommandClient
{
    public class ConfigFirmwareFile : IFirmwareFileType
    {
        private const int ConfigTimeout = 20;
        private readonly string _fileName;
        public ConfigFirmwareFile(string fileName)
        {
            _fileName = fileName;
        }

        public int Timeout { get { return ConfigTimeout; } }
        public string FileName { get { return _fileName; } }
        public string StatusBarText
        {
            get { return FileName; }
        }
    }
}
