/*
 * Feeds single arguments to the program's four switch checks and expects each argument to set at
 * most its own switch.
 */
using Xunit;
using Program = DRALAREN.FWDownload.FWDownload;

namespace FWDownload.Tests
{
    public class CommandLineTests
    {
        /// <summary>A switch counts wherever its text stands in an argument, in any case.</summary>
        [Theory]
        [InlineData("/silent", true, false, false, false)]
        [InlineData("/SILENT", true, false, false, false)]
        [InlineData("x/Simulation.xml", false, true, false, false)]
        [InlineData("/cfgtable", false, false, true, false)]
        [InlineData("/storytest", false, false, false, true)]
        [InlineData("silent", false, false, false, false)]
        [InlineData("-simulation", false, false, false, false)]
        public void SwitchesMatchAsTextInAnArgument(string argument, bool silent, bool simulation, bool cfgTable, bool storyTest)
        {
            // "x/Simulation.xml" matches /simulation inside a longer text, while "silent" without
            // the slash and "-simulation" with a dash match nothing, so the slash is part of each
            // switch.
            Assert.Equal(silent, Program.ContainsSilentMode(argument));
            Assert.Equal(simulation, Program.ContainsSimulation(argument));
            Assert.Equal(cfgTable, Program.ContainsCfgTable(argument));
            Assert.Equal(storyTest, Program.ContainsStorytest(argument));
        }
    }
}
