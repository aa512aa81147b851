/*
 * Feeds configuration tables in the instrument's own form to ConfigTableReader and checks the
 * options it decodes. It also checks the mnemonics it rejects and how the instrument type changes
 * the result for the same lines. InstrumentTable is shared with the hardware checker tests, and
 * Read is the shortcut that returns only the decoded options.
 */
using DRALAREN.PelsaRa.HardwareConfiguration;
using Xunit;

namespace HardwareConfiguration.Tests
{
    public class ConfigTableReaderTests
    {
        /// <summary>A table as the instrument sends it: CR CR LF line ends, count and header first, mPL last.</summary>
        internal static string InstrumentTable(params string[] lines)
        {
            // The count is lines.Length + 2 because it covers the header line and the closing mPL
            // as well as the option lines; three option lines give a table that starts "5 dCT".
            return (lines.Length + 2) + " dCT\r\r\nSPfcPneumatic ICPMS V1.00 000000\r\r\n" + string.Join("\r\r\n", lines) + "\r\r\nmPL\r\r\n";
        }

        private static HardwareOptionsData Read(int instrumentType, params string[] lines)
        {
            var reader = new ConfigTableReader();
            reader.ReadConfiguration(InstrumentTable(lines), instrumentType);
            return reader.HardwareOptionsData;
        }

        [Fact]
        public void ReadsTableIntoOptionsAndListsUnreadableMnemonics()
        {
            var reader = new ConfigTableReader();
            // Thirteen lines of mixed kinds, two of which are malformed, so decoding must carry on
            // past bad entries.
            reader.ReadConfiguration(InstrumentTable("T0A 0 0 0", "R0T 0 0 6", "r0n 0", "efc 2", "che 32768", "psp 0 0 0 0 0 in1",
                                                     "PLo 18730", "AXi 50331950", "MKi 1", "OXi 0", "VV1 1", "CAo abc", "cce 1"),
                                     (int)InstrumentTypeValue.PelsaRa);
            var options = reader.HardwareOptionsData;

            Assert.Equal(TurboPumpValue.L350, options.TurboPump);
            Assert.Equal(RoughingPumpValue.BushRu50, options.RoughingPump);
            Assert.Equal(RoughingPumpSpeedContactValue.Enabled, options.GenericSpeedContact);
            Assert.Equal(ExhaustFanContactValue.RoughPump, options.ExhaustFanContact);
            Assert.Equal(ChillerContactValue.NormallyClosed, options.ChillerContact);
            Assert.Equal(PlasmaStopValue.ContactClosure, options.PlasmaStopSwitch);
            Assert.True(options.PlasmaAuxMfcOptionInstalled);
            Assert.True(options.MakeupGasOptionInstalled);
            Assert.Equal(AltGasValue.Mfc, options.AltGasType);
            Assert.Equal(HighThroughputSampleIntroSystemValue.Installed, options.HighThroughputSampleIntroSystemType);
            Assert.Equal(CellGasMFCValue.Enabled, options.CellGasMFC);
            Assert.Equal(VentStrapValue.PelsaraEnabled, options.VentStrapType);
            Assert.True(reader.HasInvalidMnemonics);
            // T0A with only three fields and CAo with a non-numeric value are the rejected
            // entries, each listed in table order and followed by a space.
            Assert.Equal("T0A CAo ", reader.InvalidMnemonics);
        }

        [Theory]
        [InlineData(InstrumentTypeValue.PelsaRa, PlasmaGasFlowControlValue.PfcCopper, AltGasValue.Mfc, VentStrapValue.PelsaraEnabled)]
        [InlineData(InstrumentTypeValue.Gama, PlasmaGasFlowControlValue.PfcPineCone, AltGasValue.Pfc, VentStrapValue.Disabled)]
        public void InstrumentTypeDecidesPlasmaGasAltGasAndVentStrap(InstrumentTypeValue instrument, PlasmaGasFlowControlValue plasmaGas,
                                                                     AltGasValue altGas, VentStrapValue ventStrap)
        {
            // Both cases give the same three lines, so any difference in these three options comes
            // from the instrument type alone.
            var options = Read((int)instrument, "PLo 0", "OXi 0", "cce 1");

            Assert.Equal(plasmaGas, options.PlasmaGasFlowControlType);
            Assert.Equal(altGas, options.AltGasType);
            Assert.Equal(ventStrap, options.VentStrapType);
        }

        /// <summary>
        /// The upper-case IN1 row gives IcmJumper where in1 gave ContactClosure above, so case
        /// matters. T0A is read here with eight fields, where the three-field form above was
        /// rejected.
        /// </summary>
        [Theory]
        [InlineData("efc 3", "ExhaustFanContact", "Plasma")]
        [InlineData("che 32767", "ChillerContact", "NormallyOpen")]
        [InlineData("MKi 16385", "MakeupGasType", "Default")]
        [InlineData("OXi 16384", "AltGasType", "Default")]
        [InlineData("R0T 0 0 1", "RoughingPump", "L40")]
        [InlineData("T0A 0 0 0 0 0 0 0 -1", "TurboPump", "E")]
        [InlineData("psp 0 0 0 0 0 IN1", "PlasmaStopSwitch", "IcmJumper")]
        [InlineData("CAo 50348331", "CellGasMFC", "Disabled")]
        public void MnemonicValueSelectsOption(string line, string property, string expected)
        {
            var options = Read((int)InstrumentTypeValue.PelsaRa, line);

            // The option is found by property name and compared as enum text; a misspelt name
            // makes GetProperty return null and the test throw.
            Assert.Equal(expected, typeof(HardwareOptionsData).GetProperty(property).GetValue(options).ToString());
        }
    }
}
