/*
 * Wraps an Ethernet command connection to an instrument and the launching of an external firmware
 * utility as a separate process. Connect must run first: it creates the communication object that
 * every send and CloseConnection use, and it records the connection result in IsConnected through
 * the ConnectionCompleted event. SendFirmwareCommand hooks handlers that store the firmware
 * version and state table when replies arrive, and the getters return whatever is stored at that
 * moment, so callers wait before reading. SendCmdGetConfigTable collects config table fragments
 * until the end marker appears, then raises ConfigTableRecv. The two launch methods start the
 * utility and expose it through Process.
 */
using System;
using System.Diagnostics;
using Torsano.Elan.CommandClient;

namespace FirmwareUtilityHelper
{
    public class FirmwareHelper
    {
        public delegate void ConfigTableReceived(object sender, StringEventArgs e);
        /// <summary>
        /// Raised once per SendCmdGetConfigTable request, carrying the whole accumulated table
        /// text, when a fragment brings the end marker into the buffer.
        /// </summary>
        public event ConfigTableReceived ConfigTableRecv;

        /// <summary>
        /// FPGA flash version from the latest FirmwareVersionReceived event; it stays empty until
        /// one arrives.
        /// </summary>
        private string _response;
        private PelsaraEthernetCommunication _pelsaraEthernetCommunication;
        private Process _process;
        /// <summary>
        /// Cleared on each SendFirmwareCommand, so a read made before the reply arrives returns
        /// empty rather than an older table.
        /// </summary>
        private string _stateTable;
        private string _configTable;
        /// <summary>
        /// The table counts as complete once this substring appears anywhere in the accumulated
        /// text.
        /// </summary>
        private const string LastLineMneumonic = "mPL";

        public FirmwareHelper()
        {
            _response = String.Empty;
        }

        public Process Process
        {
            get { return _process; }
        }

        public void CloseConnection()
        {
            _pelsaraEthernetCommunication.DisconnectFromServer();
        }

        public void SendFirmwareCommand(string sCommand)
        {
            _stateTable = String.Empty;
            _pelsaraEthernetCommunication.FirmwareVersionReceived += FirmwareVersionReceived;
            _pelsaraEthernetCommunication.StateTableReceived += StateTableReceived;
            _pelsaraEthernetCommunication.SendCommand(sCommand);
        }

        private void ConfigTableFragmentReceived(object sender, StringEventArgs stringEventArgs)
        {
            // The marker is searched in the whole concatenation, not in the single fragment, so a
            // marker split across two fragments is still found.
            _configTable += stringEventArgs.Value;
            if (_configTable.Contains(LastLineMneumonic) && ConfigTableRecv != null)
            {
                if (ConfigTableRecv != null)
                {
                    // When the subscriber is a Windows Forms control and the caller is on another
                    // thread, Invoke runs the handler on the control's thread and blocks until it
                    // returns; otherwise the handler runs on the thread that raised the fragment
                    // event.
                    var control = ConfigTableRecv.Target as System.Windows.Forms.Control;
                    if (control != null && control.InvokeRequired)
                    {
                        control.Invoke(ConfigTableRecv, new object[] {this, new StringEventArgs(_configTable)});
                    }
                    else
                    {
                        ConfigTableRecv(this, new StringEventArgs(_configTable));
                    }
                }
                // Unhooking after delivery stops later fragments from being appended; the next
                // SendCmdGetConfigTable clears the buffer and hooks the handler again.
                _pelsaraEthernetCommunication.ConfigTableFragmentReceived -= ConfigTableFragmentReceived;
            }
        }

        private void StateTableReceived(object sender, StringEventArgs stringEventArgs)
        {
            _stateTable = stringEventArgs.Value;
        }

        void FirmwareVersionReceived(object sender, FWVerEventArgs e)
        {
            _response = e.FpgaFlashVer;
        }

        /// <summary>
        /// False until ConnectionCompleted fires, then set to the value that event reports. Program
        /// waits after Connect before reading it.
        /// </summary>
        public bool IsConnected { get; private set; }

        public string GetFpgaVersion()
        {
            return _response;
        }

        public string GetStateTable()
        {
            return _stateTable;
        }

        public void Connect(string ipAddress)
        {
            // Each call builds a new communication object and replaces any earlier one.
            _pelsaraEthernetCommunication = new PelsaraEthernetCommunication(ipAddress);
            // Hooked before ConnectToServer so the completion event cannot fire before a handler
            // is attached.
            _pelsaraEthernetCommunication.ConnectionCompleted += ConnectionCompleted;
            _pelsaraEthernetCommunication.ConnectToServer();
        }

        private void ConnectionCompleted(object sender, BoolEventArgs e)
        {
            IsConnected = e.Value;
        }

        public bool LaunchAndUpdateConfigTable(string[] cmdline)
        {
            // cmdline[0] is the executable. Elements 1 and 2 are passed as they are, and element 3
            // is wrapped in double quotes so a path with spaces stays one argument. Elements past
            // index 3 are not used.
            var arguments = cmdline[1] + " " + cmdline[2] + " \"" + cmdline[3] + "\"";
            _process = new Process { StartInfo = { FileName = cmdline[0], Arguments = arguments } };
            if (!_process.Start())
                return false;

            var numTries = 0;
            // Each pass waits up to one second. The counter reaches 90 after 90 failed waits, and
            // the 91st WaitForExit call runs before the bound check ends the loop, so the wait is
            // at most 91 waits.
            while (!_process.WaitForExit(1000) && numTries < 90) // maximum time to wait one and a half minutes
                numTries++;
            // A process still running after the wait is treated as exit code 1, so the method
            // returns false; the process is not stopped.
            var exitCode = _process.HasExited ? _process.ExitCode : 1;

            return exitCode == 0;
        }

        /// <summary>
        /// Does not wait for the process. cmdLine[1] is the executable because Program passes its
        /// own arguments, with the command name at index 0; the caller polls Process for exit.
        /// </summary>
        public void LaunchFirmwareUtility(string[] cmdLine)
        {
            var args = CreateArguments(cmdLine);

            _process = new Process {StartInfo = {FileName = cmdLine[1], Arguments = args}};
            _process.Start();
        }

        private static string CreateArguments(string[] cmdLine)
        {
            // The parts are joined unquoted, so an element containing a space becomes several
            // arguments. Example: { "RunFirmwareUtility", "fw.exe", "a", "b", "c", "d", "e" }
            // gives "/silent a b c d e". At least seven elements are needed.
            return "/silent " + cmdLine[2] + " " + cmdLine[3] + " " + cmdLine[4] + " " + cmdLine[5] + " " + cmdLine[6];
        }

        public void SendCmdGetConfigTable()
        {
            // The buffer is reset and the handler hooked before the command is sent, so no reply
            // fragment is missed or mixed with an earlier table.
            _configTable = String.Empty;
            _pelsaraEthernetCommunication.ConfigTableFragmentReceived += ConfigTableFragmentReceived;
            SendFirmwareCommand(PelsaRaFirmwareCommands.UploadConfigTable);
        }
    }
}
