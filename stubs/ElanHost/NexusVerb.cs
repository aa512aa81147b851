// Stand-in for the native instrument application's part in the Nexus remote commands: it starts
// CUNexus (022) and answers each command that reaches it with a NexusResponse.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Torsano.Elan.MNexusLayer;

namespace ElanHost
{
    /// <summary>
    /// Verb "nexus [diagnostics]": starts the Nexus server and serves until Ctrl+C.
    /// With "diagnostics" the MNexus diagnostics window opens too.
    /// </summary>
    internal static class NexusVerb
    {
        public static int Run(string[] args)
        {
            bool diagnostics = Array.IndexOf(args, "diagnostics") >= 0;
            using (NexusHost host = new NexusHost(Console.Out))
            {
                host.Start(diagnostics);
                Console.WriteLine("Nexus server on http://127.0.0.1:1234/TerrapinConnectionHelper.soap, Ctrl+C ends.");
                if (diagnostics)
                {
                    Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; Application.Exit(); };
                    Application.Run();
                }
                else
                {
                    ManualResetEvent stop = new ManualResetEvent(false);
                    Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; stop.Set(); };
                    stop.WaitOne();
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// The host's side of CUNexus: hands it the application object, takes the commands that
    /// CUNexus passes on to the application, and answers each through MNexus.ElanResponse.
    /// </summary>
    public unsafe class NexusHost : IDisposable
    {
        private readonly TextWriter output;
        private CUNexus nexus;
        private IntPtr application;

        public NexusHost(TextWriter output)
        {
            this.output = TextWriter.Synchronized(output);
        }

        public void Start(bool diagnostics)
        {
            MNexus.Instance.UseDiagnostics = diagnostics;
            Module1.NexusCommandHandler = Answer;
            application = Marshal.AllocHGlobal(sizeof(CPKIWrap));
            ((CPKIWrap*)application)->Id = 1;
            nexus = new CUNexus();
            nexus.Init((CPKIWrap*)application);
        }

        private void Answer(IntPtr app, string command)
        {
            NexusCommandType cmd;
            try
            {
                cmd = XMLSerialHelper.DeserializeNexusCommand(command);
            }
            catch (InvalidOperationException e)
            {
                output.WriteLine("unreadable command: " + e.Message);
                return;
            }
            int type = cmd.CommandHeader == null ? 0 : cmd.CommandHeader.Type;
            output.WriteLine("command type={0} ({1}) {2}", type, (EnumCommandType)type,
                cmd.CommandHeader == null ? "" : cmd.CommandHeader.Description);

            NexusResponseType rsp = new NexusResponseType();
            rsp.ResponseHeader = new ResponseHeaderType();
            rsp.ResponseHeader.Type = (int)EnumResponseType.rspAcknowledgement;
            rsp.ResponseHeader.Version = NexusDefines.currentXMLVersion;
            rsp.ResponseHeader.Description = "Acknowledgement";
            rsp.CmdAcknowledgementData = new CmdAcknowledgementDataType();
            rsp.CmdAcknowledgementData.AcknowledgeCmdType = type;
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(NexusResponseType)).Serialize(writer, rsp);
            MNexus.Instance.ElanResponse(writer.ToString());
            output.WriteLine("response acknowledges type={0}", type);
        }

        public void Dispose()
        {
            if (nexus != null)
            {
                nexus.Dispose();
                nexus = null;
                Marshal.FreeHGlobal(application);
            }
            Module1.NexusCommandHandler = null;
        }
    }
}
