using System;
using DRALAREN.PelsaRa.PelsaRaSettings;
using Torsano.Elan.CommandClient;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// Follows the download of the xml that carries the instrument's new address: resets the
    /// instrument, gives the PC's adapter its new address, reconnects to the new instrument address
    /// and, once connected, stores that address in Pelsara.xml.
    /// </summary>
    public class IpChange : FWReset
    {
        private readonly string _instrumentIpAddress;
        private readonly IPelsaraXmlWriter _pelsaraXmlWriter;

        public IpChange(IFirmwareCommunication firmwareCommunication, INetworkAdapter networkAdapter,
                        string instrumentIpAddress, IPelsaraXmlWriter pelsaraXmlWriter)
            : base(firmwareCommunication, networkAdapter)
        {
            _instrumentIpAddress = instrumentIpAddress;
            _pelsaraXmlWriter = pelsaraXmlWriter;
        }

        public override int Timeout
        {
            get { return base.Timeout + AdapterTimeout; }
        }

        public override ActionResultType Execute()
        {
            FirmwareCommunication.ResetFirmware();
            if (!Run(NetworkAdapter.SetIpAddress, AdapterTimeout) || !Run(NetworkAdapter.Restart, AdapterTimeout))
                return ActionResultType.FailIpAdapterTimeout;

            var result = Reconnect(_instrumentIpAddress);
            if (result != ActionResultType.Success)
                return result;
            try
            {
                _pelsaraXmlWriter.SetEthernetIp(_instrumentIpAddress);
            }
            catch (Exception)
            {
                return ActionResultType.FailWriteXml;
            }
            return ActionResultType.Success;
        }
    }
}
