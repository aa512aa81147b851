// Stand-in for the native instrument application's system information that the log book (002) reads
// through SystemInfo: the system type and the folders it offers files in. Plain: what it is given.
using DRALAREN.PelsaRa.Diagnostics;

namespace ElanHost
{
    public class SystemInfoProvider : ISystemInfoProvider
    {
        public bool IsUctType { get; set; }

        public bool IsGamaX { get; set; }

        public bool IsInstrumentControlSession { get; set; }

        public string ReportOutputFolder { get; set; }

        public string OptimizeFolder { get; set; }

        public string TuningFolder { get; set; }
    }
}
