// Stand-in for the instrument (see Instrument.cs): what it keeps between commands.
using System.Collections.Generic;

namespace InstrumentStandIn
{
    /// <summary>
    /// The instrument's own state: the firmware it runs (reported as file names without extension), its config
    /// and state tables, the files it received by FTP and the updates that take effect at the next reset.
    /// Lock the object while reading it from another thread.
    /// </summary>
    public class InstrumentState
    {
        public string BootVersion = "frb0301";
        public string InstMainVersion = "fre0301";
        public string FpgaVersion = "frf0101";
        public string FpgaFlashVersion = "frf0101";
        /// <summary>The DC FPGA versions answered to rXV.</summary>
        public string DcFpgaVersions = "icm=20120827 qps=01 lens=02 mcm=0003 drc=0004";

        /// <summary>A table as the instrument keeps it: its line count, dCT and version, the mnemonics up to mPL.</summary>
        public string ConfigTable =
            "10 dCT ICPMS-PelsaRa 087 V2.33 281112\r\n" +
            "MKi 16384\r\n" +
            "T0A 1 0 0 0 0 0 0 0\r\n" +
            "R0T 0 0 1\r\n" +
            "efc 1\r\n" +
            "che 0\r\n" +
            "PLo 18730\r\n" +
            "AXi 50331950\r\n" +
            "OXi 0\r\n" +
            "CAo 50348330\r\n" +
            "mPL 0\r\n";

        public string StateTable = "in1=0\r\nin2=1\r\nin3=0\r\n";

        /// <summary>Names of the files received by FTP, in order.</summary>
        public readonly List<string> Uploaded = new List<string>();
        /// <summary>Files named by uPDATE, installed at the next rESET.</summary>
        public readonly List<string> PendingUpdates = new List<string>();
        /// <summary>Files installed by a reset, in order.</summary>
        public readonly List<string> Installed = new List<string>();
        /// <summary>Every command received on the command port, as sent.</summary>
        public readonly List<string> Commands = new List<string>();
        public int Resets;
    }
}
