using System.Collections.Generic;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics
{
    /// <summary>
    /// The value a diagnostics item is held at while it is overridden; the kind says how it is
    /// edited.
    /// </summary>
    public abstract class DiagnosticsOverride
    {
    }

    /// <summary>
    /// An override chosen from a list of values.
    /// </summary>
    public class DiagnosticsSelectOverride : DiagnosticsOverride
    {
        public DiagnosticsSelectOverride()
        {
            Values = new List<string>();
        }

        public string Value { get; set; }

        public IList<string> Values { get; private set; }
    }

    /// <summary>
    /// A numeric override.
    /// </summary>
    public class DiagnosticsNumericOverride : DiagnosticsOverride
    {
        public double Value { get; set; }
    }

    /// <summary>
    /// An override edited through its own details, by the diagnostics controller.
    /// </summary>
    public class DiagnosticsComplexOverride : DiagnosticsOverride
    {
    }
}
