/*
 * Keeps one TCP connection to an instrument endpoint and exchanges framed text commands over it.
 * ConnectToServer or ReconnectToServer opens the socket on a BackgroundWorker, which then starts a
 * long-lived receiver worker. The receiver feeds each read through a shared PacketExtractor and
 * raises CommandReceived for every finished packet. SendCommand starts one short-lived worker per
 * command; a one-slot semaphore serializes the writes, and each outcome becomes CommandSent or
 * CommandFailed. A ConnectionMonitor polls the local adapter, and its changes become NetworkDead
 * or NetworkAlived depending on the socket state.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Torsano.Elan.CommandClient
{
    /// <summary>
    /// Carries a send outcome from BwSenderDoWork to BwSenderRunWorkerCompleted through the
    /// worker's Result: the bool from SendCommandToServer and the command that was sent.
    /// </summary>
    public class ResultWithCommand
    {
        public bool m_bResult;
        public Command m_Command;
    }

    /// <summary>
    /// A text command plus its CommandType. The object is mutable: SendCommandToServer replaces an
    /// empty or null SendBuffer with a newline, and that same object is then reported through
    /// CommandSent.
    /// </summary>
    public class Command
    {
        private string _sendBuffer;

        public Command(string sSendBuffer, CommandType type)
        {
            SendBuffer = sSendBuffer;
            CommandType = type;
        }

        /// <summary>
        /// CommandType defaults to UNKNOWN here. Received commands use the other constructor, with
        /// the type that the extractor found.
        /// </summary>
        public Command(string sSendBuffer)
        {
            SendBuffer = sSendBuffer;
            CommandType = CommandType.UNKNOWN;
        }

        public string SendBuffer
        {
            get { return _sendBuffer; }
            set { _sendBuffer = value; }
        }

        public CommandType CommandType { get; set; }
    }

    public class CMDClient
    {
        /// <summary>
        /// Every connect attempt replaces this with a new socket. While it is null or unconnected,
        /// SendCommand fails at once and Disconnect returns true.
        /// </summary>
        private Socket _clientSocket;
        private NetworkStream _networkStream;
        private readonly ConnectionMonitor _connectionMonitor = new ConnectionMonitor();
        /// <summary>
        /// One slot, so only one sender worker writes to the stream at a time and the bytes of two
        /// packets cannot interleave.
        /// </summary>
        private readonly Semaphore _semaphor = new Semaphore(1,1);
        private BackgroundWorker _bwReceiver;
        /// <summary>
        /// The reference is readonly, but ReconnectToServer overwrites its Address, so later
        /// connects go to the new address.
        /// </summary>
        private readonly IPEndPoint _serverEp;
        private const int MaxBytes = 32000;
        /// <summary>
        /// A single instance serves every read of the receiver, so whatever state it keeps carries
        /// over from one buffer to the next.
        /// </summary>
        private readonly PacketExtractor _packetExtractor;

        /// <summary>
        /// The monitor starts polling here, before any connection exists; its events are ignored
        /// until a socket has been created.
        /// </summary>
        public CMDClient(IPAddress serverIp, int port)
        {
            _serverEp = new IPEndPoint(serverIp, port);
            _connectionMonitor.Disconnected += ConnectionMonitorDisconnected;
            _connectionMonitor.Connected += ConnectionMonitorConnected;
            _connectionMonitor.StartConnectionMonitor(_serverEp.Address.ToString());
            _packetExtractor = new PacketExtractor();
        }

        public bool Connected
        {
            get { return _clientSocket != null && _clientSocket.Connected; }
        }


        /// <summary>
        /// Raises NetworkAlived only when a socket exists but is not connected. With no socket yet,
        /// or with a live one, the adapter coming up is ignored.
        /// </summary>
        private void ConnectionMonitorConnected(object sender, EventArgs e)
        {
            if (_clientSocket != null && !_clientSocket.Connected)
            {
                OnNetworkAlived(new EventArgs());
            }
        }

        /// <summary>
        /// Raises NetworkDead only while the socket still reports Connected, so a drop seen before
        /// connecting or after Disconnect is not reported.
        /// </summary>
        private void ConnectionMonitorDisconnected(object sender, EventArgs e)
        {
            if (_clientSocket != null && _clientSocket.Connected)
            {
                OnNetworkDead(new EventArgs());
            }
        }

        // Data is received from instrument. Only 32kB can be handled in single event.
        private void StartReceive(object sender, DoWorkEventArgs e)
        {
            // The socket and stream are captured when the worker starts. A later connect that
            // replaces the fields leaves this loop working on the old pair until it ends.
            var args = (object[])e.Argument;
            var socket = (Socket)args[0];
            var stream = (NetworkStream)args[1];
            while (socket.Connected)
            {
                var receiveBuffer = new byte[MaxBytes];
                var totalBytesRead = 0;
                try
                {
                    // Spins without sleeping until data arrives. A closed socket ends the wait by
                    // throwing, and the catch below turns that into zero bytes read.
                    while (!stream.DataAvailable)
                    {
                        if (!socket.Connected)
                            throw new IOException();
                    }
                    // Returns at most MaxBytes, so a larger reply arrives over several loop
                    // passes. A return of zero means the remote side closed the stream.
                    totalBytesRead = stream.Read(receiveBuffer, 0, receiveBuffer.Length);
                }
                catch
                {
                    //Undefined but looks like we got a disconnect packet, will
                    //be handled by checking number of bytes read.
                }

                // Zero covers both a closed stream and any exception above, so either one ends the
                // receiver. The loop never reads CancellationPending, so Disconnect stops it by
                // closing the socket.
                if (totalBytesRead == 0)
                {
                    break;
                }
                ExtractPackets(receiveBuffer, totalBytesRead);
            }
        }

        /// <summary>
        /// Walks the bytes of one read. Each call consumes bytes from currentIndex and advances it,
        /// and each completed packet becomes a Command with the extracted text and type. The loop
        /// ends only when the index reaches totalBytesRead, so it depends on the extractor
        /// advancing the index on every call.
        /// </summary>
        private void ExtractPackets(byte[] receiveBuffer, int totalBytesRead)
        {
            var currentIndex = 0;
            while (currentIndex < totalBytesRead)
            {
                _packetExtractor.ExtractNextPacket(receiveBuffer, ref currentIndex, totalBytesRead - currentIndex);                
                if (_packetExtractor.PacketReadComplete)
                {
                    // This runs on the receiver's thread, which is why OnCommandReceived marshals
                    // to a control.
                    OnCommandReceived(new CommandEventArgs(new Command(_packetExtractor.Packet, _packetExtractor.PacketType)));
                }
            }            
        }

        /// <summary>
        /// BackgroundWorker raises this on the context that called RunWorkerAsync. Any
        /// cancellation, error or false result becomes CommandFailed, which does not say which
        /// command failed.
        /// </summary>
        private void BwSenderRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = (ResultWithCommand)e.Result;

            if (!e.Cancelled && e.Error == null && result.m_bResult)
                OnCommandSent(new CommandEventArgs(result.m_Command));
            else
                OnCommandFailed(new EventArgs());
            ((BackgroundWorker) sender).Dispose();
            GC.Collect();
        }

        private void BwSenderDoWork(object sender, DoWorkEventArgs e)
        {
            var command = (Command)e.Argument;
            var result = new ResultWithCommand();
            result.m_bResult = SendCommandToServer(command);
            result.m_Command = command;
            e.Result = result;
        }

        /// <summary>
        /// Returns true once the whole packet has been written and flushed, and false on any
        /// exception, including a closed or never-created stream.
        /// </summary>
        private bool SendCommandToServer(Command cmd)
        {
            try
            {
                // Each path through the method releases the slot exactly once: after the flush on
                // success, or in the catch.
                _semaphor.WaitOne();
                // The replacement is written into cmd itself, so CommandSent later reports the
                // newline rather than the empty text.
                if (string.IsNullOrEmpty(cmd.SendBuffer))
                    UseNewlineForEmptyBuffer(cmd);            

                // The count HeaderLength + length matches the array from CreateEthernetPacket only
                // while each character encodes to one ASCII byte.
                _networkStream.Write(EthernetHelper.CreateEthernetPacket(cmd.SendBuffer), 0, EthernetConstants.HeaderLength + cmd.SendBuffer.Length);
                _networkStream.Flush();
                _semaphor.Release();

                return true;
            }
            catch
            {
                _semaphor.Release();
                return false;
            }
        }

        private static void UseNewlineForEmptyBuffer(Command cmd)
        {
            // Send command termination.
            cmd.SendBuffer = "\n";
        }

        /// <summary>
        /// A false result from BwConnectorDoWork gives ConnectingFailed and true gives
        /// ConnectingSucceeded; the reconnect handler below maps the same result onto the
        /// Reconnecting events.
        /// </summary>
        private void BwConnectorRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (((bool) e.Result) == false)
            {
                OnConnectingFailed(new EventArgs());
            }
            else
            {
                OnConnectingSucceeded(new EventArgs());
            }
            ((BackgroundWorker) sender).Dispose();
            GC.Collect();
        }


        private void BwReconnectorRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (((bool) e.Result) == false)
            {
                OnReconnectingFailed(new EventArgs());
            }
            else
            {
                OnReconnectingSucceeded(new EventArgs());
            }
            ((BackgroundWorker) sender).Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Shared by connect and reconnect. On success it leaves a connected socket, a stream over
        /// it and a running receiver; any exception in these steps sets the result to false.
        /// </summary>
        private void BwConnectorDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _clientSocket.Connect(_serverEp);
                // Set right after Connect; if the following steps throw, the catch resets it to
                // false.
                e.Result = true;                

                _networkStream = new NetworkStream(_clientSocket);

                _bwReceiver = new BackgroundWorker();
                _bwReceiver.WorkerSupportsCancellation = true;

                _bwReceiver.DoWork += StartReceive;                
                // The receiver gets its own socket and stream references. It has no completion
                // handler, so its end shows only through the socket state.
                _bwReceiver.RunWorkerAsync(new object[] { _clientSocket, _networkStream });
            }
            catch (Exception)
            {
                e.Result = false;
            }
        }

        /// <summary>
        /// Returns at once, and the outcome arrives later as ConnectingSucceeded or
        /// ConnectingFailed. It does not close an existing connection first; the new socket
        /// replaces the field.
        /// </summary>
        public void ConnectToServer()
        {
            var bwConnector = new BackgroundWorker();

            bwConnector.DoWork += BwConnectorDoWork;            
            bwConnector.RunWorkerCompleted += BwConnectorRunWorkerCompleted;
            bwConnector.RunWorkerAsync();
        }

        /// <summary>
        /// Retargets the shared endpoint, drops the current connection so that its receiver stops,
        /// retargets the monitor, then connects, reporting through the Reconnecting events.
        /// IPAddress.Parse throws on a malformed string on the caller's thread.
        /// </summary>
        public void ReconnectToServer(string instrumentIpAddress)
        {
            _serverEp.Address = IPAddress.Parse(instrumentIpAddress);
            Disconnect();
            _connectionMonitor.ServerIp = _serverEp.Address.ToString();
            var bwConnector = new BackgroundWorker();
            bwConnector.DoWork += BwConnectorDoWork;
            bwConnector.RunWorkerCompleted += BwReconnectorRunWorkerCompleted;
            bwConnector.RunWorkerAsync();
        }

        /// <summary>
        /// Returns true when there is nothing to close. Closing the socket makes the receiver's
        /// wait or read fail, which ends its loop, while CancelAsync only sets a flag that the loop
        /// does not read. Any exception during these steps yields false.
        /// </summary>
        public bool Disconnect()
        {
            if (_clientSocket != null && _clientSocket.Connected)
            {
                try
                {
                    _clientSocket.Shutdown(SocketShutdown.Both);
                    _clientSocket.Close();
                    _networkStream.Close();
                    _bwReceiver.CancelAsync();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// When not connected, CommandFailed is raised synchronously on the caller's thread. When
        /// connected, each command gets its own worker, and concurrent sends queue on the semaphore
        /// in whatever order the workers reach it.
        /// </summary>
        public void SendCommand(Command cmd)
        {
            if (_clientSocket != null && _clientSocket.Connected)
            {
                var bwSender = new BackgroundWorker();
                bwSender.DoWork += BwSenderDoWork;
                bwSender.RunWorkerCompleted += BwSenderRunWorkerCompleted;
                bwSender.WorkerSupportsCancellation = true;
                bwSender.RunWorkerAsync(cmd);
            }
            else
                OnCommandFailed(new EventArgs());
        }

        /// <summary>
        /// Raises the command receive event
        /// </summary>
        public event CommandReceivedEventHandler CommandReceived;

        /// <summary>
        /// Every raiser in this class uses the same pattern. When the delegate's Target is a
        /// Control that requires invoking, the whole invocation list runs through Control.Invoke,
        /// which blocks the raising thread until the handlers finish; otherwise the handlers run on
        /// the raising thread. For a multicast delegate, Target is only that of the last
        /// subscriber.
        /// </summary>
        protected virtual void OnCommandReceived(CommandEventArgs e)
        {
            if (CommandReceived == null) return;
                var synchronizeInvoke = CommandReceived.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(CommandReceived, new object[] { this, e });
                }
                else
                {
                    CommandReceived(this, e);
                }
        }

        /// <summary>
        /// Raises the command send event
        /// </summary>
        public event CommandSentEventHandler CommandSent;

        protected virtual void OnCommandSent(CommandEventArgs e)
        {
            if (CommandSent == null) return;
                var synchronizeInvoke = CommandSent.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(CommandSent, new object[] { this, e });
                }
                else
                {
                    CommandSent(this, e);
                }
        }

        /// <summary>
        /// Raises the command failed event
        /// </summary>
        public event CommandSendingFailedEventHandler CommandFailed;

        protected virtual void OnCommandFailed(EventArgs e)
        {
            if (CommandFailed == null) return;
            var synchronizeInvoke = CommandFailed.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(CommandFailed, new object[] { this, e });
                }
                else
                {
                    CommandFailed(this, e);
                }
        }

        /// <summary>
        /// Raises the Connected event
        /// </summary>
        public event ConnectingSucceededEventHandler ConnectingSucceeded;

        protected virtual void OnConnectingSucceeded(EventArgs e)
        {
            if (ConnectingSucceeded == null) return;
            var synchronizeInvoke = ConnectingSucceeded.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(ConnectingSucceeded, new object[] { this, e });
                }
                else
                {
                    ConnectingSucceeded(this, e);
                }
        }

        /// <summary>
        /// Raises the Connecting Failed event
        /// </summary>
        public event ConnectingFailedEventHandler ConnectingFailed;

        protected virtual void OnConnectingFailed(EventArgs e)
        {
            if (ConnectingFailed == null) return;
            var synchronizeInvoke = ConnectingFailed.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(ConnectingFailed, new object[] { this, e });
                }
                else
                {
                    ConnectingFailed(this, e);
                }
        }

        /// <summary>
        /// Raises the Reconnecting Success event
        /// </summary>
        public event ReconnectingSucceededEventHandler ReconnectingSucceeded;

        protected virtual void OnReconnectingSucceeded(EventArgs e)
        {
            if (ReconnectingSucceeded == null) return;
            var synchronizeInvoke = ReconnectingSucceeded.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(ReconnectingSucceeded, new object[] { this, e });
                }
                else
                {
                    ReconnectingSucceeded(this, e);
                }
        }

        /// <summary>
        /// Raises the Reconnecting Failed event
        /// </summary>
        public event ReconnectingFailedEventHandler ReconnectingFailed;

        protected virtual void OnReconnectingFailed(EventArgs e)
        {
            if (ReconnectingFailed == null) return;
            var synchronizeInvoke = ReconnectingFailed.Target as Control;
            if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
            {
                synchronizeInvoke.Invoke(ReconnectingFailed, new object[] { this, e });
            }
            else
            {
                ReconnectingFailed(this, e);
            }
        }

        /// <summary>
        /// Raises the NetworkDead event
        /// </summary>
        public event NetworkDeadEventHandler NetworkDead;

        protected virtual void OnNetworkDead(EventArgs e)
        {
            if (NetworkDead == null) return;
            var synchronizeInvoke = NetworkDead.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(NetworkDead, new object[] { this, e });
                }
                else
                {
                    NetworkDead(this, e);
                }
        }

        /// <summary>
        /// Raises the NetworkAlive event
        /// </summary>
        public event NetworkAlivedEventHandler NetworkAlived;

        protected virtual void OnNetworkAlived(EventArgs e)
        {
            if (NetworkAlived == null) return;
            var synchronizeInvoke = NetworkAlived.Target as Control;
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(NetworkAlived, new object[] { this, e });
                }
                else
                {
                    NetworkAlived(this, e);
                }
        }
    }
}
