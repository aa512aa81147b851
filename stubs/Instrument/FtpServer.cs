// Stand-in for the instrument's FTP server (see Instrument.cs): the part of FTP that a firmware upload uses
// (login, binary type, passive mode, STOR), storing each upload in one folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace InstrumentStandIn
{
    public class FtpServer
    {
        private readonly IPAddress _address;
        private readonly int _port;
        private readonly string _folder;
        private readonly Action<string> _uploaded;
        private TcpListener _listener;
        private readonly System.Collections.Generic.List<Socket> _clients = new System.Collections.Generic.List<Socket>();

        public FtpServer(IPAddress address, int port, string folder, Action<string> uploaded)
        {
            _address = address;
            _port = port;
            _folder = folder;
            _uploaded = uploaded;
        }

        public void Start()
        {
            _listener = new TcpListener(_address, _port);
            _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _listener.Start();
            var listener = _listener;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = listener.AcceptTcpClient();
                        lock (_clients)
                            _clients.Add(client.Client);
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            if (_listener != null)
                _listener.Stop();
            _listener = null;
            lock (_clients)
            {
                foreach (var client in _clients)
                    Instrument.Drop(client);
                _clients.Clear();
            }
        }

        private void Serve(TcpClient client)
        {
            var socket = client.Client;
            TcpListener passive = null;
            try
            {
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    writer.WriteLine("220 Instrument FTP ready");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        var space = line.IndexOf(' ');
                        var verb = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                        var argument = space < 0 ? "" : line.Substring(space + 1);
                        switch (verb)
                        {
                            case "USER":
                                writer.WriteLine("331 Password required");
                                break;
                            case "PASS":
                                writer.WriteLine("230 Logged in");
                                break;
                            case "SYST":
                                writer.WriteLine("215 UNIX Type: L8");
                                break;
                            case "PWD":
                                writer.WriteLine("257 \"/\" is the current directory");
                                break;
                            case "CWD":
                            // CWD, TYPE and OPTS get 200 but change nothing, unlike an FTP server,
                            // where CWD changes the directory and TYPE sets the transfer mode.
                            // Here every upload is stored byte for byte in the one folder.
                            case "TYPE":
                            case "OPTS":
                            case "NOOP":
                                writer.WriteLine("200 OK");
                                break;
                            case "PASV":
                                if (passive != null)
                                    passive.Stop();
                                passive = new TcpListener(_address, 0);
                                passive.Start();
                                var port = ((IPEndPoint)passive.LocalEndpoint).Port;
                                writer.WriteLine("227 Entering Passive Mode (" + _address.ToString().Replace('.', ',') + "," + (port >> 8) + "," + (port & 255) + ")");
                                break;
                            case "STOR":
                                if (passive == null)
                                {
                                    writer.WriteLine("425 Use PASV first");
                                    break;
                                }
                                var name = Path.GetFileName(Uri.UnescapeDataString(argument.Replace('\\', '/')));
                                writer.WriteLine("150 Ready to receive " + name);
                                using (var data = passive.AcceptTcpClient())
                                using (var file = File.Create(Path.Combine(_folder, name)))
                                    data.GetStream().CopyTo(file);
                                passive.Stop();
                                passive = null;
                                _uploaded(name);
                                writer.WriteLine("226 Transfer complete");
                                break;
                            case "QUIT":
                                writer.WriteLine("221 Bye");
                                // The client closes first, so the port is left with no TIME_WAIT.
                                while (reader.ReadLine() != null)
                                {
                                }
                                return;
                            default:
                                writer.WriteLine("502 Not implemented");
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The client went away.
            }
            finally
            {
                if (passive != null)
                    passive.Stop();
                lock (_clients)
                    _clients.Remove(socket);
            }
        }
    }
}
