/*
 * Watches, by polling, whether the local adapter that shares the server's address prefix is up,
 * and reports changes as events. The constructor prepares a cancellable BackgroundWorker, and
 * StartConnectionMonitor sets ServerIp and starts it. CheckConnection then checks every 250 ms
 * through IsNetworkConnected and GetConnectedNetworkAdapter and compares the answer with the
 * stored state, so events fire only on a change. ServerIp may be reassigned while the loop runs,
 * and the next pass uses the new value.
 */
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
namespace Torsano.Elan.CommandClient
{
    public class ConnectionMonitor
    {
        public string ServerIp { get; set; }
        /// <summary>
        /// Starts as Connected, so the first pass raises Disconnected if the adapter is down and
        /// raises nothing if it is up.
        /// </summary>
        private ConnectionState _state;
        private readonly BackgroundWorker _checkConnectionWorker;

        public delegate void DisconnectedEventHandler(object sender, EventArgs e);
        public delegate void ConnectedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Call this only once per instance: a second call while the worker is busy makes
        /// RunWorkerAsync throw InvalidOperationException.
        /// </summary>
        public void StartConnectionMonitor(string instrumentIpAddr)
        {
            ServerIp = instrumentIpAddr;            
            _checkConnectionWorker.RunWorkerAsync();
        }

        public ConnectionMonitor() 
        {
            _state = ConnectionState.Connected;
            _checkConnectionWorker = new BackgroundWorker {WorkerSupportsCancellation = true};
            _checkConnectionWorker.DoWork += CheckConnection;
        }

        /// <summary>
        /// Nothing in this class calls CancelAsync, so once started the loop keeps running. Events
        /// are raised on this worker thread, and the raisers marshal to a Control when needed.
        /// </summary>
        private void CheckConnection (object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker == null) return;
            while (!worker.CancellationPending)
            {
                if (IsNetworkConnected())
                {
                    if (_state != ConnectionState.Connected)
                    {
                        _state = ConnectionState.Connected;
                        OnConnected();
                    }
                }
                else
                {
                    if (_state != ConnectionState.Disconnected)
                    {
                        _state = ConnectionState.Disconnected;
                        OnDisconnected();
                    }
                }
                // This sets the polling interval, so a change is reported roughly 250 ms plus one
                // adapter scan after it happens.
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Compares strings, not parsed addresses: the adapter's text must start with the server's
        /// first three dot-separated parts joined by dots. A server string with fewer than three
        /// dots makes the indexing throw IndexOutOfRangeException.
        /// </summary>
        private static bool NetworkAdapterIsConnectedToServer(string networkAdapterIpAddress, string serverIpAddress)
        {
            //is network adapter ip address on the same subnet as the connection to the server?
            //the server will have the first three octets in common with the network adapter
            var serverIp = serverIpAddress.Split(".".ToCharArray());
            return networkAdapterIpAddress.StartsWith(serverIp[0] + "." + serverIp[1] + "." + serverIp[2]);
        }

        /// <summary>
        /// Scans every interface and each unicast address on it. Returns the first interface, in
        /// enumeration order, that has a matching address, or null when none match.
        /// </summary>
        public static NetworkInterface GetConnectedNetworkAdapter(string serverIpAddress)
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var networkInterface in interfaces)
            {
                var ipProperties = networkInterface.GetIPProperties();
                foreach (var addressInformation in ipProperties.UnicastAddresses)
                {
                    if (NetworkAdapterIsConnectedToServer(addressInformation.Address.ToString(), serverIpAddress))
                        return networkInterface;
                }
            }
            return null;
        }

        /// <summary>
        /// False when no matching adapter exists; true only when that adapter reports Up. The
        /// loopback adapter counts as up, as Windows reports it (Mono reports it Unknown).
        /// </summary>
        protected bool IsNetworkConnected()
        {
            // All adapters are rescanned on every poll, so an adapter added or removed between
            // passes is picked up.
            var networkAdapter = GetConnectedNetworkAdapter(ServerIp);            
            if (networkAdapter != null)
                return networkAdapter.OperationalStatus == OperationalStatus.Up
                    || networkAdapter.NetworkInterfaceType == NetworkInterfaceType.Loopback;
            return false;
        }

        /// <summary>
        /// Event fires when connection is lost
        /// </summary>
        public event DisconnectedEventHandler Disconnected;

        /// <summary>
        /// Raises disconnected event
        /// </summary>
        protected virtual void OnDisconnected()
        {
            // Same marshaling as in the command client: Control.Invoke when the handler target is
            // a control on another thread, otherwise a direct call on the polling thread.
            if (Disconnected == null) return;
            var synchronizeInvoke = Disconnected.Target as Control;
            if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
            {
                synchronizeInvoke.Invoke(Disconnected, new object[] { this, EventArgs.Empty});
            }
            else
            {
                Disconnected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Event fires when connection is re-established
        /// </summary>
        public event ConnectedEventHandler Connected;

        /// <summary>
        /// Raises connected event
        /// </summary>
        protected virtual void OnConnected()
        {
            if (Connected == null) return;
            var synchronizeInvoke = Connected.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(Connected, new object[] { this, EventArgs.Empty});
                }
                else
                {
                    Connected(this, EventArgs.Empty);
                }
        }
    }
}
