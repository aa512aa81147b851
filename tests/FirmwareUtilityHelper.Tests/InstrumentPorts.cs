using InstrumentStandIn;
using Xunit;

namespace FirmwareUtilityHelper.Tests
{
    /// <summary>Tests that bind the instrument's ports (1024, 21) run one after another in this collection.</summary>
    [CollectionDefinition(Name)]
    public class InstrumentPorts
    {
        public const string Name = "Instrument ports";

        /// <summary>The instrument stand-in on 127.0.0.1, started, keeping its uploads in folder.</summary>
        internal static Instrument Start(string folder)
        {
            var instrument = new Instrument(folder);
            instrument.Start();
            return instrument;
        }
    }
}
