/*
 * Simulates instrument communication without a network for firmware download runs driven by
 * FWDownloadSimulationType data. Every command, downloaded file path and reset is appended to an
 * in-memory log, which DisconnectFromServer writes to the configured output file. Replies are
 * raised synchronously on the caller's thread, so handlers run before SendCommand,
 * DownloadFirmwareFile and the other methods return. DownloadFirmwareFile and ResetFirmware block
 * the caller with fixed sleeps to imitate device delays.
 */
using System;
using System.IO;
using System.Threading;
using Torsano.Elan.CommandClient;
namespace Torsano.Elan.CommandClient
{
    public class FakePelsaraEthernetCommunication : IFirmwareCommunication, ICommunicationInterface
    {
        readonly FWDownloadSimulationType _fwDownloadSimulationType;
        /// <summary>
        /// Starts null; string concatenation treats null as empty, so the first append needs no
        /// initialization.
        /// </summary>
        private string _firmwareCommands;
        private string _instrumentIpAddress = "192.168.0.2";

        public FakePelsaraEthernetCommunication(IFirmwareSimulationData firmwareSimulationData)
        {
            _fwDownloadSimulationType = firmwareSimulationData.SimulationData;
        }


        /// <summary>
        /// Every command is logged, but only four command strings, matched by exact equality,
        /// produce replies; any other command is only logged.
        /// </summary>
        public void SendCommand(string command)
        {
            
            _firmwareCommands = _firmwareCommands + command + "\n";

            if (command == PelsaRaFirmwareCommands.ReadFirmwareVersion)
            {
                if (FirmwareVersionReceived != null)
                    FirmwareVersionReceived(this, new FWVerEventArgs(_fwDownloadSimulationType.BootCodeVersion, _fwDownloadSimulationType.InstrumentMainVersion, _fwDownloadSimulationType.FPGAVersion,_fwDownloadSimulationType.FPGAFlashVersion));
            }
            else if (command == PelsaRaFirmwareCommands.UploadConfigTable)
            {
                // Two events fire in order: first the fragment with the raw ConfigTable text, then
                // the full table as the instrument type and both versions joined by single spaces.
                if (ConfigTableFragmentReceived != null)
                    ConfigTableFragmentReceived(this, new StringEventArgs(_fwDownloadSimulationType.ConfigTable));
                if (ConfigTableReceived != null)
                    ConfigTableReceived(this, new StringEventArgs(_fwDownloadSimulationType.ConfigurationInstrumentType + " " + _fwDownloadSimulationType.ConfigurationVersion1 + " " + _fwDownloadSimulationType.ConfigurationVersion2));
            }
            else if (command == PelsaRaFirmwareCommands.GetStateTable)
            {
                if (StateTableReceived != null)
                    StateTableReceived(this, new StringEventArgs(_fwDownloadSimulationType.StateTable));
            }
            else if (command == PelsaRaFirmwareCommands.GetFpgaVersions)
            {
                // The reply is a fixed literal, not a value taken from the simulation data.
                if (FpgaVersionsReceived != null)
                    FpgaVersionsReceived(this, new StringEventArgs("icm=20120827 qps=FF lens=FF mcm=FFFF drc=FFFF"));
            }
        }

        /// <summary>
        /// Writes the log only when an output path is set, and StreamWriter replaces any existing
        /// file. Nothing else about the fake connection changes, so Connected stays true.
        /// </summary>
        public void DisconnectFromServer()
        {
            
            if (_fwDownloadSimulationType != null 
                && _fwDownloadSimulationType.FirmwareWriteCommandsOutputFile != null
                && _fwDownloadSimulationType.FirmwareWriteCommandsOutputFile.Length != 0)
            {
                using (var swOutput = new StreamWriter(_fwDownloadSimulationType.FirmwareWriteCommandsOutputFile))
                {
                    swOutput.Write(_firmwareCommands);                    
                }                
            }
        }

        /// <summary>
        /// Always true, so callers never see the fake as disconnected.
        /// </summary>
        public bool Connected
        {
            get { return true; }
        }

        /// <summary>
        /// Reports success synchronously; no connection state is kept.
        /// </summary>
        public void ConnectToServer()
        {
            if (ConnectionCompleted != null)
                ConnectionCompleted(this, new BoolEventArgs(true));
        }

        public event CommunicationEvents.ConnectionComplete ConnectionCompleted;
        public event CommunicationEvents.ReconnectionComplete ReconnectionCompleted;
        public event CommunicationEvents.NetworkAlivedEventHandler NetworkAlived;
        public event CommunicationEvents.NetworkDeadEventHandler NetworkDead;
        public event CommunicationEvents.FirmwareVersionReceived FirmwareVersionReceived;
        public event CommunicationEvents.ConfigTableReceived ConfigTableReceived;
        public event CommunicationEvents.ConfigTableFragmentReceived ConfigTableFragmentReceived;
        public event CommunicationEvents.StateTableReceived StateTableReceived;
        public event CommunicationEvents.FpgaVersionsReceived FpgaVersionsReceived;
        public event CommunicationEvents.FirmareFileDownloadComplete FirmwareFileDownloadComplete;
        public event CommunicationEvents.FirmwareFatalErrorReceived FirmwareFatalErrorReceived;

        public string InstrumentIpAddress
        {
            get { return _instrumentIpAddress; }
        }

        /// <summary>
        /// When the path equals FirmwareErrorTrigger, the fatal error event fires first, but the
        /// download still goes on: the path is logged, the call sleeps 500 ms, and then completion
        /// is reported with true.
        /// </summary>
        public void DownloadFirmwareFile(string fullPathName)
        {
            if (_fwDownloadSimulationType != null 
                && _fwDownloadSimulationType.FirmwareErrorTrigger == fullPathName
                && FirmwareFatalErrorReceived != null)
            {
                FirmwareFatalErrorReceived(this, new EventArgs());
            }
            _firmwareCommands = _firmwareCommands + fullPathName + "\n";

            Thread.Sleep(500);
            if (FirmwareFileDownloadComplete != null)
            {
                FirmwareFileDownloadComplete(this, new BoolEventArgs(true));
            }
        }

        /// <summary>
        /// Only stores the new address and reports Success at once.
        /// </summary>
        public void Reconnect(string instrumentIpAddress)
        {
            _instrumentIpAddress = instrumentIpAddress;
            if (ReconnectionCompleted != null)
                ReconnectionCompleted(this, new ActionResultEventArgs(ActionResultType.Success));
        }

        /// <summary>
        /// Imitates a reboot: blocks 500 ms, raises NetworkDead, blocks another 500 ms, then raises
        /// NetworkAlived, so the caller is held for about one second.
        /// </summary>
        public void ResetFirmware()
        {
            _firmwareCommands = _firmwareCommands + "Reset" + "\n";
            Thread.Sleep(500);
            if (NetworkDead != null)
            {
                NetworkDead(this, new EventArgs());
            }
            Thread.Sleep(500);
            if (NetworkAlived != null)
            {
                NetworkAlived(this, new EventArgs());
            }
        }
    }
}
