/*
 * Round-trips an object through XmlSerialization's file-based Serialize and Deserialize, and
 * checks how Deserialize handles an unknown element and a missing file.
 */
using System;
using System.IO;
using CommonControls.XmlSerialization;
using Xunit;

namespace CommonControls.Tests
{
    public class Settings
    {
        public string Name { get; set; }
        public double[] Values { get; set; }
    }

    public class XmlSerializationTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so every test gets its own file name; Dispose
        /// deletes it, and File.Delete does not throw when a test never created the file.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void SerializedObjectReadsBackFromTheFile()
        {
            XmlSerialization.XmlSerialization.Serialize(_file, new Settings { Name = "Method 1", Values = new[] { 1.5, -2.25 } });

            var settings = (Settings)XmlSerialization.XmlSerialization.Deserialize(_file, typeof(Settings));

            Assert.Equal("Method 1", settings.Name);
            Assert.Equal(new[] { 1.5, -2.25 }, settings.Values);
        }

        [Fact]
        public void UnknownElementAbortsLoadingAndNamesTheElement()
        {
            File.WriteAllText(_file, "<Settings><Name>x</Name><Colour>red</Colour></Settings>");

            // Assert.Throws needs exactly the type Exception, not a subclass.
            var e = Assert.Throws<Exception>(() => XmlSerialization.XmlSerialization.Deserialize(_file, typeof(Settings)));

            Assert.Contains("Colour", e.Message);
        }

        [Fact]
        public void MissingFileGivesNull()
        {
            // The file was never written, so Deserialize must return null rather than throw.
            Assert.Null(XmlSerialization.XmlSerialization.Deserialize(_file, typeof(Settings)));
        }
    }
}
