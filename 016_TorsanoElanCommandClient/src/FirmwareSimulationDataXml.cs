/*
 * Loads firmware-download simulation data by deserializing one XML file into
 * FWDownloadSimulationType in the constructor, then exposes that object read-only.
 */
using System.IO;
using System.Xml.Serialization;

namespace Torsano.Elan.CommandClient
{
    public class FirmwareSimulationDataXml : IFirmwareSimulationData
    {
        private readonly FWDownloadSimulationType _fwDownloadSimulationType;

        public FWDownloadSimulationType SimulationData
        {
            get { return _fwDownloadSimulationType; }
        }

        public FirmwareSimulationDataXml(string xmlFileName)
        {
            // A null or empty name falls back to a fixed default path, and an unreadable file
            // makes the constructor throw.
            using (StreamReader reader = new StreamReader(string.IsNullOrEmpty(xmlFileName) ? @"x:\fwdownload\fwdownload\simulation\simulation.xml" : xmlFileName))
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(FWDownloadSimulationType));
                _fwDownloadSimulationType = (FWDownloadSimulationType)deserializer.Deserialize(reader);
            }
        }
    }
}
