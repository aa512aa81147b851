namespace Torsano.Elan.CommandClient
{
    /// <summary>
    /// Command strings sent to the instrument. Each ends with a space, like the update and reset
    /// prefixes in PelsaraCommunicationConstants.
    /// </summary>
    public class PelsaRaFirmwareCommands
    {
        public static string ReadFirmwareVersion {
            get { return "rFWV "; }
        }

        public static string UploadConfigTable {
            get { return "uCT "; }
        }

        /// <summary>
        /// The string to send to the instrument to request the state table contents.
        /// </summary>
        /// use dummy state to get the state table information
        public static string GetStateTable {
            get { return "both rS "; }
        }


        /// <summary>
        /// Firmware Version Inquiry - send back the versions of the DC FPGAs
        /// </summary>
        public static string GetFpgaVersions {
            get { return "rXV "; }
        }
    }
}
