// Stand-in for the ICP-MS instrument that 009 (FirmwareUtilityHelper), 013 (FWDownload) and 016 (CommandClient) talk
// to: the command port (1024) with 016's packet format, and the FTP server that firmware files are uploaded to.
// Answers are worked out from the InstrumentState it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FileOperations;

namespace InstrumentStandIn
{
    /// <summary>
    /// The instrument on 127.0.0.1. Start() opens the command port and the FTP port, Stop() closes them.
    /// Commands: "rFWV " firmware versions (FWV), "rXV " DC FPGA versions (XV), "uCT " config table in one packet
    /// (CT), "both rS " state table (ST), "uPDATE name " marks an uploaded file for installing (DOK, or EW
    /// when no such file was uploaded), "rESET " drops the connections, stays away for ResetDelay ms,
    /// installs the marked files and listens again. Other commands get EW.
    /// </summary>
    public class Instrument : IDisposable
    {
        public IPAddress Address = IPAddress.Loopback;
        public int CommandPort = 1024;
        public int FtpPort = 21;
        public int ResetDelay = 1500;
        public readonly string UploadFolder;
        public readonly InstrumentState State = new InstrumentState();
        /// <summary>Each command received and each reset, for a console to print.</summary>
        public event Action<string> Log;

        private readonly List<Socket> _clients = new List<Socket>();
        private TcpListener _listener;
        private FtpServer _ftp;
        private volatile bool _running;

        public Instrument(string uploadFolder)
        {
            UploadFolder = Path.GetFullPath(uploadFolder);
        }

        public void Start()
        {
            Directory.CreateDirectory(UploadFolder);
            _running = true;
            _ftp = new FtpServer(Address, FtpPort, UploadFolder, FileUploaded);
            _ftp.Start();
            Listen();
        }

        public void Stop()
        {
            lock (_clients)
                _running = false;
            if (_ftp != null)
                _ftp.Stop();
            _ftp = null;
            CloseCommandPort();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            // ReuseAddress lets a new instrument bind while connections of an earlier one wait out TIME_WAIT.
            var listener = new TcpListener(Address, CommandPort);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            _listener = listener;
            new Thread(() => Accept(listener)) { IsBackground = true }.Start();
        }

        private void CloseCommandPort()
        {
            lock (_clients)
            {
                if (_listener != null)
                    _listener.Stop();
                _listener = null;
                foreach (var client in _clients)
                    Drop(client);
                _clients.Clear();
            }
        }

        /// <summary>Closes with a reset, leaving no TIME_WAIT that would keep the port from being bound again.</summary>
        internal static void Drop(Socket socket)
        {
            try
            {
                socket.LingerState = new LingerOption(true, 0);
            }
            catch (Exception)
            {
                // Already closed.
            }
            socket.Close();
        }

        private void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptSocket();
                    lock (_clients)
                        _clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Serve(Socket client)
        {
            try
            {
                using (var stream = new NetworkStream(client, true))
                {
                    var header = new byte[20];
                    while (ReadFully(stream, header))
                    {
                        var body = new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 16))];
                        if (!ReadFully(stream, body))
                            break;
                        Answer(stream, Encoding.ASCII.GetString(body));
                    }
                }
            }
            catch (Exception)
            {
                // The connection was dropped (client gone, reset or Stop).
            }
            lock (_clients)
                _clients.Remove(client);
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            var read = 0;
            while (read < buffer.Length)
            {
                var n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        private void Answer(Stream stream, string command)
        {
            OnLog("command: " + command.TrimEnd());
            var words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length == 0 ? "" : words[words.Length > 1 && words[0] == "both" ? 1 : 0];
            lock (State)
            {
                State.Commands.Add(command);
                switch (verb)
                {
                    case "rFWV":
                        Send(stream, " FWV", State.BootVersion + " " + State.InstMainVersion + " " + State.FpgaVersion + " " + State.FpgaFlashVersion);
                        break;
                    case "rXV":
                        Send(stream, "  XV", State.DcFpgaVersions);
                        break;
                    case "uCT":
                        Send(stream, "  CT", State.ConfigTable);
                        break;
                    case "rS":
                        Send(stream, "  ST", State.StateTable);
                        break;
                    case "uPDATE":
                        if (words.Length > 1 && State.Uploaded.Contains(words[1]))
                        {
                            State.PendingUpdates.Add(words[1]);
                            Send(stream, " DOK", words[1]);
                        }
                        else
                            Send(stream, "  EW", "no uploaded file " + (words.Length > 1 ? words[1] : ""));
                        break;
                    case "rESET":
                        new Thread(Reset) { IsBackground = true }.Start();
                        break;
                    case "":
                        break;
                    default:
                        Send(stream, "  EW", "unknown command " + verb);
                        break;
                }
            }
        }

        private static void Send(Stream stream, string type, string text)
        {
            var body = Encoding.ASCII.GetBytes(text);
            var packet = new byte[20 + body.Length];
            packet[0] = 0x80;
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length + 8)).CopyTo(packet, 4);
            Encoding.ASCII.GetBytes(type).CopyTo(packet, 12);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length)).CopyTo(packet, 16);
            body.CopyTo(packet, 20);
            stream.Write(packet, 0, packet.Length);
        }

        /// <summary>The reboot: connections drop, the port is closed for ResetDelay, the marked files are installed.</summary>
        private void Reset()
        {
            OnLog("reset");
            CloseCommandPort();
            Thread.Sleep(ResetDelay);
            lock (State)
            {
                foreach (var name in State.PendingUpdates)
                    Install(name);
                State.PendingUpdates.Clear();
                State.Resets++;
            }
            lock (_clients)
                if (_running)
                    Listen();
            OnLog("listening again");
        }

        private void Install(string name)
        {
            var version = Path.GetFileNameWithoutExtension(name);
            if (FirmwareFileLogic.IsConfigFile(name))
                State.ConfigTable = File.ReadAllText(Path.Combine(UploadFolder, name));
            else if (FirmwareFileLogic.IsBootCodeFile(name))
                State.BootVersion = version;
            else if (FirmwareFileLogic.IsInstMainFile(name))
                State.InstMainVersion = version;
            else if (FirmwareFileLogic.IsFpgaFile(name))
                State.FpgaVersion = State.FpgaFlashVersion = version;
            State.Installed.Add(name);
        }

        private void FileUploaded(string name)
        {
            OnLog("uploaded: " + name);
            lock (State)
                State.Uploaded.Add(name);
        }

        private void OnLog(string text)
        {
            var log = Log;
            if (log != null)
                log(text);
        }
    }
}
