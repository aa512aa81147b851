// Stand-in for the instrument (see Instrument.cs), as a console program:
//   mono Instrument.exe [--folder DIR] [--config-table FILE] [--state-table FILE] [--versions "boot main fpga flash"]
//                       [--command-port 1024] [--ftp-port 21] [--reset-delay MS]
// It listens on 127.0.0.1 until it is stopped (Ctrl+C or kill), printing each command, upload and reset.
using System;
using System.IO;
using System.Threading;

namespace InstrumentStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new System.Collections.Generic.Dictionary<string, string>();
            for (var i = 0; i + 1 < args.Length; i += 2)
                options[args[i]] = args[i + 1];
            string value;
            var instrument = new Instrument(options.TryGetValue("--folder", out value) ? value : "instrument-files");
            if (options.TryGetValue("--config-table", out value))
                instrument.State.ConfigTable = File.ReadAllText(value);
            if (options.TryGetValue("--state-table", out value))
                instrument.State.StateTable = File.ReadAllText(value);
            if (options.TryGetValue("--versions", out value))
            {
                var versions = value.Split(' ');
                instrument.State.BootVersion = versions[0];
                instrument.State.InstMainVersion = versions[1];
                instrument.State.FpgaVersion = versions[2];
                instrument.State.FpgaFlashVersion = versions[3];
            }
            if (options.TryGetValue("--command-port", out value))
                instrument.CommandPort = int.Parse(value);
            if (options.TryGetValue("--ftp-port", out value))
                instrument.FtpPort = int.Parse(value);
            if (options.TryGetValue("--reset-delay", out value))
                instrument.ResetDelay = int.Parse(value);

            instrument.Log += text => Console.WriteLine(text);
            instrument.Start();
            Console.WriteLine("instrument on {0}: commands port {1}, FTP port {2}, uploads in {3}",
                              instrument.Address, instrument.CommandPort, instrument.FtpPort, instrument.UploadFolder);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
