/*
 * Declares the delegate signatures for connection outcomes, network alive/dead notices and parsed
 * instrument replies as nested types of an otherwise empty class. ICommunicationInterface exposes
 * four of them as events.
 */
namespace Torsano.Elan.CommandClient
{
    /// <summary>
    /// Delegate types only. PelsaraEthernetCommunication raises each one through a Control's Invoke
    /// when the handler target needs it.
    /// </summary>
    public class CommunicationEvents
    {
        public delegate void ConnectionComplete(object sender, BoolEventArgs e);

        /// <summary>
        /// PelsaraEthernetCommunication passes Success or FailReset in the ActionResultEventArgs.
        /// </summary>
        public delegate void ReconnectionComplete(object sender, ActionResultEventArgs e);

        public delegate void FirmwareVersionReceived(object sender, FWVerEventArgs e);

        public delegate void ConfigTableReceived(object sender, StringEventArgs e);

        /// <summary>
        /// Handlers receive the raw reply buffer, while ConfigTableReceived handlers receive only
        /// the version picked out of it.
        /// </summary>
        public delegate void ConfigTableFragmentReceived(object sender, StringEventArgs e);

        public delegate void StateTableReceived(object sender, StringEventArgs e);

        public delegate void FpgaVersionsReceived(object sender, StringEventArgs e);

        public delegate void FirmareFileDownloadComplete(object sender, BoolEventArgs e);

        public delegate void FirmwareFatalErrorReceived(object sender, System.EventArgs e);

        public delegate void NetworkAlivedEventHandler(object sender, System.EventArgs e);
        public delegate void NetworkDeadEventHandler(object sender, System.EventArgs e);
    }
}
