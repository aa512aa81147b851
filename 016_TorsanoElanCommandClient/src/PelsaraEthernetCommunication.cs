using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Torsano.Elan.CommandClient
{
    /// <summary>
    /// Wraps CMDClient. Turns received packets into typed events, uploads firmware by FTP, then
    /// asks the instrument to install it. Every event is marshalled to a UI thread when its handler
    /// target is a Control that needs Invoke.
    /// </summary>
    public class PelsaraEthernetCommunication : IFirmwareCommunication
    {
        #region "Data members"

        #region "Pelsara firmware response codes"

        /// <summary>
        /// Fatal error firmware at Post Test Fatal Errors
        /// </summary>
        private const int FirmwareErrorInternalError = 0x70009;

        #endregion

        protected readonly CMDClient Client;
        private string _instrumentIpAddress;
        /// <summary>
        /// Milliseconds to wait after a successful reconnect before reporting it. The wait blocks
        /// the thread that raised the client event.
        /// </summary>
        private const int WaitTime = 2000;
        /// <summary>
        /// Field indices into the FWV response after splitting on spaces, in the order boot code,
        /// main firmware, FPGA, FPGA flash.
        /// </summary>
        private const int BootCodePos = 0;
        private const int MainInstPos = 1;
        private const int FPGAPos = 2;
        private const int FPGAFlashPos = 3;
        /// <summary>
        /// Indices into the CT response, not the FWV one. IntrumentTypePos shares the value 2 with
        /// FPGAPos only by coincidence.
        /// </summary>
        private const int IntrumentTypePos = 2;
        private const int VersionPart1Pos = 4;
        private const int VersionPart2Pos = 5;

        #endregion //Data members

        #region "Methods"

        /// <summary>
        /// IPAddress.Parse throws FormatException on text that is not an IP address. Handlers are
        /// attached here, before ConnectToServer can raise anything.
        /// </summary>
        public PelsaraEthernetCommunication(string instrumentIpAddress)
        {
            _instrumentIpAddress = instrumentIpAddress;
            Client = new CMDClient(IPAddress.Parse(_instrumentIpAddress), PelsaraCommunicationConstants.PortNumber);     
            Client.CommandReceived += CommandReceived;
            Client.ConnectingSucceeded += ClientConnectingSucceeded;
            Client.ConnectingFailed += ClientConnectingFailed;
            Client.ReconnectingSucceeded += ClientReconnectingSucceeded;
            Client.ReconnectingFailed += ClientReconnectingFailed;
            Client.NetworkAlived += ClientNetworkAlived;
            Client.NetworkDead += ClientNetworkDead;
        }

        /// <summary>
        /// Raise an event that a client has failed to connect to the instrument
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientConnectingFailed(object sender, System.EventArgs e)
        {
            OnConnectionCompleted(new BoolEventArgs(false));
        }

        /// <summary>
        /// Raise an event that a client has connected to an instrument
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientConnectingSucceeded(object sender, System.EventArgs e)
        {
            // EthernetHelper.m_nCounter is cleared after every successful connect and reconnect.
            // Failures leave it unchanged.
            EthernetHelper.m_nCounter = 0;
            OnConnectionCompleted(new BoolEventArgs(true));
        }

        /// <summary>
        /// Raise an event that a client has failed to reconnect to the instrument
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientReconnectingFailed(object sender, System.EventArgs e)
        {
            // Any reconnect failure is reported as FailReset.
            OnReconnectionCompleted(new ActionResultEventArgs(ActionResultType.FailReset));
        }

        /// <summary>
        /// Raise an event that a client has reconnected to an instrument
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientReconnectingSucceeded(object sender, System.EventArgs e)
        {
            EthernetHelper.m_nCounter = 0;
            // Sleeps for 2 s before reporting success, on the client's thread, not the UI thread.
            Thread.Sleep(WaitTime);
            OnReconnectionCompleted(new ActionResultEventArgs(ActionResultType.Success));
        }

        /// <summary>
        /// Raise an external event that network connection was lost
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientNetworkDead(object sender, System.EventArgs e)
        {
            OnNetworkDead(e);
        }

        /// <summary>
        /// Raise an external event that network connection is alive
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientNetworkAlived(object sender, EventArgs e)
        {
            OnNetworkAlived(e);
        }

        /// <summary>
        /// Receive and process incoming commands.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandReceived(object sender, CommandEventArgs e)
        {
            // Handlers read the received payload from Command.SendBuffer. RC, EW and unrecognised
            // types raise no event.
            switch (e.Command.CommandType)
            {
                case CommandType.FWV:
                    ProcessFirmwareCommand(e.Command.SendBuffer);
                    break;

                case CommandType.CT:
                    ProcessConfigTableCommand(e.Command.SendBuffer);
                    break;

                case CommandType.EF:
                    // Turns the first four characters into bytes and reads them as a big-endian
                    // 32-bit value. Only an exact match raises the fatal-error event. A payload
                    // shorter than four characters makes BitConverter throw.
                    if (IPAddress.NetworkToHostOrder(BitConverter.ToInt32(Encoding.ASCII.GetBytes(e.Command.SendBuffer), 0)) == FirmwareErrorInternalError)
                    {
                        OnFirmwareFatalErrorRecieved(new EventArgs());
                    }
                    break;
                    
                case CommandType.DC:
                    // DOK always reports true. This path never raises a failed-download result.
                    OnFirmwareFileDownloadComplete(new BoolEventArgs(true));
                    break;

                case CommandType.ST:
                    OnStateTableReceived(new StringEventArgs(e.Command.SendBuffer));
                    break;

                case CommandType.XV:
                    OnFpgaVersionsReceived(new StringEventArgs(e.Command.SendBuffer));
                    break;

                case CommandType.RC:
                case CommandType.EW:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Process the firmware command and raise firmware version received event
        /// </summary>
        /// <param name="sRecvBuffer"></param>
        private void ProcessFirmwareCommand(string sRecvBuffer)
        {
            // onlu process it when there is version available
            if (sRecvBuffer[0] != '\0')
            {
                // Needs at least four space-separated fields. Fewer throws
                // IndexOutOfRangeException, and extra fields are ignored.
                var version = sRecvBuffer.Split(' ');
                OnFirmwareVersionReceived(new FWVerEventArgs(version[BootCodePos], version[MainInstPos], version[FPGAPos], version[FPGAFlashPos]));
            }
        }

        /// <summary>
        /// Process the config table command and raise config table received and config table fragment received events
        /// </summary>
        /// <param name="sRecvBuffer"></param>
        private void ProcessConfigTableCommand(string sRecvBuffer)
        {
            // The raw-text fragment event is raised before the version event, and both fire for
            // every CT packet.
            var configTableVersion = GetConfigTableCurrentVersion(sRecvBuffer);
            OnConfigTableFragmentReceived(new StringEventArgs(sRecvBuffer));
            OnConfigTableReceived(new StringEventArgs(configTableVersion));
        }

        /// <summary>
        /// Get the config table cureent version from the response buffer
        /// "ncC-087-22 V2.33 281112 "
        /// instrument Type + 13 digits version
        /// no point
        /// </summary>
        /// <param name="sRecvBuffer"></param>
        /// <returns></returns>
        private static string GetConfigTableCurrentVersion(string sRecvBuffer)
        {
            // Consecutive separators leave empty entries, which still count toward the indices.
            // With fewer than six entries the whole buffer is returned unchanged. The sample above
            // splits into only four entries, so it comes back unchanged.
            string[] version = sRecvBuffer.Split(new[] {' ', '\r', '\n'});
            string configTableVersion = sRecvBuffer;
            if (version.Length - 1 >= VersionPart2Pos)
            {
                // For example, "a b T c V1 V2" gives "T V1 V2".
                configTableVersion = version[IntrumentTypePos] + " " + version[VersionPart1Pos] + " " + version[VersionPart2Pos];
            }
            return configTableVersion;
        }

        /// <summary>
        /// Send command to the client
        /// </summary>
        /// <param name="sCommand"></param>
        public void SendCommand(string sCommand)
        {
            Client.SendCommand(new Command(sCommand));
        }

        /// <summary>
        /// Connect to the server.
        /// </summary>
        public void ConnectToServer()
        {
            Client.ConnectToServer();
        }

        /// <summary>
        /// Disconnect from the server.
        /// </summary>
        public void DisconnectFromServer()
        {
            Client.Disconnect();
        }

        /// <summary>
        /// Send the command with a specific command type.
        /// </summary>
        /// <param name="sCommand"></param>
        /// <param name="cmdType"></param>
        public void SendCommand(string sCommand, CommandType cmdType)
        {
            Client.SendCommand(new Command(sCommand, cmdType));
        }

        /// <summary>
        /// Get connected IP address
        /// </summary>
        public string InstrumentIpAddress
        {
            get
            {
                return _instrumentIpAddress;
            }
        }
        
        /// <summary>
        /// Download firmware file
        /// </summary>
        /// <param name="sFullPathName"></param>
        public void DownloadFirmwareFile(string sFullPathName)
        {
            // An empty path uploads nothing and sends no update command. A null path throws
            // NullReferenceException here.
            if (sFullPathName.Length == 0)
                return ;

            // Keeps the text after the last backslash or slash, so C:\fw\app.bin and /fw/app.bin
            // give app.bin. A path with neither is used whole.
            string sName = sFullPathName.Substring(sFullPathName.LastIndexOfAny(new[] { '\\', '/' }) + 1);

            FTP ftp = new FTP();
            try
            {
                // Logs in with a single space as both user name and password.
                ftp.Connect(_instrumentIpAddress, " ", " ");

                ftp.OpenUpload(sFullPathName, sName);
                // DoUpload is repeated until it returns zero or less.
                while (ftp.DoUpload() > 0)
                {
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Firmware upload failed: " + ex.Message);
                ftp.Disconnect();
                return;
            }

            // The update command is sent only when connecting and uploading completed inside
            // the try. The command is the update prefix, the file name and a trailing space, for
            // example "uPDATE app.bin ".
            ftp.Disconnect();

            //Send read/write firmware update command to nex with append file name
            SendCommand(PelsaraCommunicationConstants.UpdateFirmware + sName + " ");
        }

        /// <summary>
        /// Reset firmware programmer
        /// </summary>
        public void ResetFirmware()
        {
            // 'r' for read operation, so the response will be processed from the receiver function
            SendCommand(PelsaraCommunicationConstants.ResetFirmware, CommandType.RC);
        }

        /// <summary>
        /// Reconnect to server
        /// </summary>
        public void Reconnect(string instrumentIpAddress)
        {
            // The address is stored before reconnecting, so InstrumentIpAddress and later FTP
            // uploads use the new instrument.
            _instrumentIpAddress = instrumentIpAddress;
            Client.ReconnectToServer(instrumentIpAddress);
        }

        #region IFirmwareCommunication Members

        public bool Connected { get { return Client.Connected; } }

        #endregion

        #endregion //Methods

        #region Events

        /// <summary>
        /// Raised when socket communication complete
        /// </summary>
        /// <param name="e">BoolEventArgs takes a bool for success or failure</param>
        protected virtual void OnConnectionCompleted(BoolEventArgs e)
        {
            // The same pattern is used by every On method below. If the delegate's Target is a
            // Control that needs Invoke, the whole invocation list runs there synchronously and
            // this thread blocks until it finishes. Otherwise handlers run on the calling thread.
            // For a multicast delegate, Target is that of the last handler added.
            if (ConnectionCompleted != null)
            {
                if ((ConnectionCompleted.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)ConnectionCompleted.Target).InvokeRequired)
                {
                    (ConnectionCompleted.Target as System.Windows.Forms.Control).Invoke(ConnectionCompleted, new object[]
                        {
                            this, e
                        });
                    return;
                }

                ConnectionCompleted(this, e);
            }
        }

        /// <summary>
        /// Raised with true on connect success and false on connect failure.
        /// </summary>
        public event CommunicationEvents.ConnectionComplete ConnectionCompleted;

        /// <summary>
        /// Raised when socket communication completes
        /// </summary>
        /// <param name="e">ActionResultEventArgs takes the result of the reconnection</param>
        protected virtual void OnReconnectionCompleted(ActionResultEventArgs e)
        {
            // Same UI-thread marshalling as OnConnectionCompleted.
            if (ReconnectionCompleted != null)
            {
                if ((ReconnectionCompleted.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)ReconnectionCompleted.Target).InvokeRequired)
                {
                    (ReconnectionCompleted.Target as System.Windows.Forms.Control).Invoke(ReconnectionCompleted, new object[]
                        {
                            this, e
                        });
                    return;
                }

                ReconnectionCompleted(this, e);
            }
        }

        /// <summary>
        /// Carries Success or FailReset.
        /// </summary>
        public event CommunicationEvents.ReconnectionComplete ReconnectionCompleted;

        /// <summary>
        /// Raised when we receive the firmware version
        /// </summary>
        /// <param name="e">FWVerEventArgs takes the version parts</param>
        protected virtual void OnFirmwareVersionReceived(FWVerEventArgs e)
        {
            // Same UI-thread marshalling as OnConnectionCompleted.
            if (FirmwareVersionReceived != null)
            {
                if ((FirmwareVersionReceived.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)FirmwareVersionReceived.Target).InvokeRequired)
                {
                    (FirmwareVersionReceived.Target as System.Windows.Forms.Control).Invoke(FirmwareVersionReceived, new object[]
                        {
                            this, e
                        });
                    return;
                }

                FirmwareVersionReceived(this, e);
            }
        }

        public event CommunicationEvents.FirmwareVersionReceived FirmwareVersionReceived;

        /// <summary>
        /// Raised when we receive the configuration table file
        /// </summary>
        /// <param name="e">StringEventArgs takes a single string</param>
        protected virtual void OnConfigTableReceived(StringEventArgs e)
        {
            // Same UI-thread marshalling as OnConnectionCompleted.
            if (ConfigTableReceived != null)
            {
                if ((ConfigTableReceived.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)ConfigTableReceived.Target).InvokeRequired)
                {
                    (ConfigTableReceived.Target as System.Windows.Forms.Control).Invoke(ConfigTableReceived, new object[]
                        {
                            this, e
                        });
                    return;
                }

                ConfigTableReceived(this, e);
            }
        }

        public event CommunicationEvents.ConfigTableReceived ConfigTableReceived;

        /// <summary>
        /// Raised when we receive the configuration table file
        /// </summary>
        /// <param name="e">StringEventArgs takes a single string</param>
        protected virtual void OnConfigTableFragmentReceived(StringEventArgs e)
        {
            if (ConfigTableFragmentReceived != null)
            {
                if ((ConfigTableFragmentReceived.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)ConfigTableFragmentReceived.Target).InvokeRequired)
                {
                    (ConfigTableFragmentReceived.Target as System.Windows.Forms.Control).Invoke(ConfigTableFragmentReceived, new object[]
                        {
                            this, e
                        });
                    return;
                }

                ConfigTableFragmentReceived(this, e);
            }
        }

        public event CommunicationEvents.ConfigTableFragmentReceived ConfigTableFragmentReceived;

        /// <summary>
        /// Raised when we receive the state table contents
        /// </summary>
        /// <param name="e">StringEventArgs takes a single string</param>
        protected virtual void OnStateTableReceived(StringEventArgs e)
        {
            if (StateTableReceived != null)
            {
                if ((StateTableReceived.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)StateTableReceived.Target).InvokeRequired)
                {
                    (StateTableReceived.Target as System.Windows.Forms.Control).Invoke(StateTableReceived, new object[]
                        {
                            this, e
                        });
                    return;
                }

                StateTableReceived(this, e);
            }
        }

        public event CommunicationEvents.StateTableReceived StateTableReceived;

        /// <summary>
        /// Raised when we receive the FPGA versions
        /// </summary>
        /// <param name="e">StringEventArgs takes a single string with delimter</param>
        protected virtual void OnFpgaVersionsReceived(StringEventArgs e)
        {
            if (FpgaVersionsReceived != null)
            {
                if ((FpgaVersionsReceived.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)FpgaVersionsReceived.Target).InvokeRequired)
                {
                    (FpgaVersionsReceived.Target as System.Windows.Forms.Control).Invoke(FpgaVersionsReceived, new object[]
                        {
                            this, e
                        });
                    return;
                }

                FpgaVersionsReceived(this, e);
            }
        }

        public event CommunicationEvents.FpgaVersionsReceived FpgaVersionsReceived;

        /// <summary>
        /// Raised when the firmware file compeltes downloading to Pelsara
        /// </summary>
        /// <param name="e">BoolEventArgs</param>
        protected virtual void OnFirmwareFileDownloadComplete(BoolEventArgs e)
        {
            if (FirmwareFileDownloadComplete != null)
            {
                if ((FirmwareFileDownloadComplete.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)FirmwareFileDownloadComplete.Target).InvokeRequired)
                {
                    (FirmwareFileDownloadComplete.Target as System.Windows.Forms.Control).Invoke(FirmwareFileDownloadComplete, new object[]
                        {
                            this, e
                        });
                    return;
                }

                FirmwareFileDownloadComplete(this, e);
            }
        }

        /// <summary>
        /// Raised only by the DOK response, always with true.
        /// </summary>
        public event CommunicationEvents.FirmareFileDownloadComplete FirmwareFileDownloadComplete;

        /// <summary>
        /// Raised when firmware has failed, need to stop communcating with it.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected virtual void OnFirmwareFatalErrorRecieved(System.EventArgs e)
        {
            if (FirmwareFatalErrorReceived != null)
            {
                if ((FirmwareFatalErrorReceived.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)FirmwareFatalErrorReceived.Target).InvokeRequired)
                {
                    (FirmwareFatalErrorReceived.Target as System.Windows.Forms.Control).Invoke(FirmwareFatalErrorReceived, new object[]
                        {
                            this, e
                        });
                    return;
                }

                FirmwareFatalErrorReceived(this, e);
            }
        }

        public event CommunicationEvents.FirmwareFatalErrorReceived FirmwareFatalErrorReceived;


        /// <summary>
        /// Listen to network connected and notify listener that network connection is alive
        /// </summary>
        public event CommunicationEvents.NetworkAlivedEventHandler NetworkAlived;
        protected virtual void OnNetworkAlived(System.EventArgs e)
        {
            if (NetworkAlived != null)
            {
                if ((NetworkAlived.Target is System.Windows.Forms.Control) &&
                    ((System.Windows.Forms.Control)NetworkAlived.Target).InvokeRequired)
                {
                    (NetworkAlived.Target as System.Windows.Forms.Control).Invoke(NetworkAlived, new object[]
                        {
                            this, e
                        });
                    return;
                }

                NetworkAlived(this, e);
            }
            
        }

        /// <summary>
        /// Listen to network disconnected and notify listener that network connection is lost. 
        /// </summary>
        public event CommunicationEvents.NetworkDeadEventHandler NetworkDead; 
        protected virtual void OnNetworkDead(System.EventArgs e)
        {
            if (NetworkDead != null)
            {
                if ((NetworkDead.Target is System.Windows.Forms.Control) && ((System.Windows.Forms.Control)NetworkDead.Target).InvokeRequired)
                {
                    (NetworkDead.Target as System.Windows.Forms.Control).Invoke(NetworkDead, new object[]
                        {
                            this, e
                        });
                    return;
                }

                NetworkDead(this, e);
            }
        }

        #endregion
    }
}
