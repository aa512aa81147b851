using System;
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics
{
    /// <summary>
    /// The diagnostics filter of each schematic section: the SubSystem of the items that belong
    /// to it.
    /// </summary>
    public static class DiagnosticsFilters
    {
        public static readonly IDictionary<DiagnosticsComponentType, string> TypeToFilter =
            Enum.GetValues(typeof(DiagnosticsComponentType)).Cast<DiagnosticsComponentType>()
                .ToDictionary(type => type, type => type.ToString());
    }
}
