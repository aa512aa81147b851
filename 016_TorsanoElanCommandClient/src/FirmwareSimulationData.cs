/*
 * Holds one deserialized FWDownloadSimulationType and hands it out through
 * IFirmwareSimulationData, which is how FakePelsaraEthernetCommunication gets its reply values.
 */
namespace Torsano.Elan.CommandClient
{
    public class FirmwareSimulationData : IFirmwareSimulationData
    {
        readonly FWDownloadSimulationType _fwDownloadSimulationType;

        public FirmwareSimulationData(FWDownloadSimulationType fwDownloadSimulationType)
        {
            _fwDownloadSimulationType = fwDownloadSimulationType;
        }

        public FWDownloadSimulationType SimulationData
        {
            get { return _fwDownloadSimulationType; }
        }
    }
}
