// Stand-in for the instrument application's diagnostics service (017's IDiagnosticsService).
// Plain: the vacuum pressure is what the host sets; the members that no hosted part calls are not
// supported.
using System;
using DRALAREN.PelsaRa.ElanServices;

namespace ElanHost
{
    public class DiagnosticsService : IDiagnosticsService
    {
        public double CurrentPressure { get; set; }

        public void MakeItemOnlineOffline(string mnemonic, bool offline)
        {
            throw new NotSupportedException();
        }

        public void SetOverrideValue(string mnemonic, string newValue)
        {
            throw new NotSupportedException();
        }
    }
}
