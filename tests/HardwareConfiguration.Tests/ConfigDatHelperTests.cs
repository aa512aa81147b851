/*
 * Round-trips options through ConfigDatHelper in a fresh install directory for each test. xUnit
 * builds a new instance for every test, so the constructor creates the directory and Dispose
 * deletes it along with anything written there.
 */
using System;
using System.IO;
using DRALAREN.PelsaRa.HardwareConfiguration;
using Xunit;

namespace HardwareConfiguration.Tests
{
    public class ConfigDatHelperTests : IDisposable
    {
        /// <summary>
        /// The path ends with a directory separator, the form that every helper call here is given.
        /// </summary>
        private readonly string _installDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public ConfigDatHelperTests()
        {
            Directory.CreateDirectory(_installDir);
        }

        public void Dispose()
        {
            Directory.Delete(_installDir, true);
        }

        [Fact]
        public void WritesAndReadsOptionsOfConfigDat()
        {
            Assert.True(ConfigDatHelper.WriteOptions(_installDir, true, true, false, true, 1500));

            // ReadOptions fills only these three values through ref, and the test checks them
            // against what WriteOptions stored.
            bool makeupGas = false, cellGasB = false;
            int elevation = 0;
            Assert.True(ConfigDatHelper.ReadOptions(_installDir, ref makeupGas, ref cellGasB, ref elevation));
            Assert.True(makeupGas);
            Assert.True(cellGasB);
            Assert.Equal(1500, elevation);
            // WriteOptions leaves the delays out, so the file reads as one from before Syn2.
            Assert.True(ConfigDatHelper.IsConfigDatPreSyn2(_installDir));
        }

        [Fact]
        public void MissingConfigDatReadsAsFailureAndNotPreSyn2()
        {
            bool makeupGas = false, cellGasB = false;
            int elevation = 0;

            // When no file has been written, reading fails and the directory does not count as
            // pre-Syn2.
            Assert.False(ConfigDatHelper.ReadOptions(_installDir, ref makeupGas, ref cellGasB, ref elevation));
            Assert.False(ConfigDatHelper.IsConfigDatPreSyn2(_installDir));
        }
    }
}
