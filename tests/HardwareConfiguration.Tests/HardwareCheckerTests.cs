/*
 * Checks HardwareChecker against instrument tables. One theory compares an OptionMap's model and
 * plasma aux choice with the header the instrument reports. The other compares the makeup gas
 * option written by ConfigDatHelper with the MKi line of a table built by
 * ConfigTableReaderTests.InstrumentTable.
 */
using System;
using System.IO;
using DRALAREN.PelsaRa.HardwareConfiguration;
using Xunit;

namespace HardwareConfiguration.Tests
{
    public class HardwareCheckerTests
    {
        /// <summary>
        /// The map always holds Mfc plasma gas and a Pneumatic manifold. An S header ending in
        /// Varmeca still matches, an Mfc header fails against Pfc plasma aux, and a Pfc header
        /// matches GamaS with Pfc plasma aux.
        /// </summary>
        [Theory]
        [InlineData(ModelValue.S, PlasmaAuxValue.Mfc, "SMfcPneumatic", true)]
        [InlineData(ModelValue.S, PlasmaAuxValue.Mfc, "ICPMS-MISR-DualCell-MFC", true)]
        [InlineData(ModelValue.S, PlasmaAuxValue.Mfc, "SMfcVarmeca", true)]
        [InlineData(ModelValue.S, PlasmaAuxValue.Pfc, "SMfcPneumatic", false)]
        [InlineData(ModelValue.GamaS, PlasmaAuxValue.Pfc, "GamaSPfcPneumatic", true)]
        public void InstrumentTableHeaderMatchesOptions(ModelValue model, PlasmaAuxValue plasmaAux, string instrumentHeader, bool expected)
        {
            var map = new OptionMap();
            map.SetOption(OptionFactory.Make(OptionType.Model, (int)model));
            map.SetOption(OptionFactory.Make(OptionType.PlasmaAux, (int)plasmaAux));
            map.SetOption(OptionFactory.Make(OptionType.PlasmaGasFlowControl, (int)PlasmaGasFlowControlValue.Mfc));
            map.SetOption(OptionFactory.Make(OptionType.VacuumManifold, (int)VacuumManifoldValue.Pneumatic));
            // A minimal instrument table with a count of 2, covering only the header and mPL.
            string instrumentTable = "2 dCT\r\r\n" + instrumentHeader + " ICPMS V1.00 000000\r\r\nmPL\r\r\n";

            Assert.Equal(expected, new HardwareChecker().ConfigurationTableHeadersMatch(map, instrumentTable));
        }

        /// <summary>
        /// Makeup gas set in the file matches MKi 0 but not MKi 16384, while makeup gas unset
        /// matches MKi 16384.
        /// </summary>
        [Theory]
        [InlineData(true, "MKi 0", true)]
        [InlineData(true, "MKi 16384", false)]
        [InlineData(false, "MKi 16384", true)]
        public void MakeupGasOfConfigDatMatchesInstrumentTable(bool makeupGasInConfigDat, string tableLine, bool expected)
        {
            string installDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(installDir);
            try
            {
                Assert.True(ConfigDatHelper.WriteOptions(installDir, false, makeupGasInConfigDat, false, false, 0));

                Assert.Equal(expected, new HardwareChecker().MakeupGasConfigurationMatches(installDir, ConfigTableReaderTests.InstrumentTable(tableLine)));
            }
            finally
            {
                Directory.Delete(installDir, true);
            }
        }
    }
}
