using ChangeIP;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// A Windows network adapter, reached through ChangeIP's WMI NetworkConnection.
    /// </summary>
    public class NetworkAdapter : INetworkAdapter
    {
        private const string SubnetMask = "255.255.255.0";
        private readonly string _caption;
        private readonly string _ipAddress;

        /// <summary>
        /// The adapter whose address shares its first three octets with the instrument's.
        /// </summary>
        public NetworkAdapter(string instrumentIpAddress)
        {
            _ipAddress = instrumentIpAddress;
        }

        /// <summary>
        /// The adapter of that caption; SetIpAddress gives it ipAddress.
        /// </summary>
        public NetworkAdapter(string caption, string ipAddress)
        {
            _caption = caption;
            _ipAddress = ipAddress;
        }

        public void SetIpAddress()
        {
            Connection().SetIpAddress(new IPProperties { ipAddress = _ipAddress, subnetMask = SubnetMask });
        }

        public void Restart()
        {
            var connection = Connection();
            connection.Enable(false);
            connection.Enable(true);
        }

        private NetworkConnection Connection()
        {
            return _caption != null
                ? NetworkConnection.Create(_caption)
                : NetworkConnection.Create(new IPProperties { ipAddress = _ipAddress });
        }
    }
}
