/*
 * Builds the firmware configuration table and Diagnostics.xml from an OptionMap into a scratch
 * ProgramFolder, then reads the table back with ConfigTableReader. It also checks that every value
 * of every option enum has a matching option class and that the snippet files for that class are
 * shipped. With false as the first argument, the builder writes a table holding only the header
 * options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DRALAREN.PelsaRa.HardwareConfiguration;
using Xunit;

namespace HardwareConfiguration.Tests
{
    public class ConfigurationBuilderTests
    {
        [Fact]
        public void BuildsTableAndDiagnosticsFromOptionMap()
        {
            // ProgramFolder copies the shipped snippet data and creates the output folder;
            // disposing it deletes everything.
            using (var folder = new ProgramFolder())
            {
                var map = new OptionMap();
                map.SetOption(OptionFactory.Make(OptionType.Model, (int)ModelValue.GamaX));
                map.RemovePelsaRaPlasmaAuxHardwareOption(map);
                map.SetOption(OptionFactory.Make(OptionType.PlasmaGasFlowControl, (int)PlasmaGasFlowControlValue.Mfc));
                map.SetOption(OptionFactory.Make(OptionType.AuxGasFlowControl, (int)AuxGasFlowControlValue.Mfc));
                map.SetOption(OptionFactory.Make(OptionType.VacuumManifold, (int)VacuumManifoldValue.Motorized));
                map.SetOption(OptionFactory.Make(OptionType.RoughingPump, (int)RoughingPumpValue.BushRu50));
                map.SetOption(OptionFactory.Make(OptionType.HighThroughputSampleIntroSystem, (int)HighThroughputSampleIntroSystemValue.Installed));
                map.SetOption(OptionFactory.Make(OptionType.CellGasMFC, (int)CellGasMFCValue.Disabled));

                // Expected to write FW-ICPMS-AutoGen.fw under FW Utility Files\Configuration and
                // Diagnostics.xml at the folder root.
                ConfigurationBuilder.BuildConfiguration(true, map, folder.Path);

                string table = folder.Read("FW Utility Files", "Configuration", "FW-ICPMS-AutoGen.fw");
                string[] lines = table.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                // The built table puts the count and header on one line with CRLF endings, so the
                // count equals every line after the first; the expected header names the model,
                // Mfc and the manifold.
                Assert.Equal((lines.Length - 1) + " dCT GamaXMfcMotorized ICPMS V1.00 000000", lines[0]);
                Assert.Equal("mPL", lines.Last());

                var reader = new ConfigTableReader();
                // The reader takes this CRLF table as well as the instrument's CR CR LF form.
                reader.ReadConfiguration(table, (int)InstrumentTypeValue.Gama);
                var read = reader.HardwareOptionsData;
                // Every line the builder emits for this map must be a mnemonic the reader accepts
                // for a Gama instrument.
                Assert.False(reader.HasInvalidMnemonics);
                Assert.True(read.PlasmaAuxMfcOptionInstalled);
                Assert.Equal(RoughingPumpValue.BushRu50, read.RoughingPump);
                Assert.Equal(HighThroughputSampleIntroSystemValue.Installed, read.HighThroughputSampleIntroSystemType);
                Assert.Equal(CellGasMFCValue.Disabled, read.CellGasMFC);
                // ChillerContact was never set in the map, yet the table is expected to read back
                // as NormallyOpen.
                Assert.Equal(ChillerContactValue.NormallyOpen, read.ChillerContact);

                var diagnostics = XDocument.Parse(folder.Read("Diagnostics.xml"));
                // Diagnostics.xml must list one Option element per map entry, in map order, with
                // the option type as Name and its text as Value.
                Assert.Equal(map.Values.Select(option => ((IOption)option).Type + "=" + option),
                             diagnostics.Root.Elements("Option").Select(e => (string)e.Attribute("Name") + "=" + (string)e.Attribute("Value")));
            }
        }

        [Fact]
        public void TableForOlderFirmwareCarriesOnlyHeaderOptions()
        {
            using (var folder = new ProgramFolder())
            {
                var map = new OptionMap();
                map.SetOption(OptionFactory.Make(OptionType.Model, (int)ModelValue.Q));
                map.SetOption(OptionFactory.Make(OptionType.PlasmaAux, (int)PlasmaAuxValue.Mfc));
                OptionMap.RemoveAllFreedomFirmwareSupportedOptions(map);

                ConfigurationBuilder.BuildConfiguration(false, map, folder.Path);

                // The count 3 covers PLo, AXi and mPL; with no manifold option set, the header
                // ends in Unknown.
                Assert.Equal("3 dCT QMfcUnknown ICPMS V1.00 000000\r\nPLo 18730\r\nAXi 50331950\r\nmPL\r\n",
                             folder.Read("FW Utility Files", "Configuration", "FW-ICPMS-AutoGen.fw"));
            }
        }

        /// <summary>
        /// Yields every pairing of an OptionType with each value of its value enum, one theory case
        /// for each.
        /// </summary>
        public static IEnumerable<object[]> EveryOptionValue()
        {
            foreach (OptionType type in Enum.GetValues(typeof(OptionType)))
            {
                foreach (object value in Enum.GetValues(ValueEnum(type)))
                {
                    yield return new object[] { type, Convert.ToInt32(value) };
                }
            }
        }

        private static Type ValueEnum(OptionType type)
        {
            // The value enum is looked up by the name <OptionType>Value in the IOption namespace;
            // passing true makes an OptionType without such an enum throw while the cases are
            // being listed.
            return typeof(IOption).Assembly.GetType(typeof(IOption).Namespace + "." + type + "Value", true);
        }

        [Theory]
        [MemberData(nameof(EveryOptionValue))]
        public void EveryOptionValueMakesItsClassWhoseSnippetsAreShipped(OptionType type, int value)
        {
            var option = (Item)OptionFactory.Make(type, value);

            Assert.Equal(type, option.Type);
            Assert.Equal(value, option.Value);
            // The option class is named by joining the type and the value name, such as Model with
            // GamaX giving ModelGamaX.
            Assert.Equal(type + Enum.GetName(ValueEnum(type), value), option.GetType().Name);
            // Make is expected to return null for 99 on every type.
            Assert.Null(OptionFactory.Make(type, 99));

            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hardware Configuration");
            Assert.True(File.Exists(Path.Combine(data, "Diagnostics", option.GetType().Name + ".snp")));
            // A table snippet may exist for the class itself or only for its group.
            Assert.True(File.Exists(Path.Combine(data, "Freedom Configuration Table", option.GetType().Name + ".snp"))
                        || File.Exists(Path.Combine(data, "Freedom Configuration Table", option.Group + ".snp")));
        }
    }
}
