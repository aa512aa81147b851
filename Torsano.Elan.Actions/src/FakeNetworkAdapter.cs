using System.Threading;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// The adapter of a simulated run (FWDownload /simulation): it leaves the PC's network
    /// settings untouched, as FakePelsaraEthernetCommunication leaves the instrument.
    /// </summary>
    public class FakeNetworkAdapter : INetworkAdapter
    {
        /// <summary>
        /// The time a restart gives the instrument to reboot, shortened from the 20 s of
        /// NetworkConnection.Enable.
        /// </summary>
        private const int RestartWait = 3000;

        /// <summary>
        /// Takes the same arguments as NetworkAdapter; a simulated run has no adapter to find.
        /// </summary>
        public FakeNetworkAdapter(string caption, string ipAddress)
        {
        }

        public void SetIpAddress()
        {
        }

        public void Restart()
        {
            Thread.Sleep(RestartWait);
        }
    }
}
