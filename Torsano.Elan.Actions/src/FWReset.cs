using System.Threading;
using Torsano.Elan.CommandClient;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// Resets the instrument firmware, restarts the PC's network adapter while the instrument
    /// reboots, then reconnects and takes the reconnection's result.
    /// </summary>
    public class FWReset : TimedAction
    {
        /// <summary>
        /// Seconds for one adapter step; a restart alone waits 20 s (NetworkConnection.Enable).
        /// </summary>
        protected const int AdapterTimeout = 40;
        /// <summary>
        /// Seconds for the reconnection, which the command client reports 2 s after connecting.
        /// </summary>
        private const int ReconnectTimeout = 20;

        protected readonly IFirmwareCommunication FirmwareCommunication;
        protected readonly INetworkAdapter NetworkAdapter;
        private readonly ManualResetEvent _reconnected = new ManualResetEvent(false);
        private ActionResultType _reconnectResult;

        public FWReset(IFirmwareCommunication firmwareCommunication, INetworkAdapter networkAdapter)
        {
            FirmwareCommunication = firmwareCommunication;
            NetworkAdapter = networkAdapter;
        }

        public override int Timeout
        {
            get { return AdapterTimeout + ReconnectTimeout; }
        }

        public override ActionResultType Execute()
        {
            FirmwareCommunication.ResetFirmware();
            if (!Run(NetworkAdapter.Restart, AdapterTimeout))
                return ActionResultType.FailReset;
            return Reconnect(FirmwareCommunication.InstrumentIpAddress);
        }

        /// <summary>
        /// Success or FailReset as the command client reports it, TimeoutReset when it reports
        /// nothing in time.
        /// </summary>
        protected ActionResultType Reconnect(string instrumentIpAddress)
        {
            FirmwareCommunication.ReconnectionCompleted += ReconnectionCompleted;
            try
            {
                _reconnected.Reset();
                FirmwareCommunication.Reconnect(instrumentIpAddress);
                return Wait(_reconnected, ReconnectTimeout) ? _reconnectResult : ActionResultType.TimeoutReset;
            }
            finally
            {
                FirmwareCommunication.ReconnectionCompleted -= ReconnectionCompleted;
            }
        }

        private void ReconnectionCompleted(object sender, ActionResultEventArgs e)
        {
            _reconnectResult = e.ResultType;
            _reconnected.Set();
        }
    }
}
