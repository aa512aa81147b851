/*
 * Writes installation values into the local-machine registry key that PelsaraRegistry reads, then
 * checks what its getters return, including the model mapping and the settling-time default.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace CommonControls.Tests
{
    /// <summary>
    /// Mono keeps the machine registry in files under MONO_REGISTRY_PATH; the values PelsaraRegistry
    /// reads are written there first.
    /// </summary>
    public class RegistryTests
    {
        private const string Key = @"SOFTWARE\GalleVan Torsano\PelsaRa\CurrentVersion";

        /// <summary>
        /// Runs before any test touches the registry; a MONO_REGISTRY_PATH set from outside is
        /// kept, otherwise the registry files go into a folder beside the test binaries.
        /// </summary>
        static RegistryTests()
        {
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
            }
        }

        private static void Write(string name, object value)
        {
            // Each write opens and disposes the key, so it is released before the getter reads it.
            using (var key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue(name, value);
            }
        }

        [Fact]
        public void ReadsTheInstallationValues()
        {
            Write("Program.Directory", @"C:\Pelsara");
            Write("Log", 1);
            Write("Instrument.Type", "Meteor DRC-e");

            Assert.Equal(@"C:\Pelsara", PelsaraRegistry.GetProgramDirectory());
            Assert.True(PelsaraRegistry.IsLoggingEnabled());
            // The stored text is not echoed back: the getter is expected to turn it into "X".
            Assert.Equal("X", PelsaraRegistry.GetInstrumentType());
        }

        [Theory]
        [InlineData("350d", InstrumentType.PelsaraSD)]
        [InlineData("300x", InstrumentType.PelsaraX)]
        [InlineData("350q", InstrumentType.PelsaraQ)]
        [InlineData("1000x", InstrumentType.GamaX)]
        [InlineData("350X", InstrumentType.Gama)]
        public void ModelNameGivesTheInstrumentModel(string model, InstrumentType expected)
        {
            // Every row overwrites the same value, so each row sees only its own model string.
            Write("Instrument.Model", model);

            Assert.Equal(expected, PelsaraRegistry.GetInstrumentModel());
        }

        [Fact]
        public void SettlingTimeFallsBackToTheDefaultUntilWritten()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(Key))
            {
                // Passing false keeps DeleteValue from throwing when the value is absent, so the
                // test starts the same way whether or not an earlier run left one.
                key.DeleteValue("SettlingTime.Normal", false);
            }

            Assert.Equal("30", PelsaraRegistry.GetNormalSettlingTime("30"));
            PelsaraRegistry.SetNormalSettlingTime("45");
            Assert.Equal("45", PelsaraRegistry.GetNormalSettlingTime("30"));
        }
    }
}
