/*
 * Checks loading, saving and per-setter saving of the process-wide PelsaraXmlWriter instance
 * against a settings file written fresh in a temporary folder for each test. Because that instance
 * is shared, each test first calls Deserialize on its own file so that no earlier test's state is
 * used. Element reads one element's text straight from disk, or null when the element is absent.
 */
using System;
using System.IO;
using System.Xml.Linq;
using DRALAREN.PelsaRa.PelsaRaSettings;
using Xunit;

namespace Actions.Tests
{
    /// <summary>
    /// PelsaraXmlWriter is one instance per process, so every test class that touches it is in
    /// this collection.
    /// </summary>
    [Collection("Instrument")]
    public class PelsaraXmlWriterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pelsara-" + Guid.NewGuid().ToString("N"));
        private readonly string _xmlFile;

        public PelsaraXmlWriterTests()
        {
            Directory.CreateDirectory(_folder);
            _xmlFile = Path.Combine(_folder, PelsaraXmlWriter.PelsaraXmlFileName);
            File.WriteAllText(_xmlFile,
                "<?xml version=\"1.0\"?>\n<PelsaRaSettings>\n" +
                "  <ServicePassword>pw</ServicePassword>\n  <WashTime>45</WashTime>\n" +
                "  <WashSpeed>-24.5</WashSpeed>\n  <EthernetInstrumentIP>127.0.0.1</EthernetInstrumentIP>\n" +
                "  <CustomConfigurationTable>true</CustomConfigurationTable>\n</PelsaRaSettings>\n");
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string Element(string name)
        {
            var element = XDocument.Load(_xmlFile).Root.Element(name);
            return element == null ? null : element.Value;
        }

        [Fact]
        public void SettingsSurviveALoadAndSave()
        {
            // The negative decimal WashSpeed and the boolean flag are parsed from text on load.
            var writer = PelsaraXmlWriter.Instance;
            Assert.True(writer.Deserialize(_xmlFile));
            Assert.Equal(45, writer.WashTime);
            Assert.Equal(-24.5, writer.WashSpeed);
            Assert.True(writer.HasCustomConfigurationTable);

            // Serialize writes back to the file last loaded, which the second Deserialize then
            // reads back.
            writer.Serialize();

            Assert.True(writer.Deserialize(_xmlFile));
            Assert.Equal("pw", writer.ServicePassword);
            Assert.Equal(45, writer.WashTime);
            Assert.Equal("127.0.0.1", writer.EthernetInstrumentIp);
            Assert.True(writer.HasCustomConfigurationTable);
        }

        [Fact]
        public void ASetterSavesOnlyAChangedValue()
        {
            var writer = PelsaraXmlWriter.Instance;
            Assert.True(writer.Deserialize(_xmlFile));

            // Each setter writes the file at once, and the boolean is stored as lowercase "false".
            writer.SetEthernetIp("127.0.0.2");
            writer.HasCustomConfigurationTable = false;
            Assert.Equal("127.0.0.2", Element("EthernetInstrumentIP"));
            Assert.Equal("false", Element("CustomConfigurationTable"));

            // With the file deleted, setting WashTime to its loaded value of 45 does not recreate
            // it, so an unchanged value causes no save.
            File.Delete(_xmlFile);
            writer.WashTime = 45;
            Assert.False(File.Exists(_xmlFile));
        }

        [Fact]
        public void AMissingFileFailsAndKeepsTheLoadedSettings()
        {
            var writer = PelsaraXmlWriter.Instance;
            Assert.True(writer.Deserialize(_xmlFile));

            // A failed load returns false and leaves the settings from the earlier load in place,
            // such as WashTime 45.
            Assert.False(writer.Deserialize(Path.Combine(_folder, "missing.xml")));
            Assert.Equal(45, writer.WashTime);
        }
    }
}
