using System.IO;
using System.Threading;
using Torsano.Elan.CommandClient;
using Xunit;

namespace FirmwareUtilityHelper.Tests
{
    /// <summary>FirmwareHelper and 016's client against the instrument stand-in: replies parsed, files uploaded, reset.</summary>
    [Collection(InstrumentPorts.Name)]
    public class InstrumentTests
    {
        private const int Wait = 5000;

        [Fact]
        public void TheConfigTableIsGatheredUpToTheLastLine()
        {
            using (var installer = new Installer())
            using (var instrument = InstrumentPorts.Start(installer.PathOf("instrument")))
            {
                var helper = new FirmwareHelper();
                string table = null;
                var received = new ManualResetEventSlim();
                helper.ConfigTableRecv += (sender, e) => { table = e.Value; received.Set(); };
                helper.Connect("127.0.0.1");
                Thread.Sleep(1000);

                helper.SendCmdGetConfigTable();

                Assert.True(received.Wait(Wait));
                Assert.Equal(instrument.State.ConfigTable.Replace("\r", ""), table.Replace("\r", ""));
                helper.CloseConnection();
            }
        }

        [Fact]
        public void TheStateTableReplyReachesTheHelper()
        {
            using (var installer = new Installer())
            using (var instrument = InstrumentPorts.Start(installer.PathOf("instrument")))
            {
                instrument.State.StateTable = "in1=0\r\nin2=3\r\n";
                var helper = new FirmwareHelper();
                helper.Connect("127.0.0.1");
                Thread.Sleep(1000);

                helper.SendFirmwareCommand(PelsaRaFirmwareCommands.GetStateTable);
                Thread.Sleep(1000);

                Assert.Equal("in1=0\r\nin2=3\r\n", helper.GetStateTable());
                helper.CloseConnection();
            }
        }

        [Fact]
        public void AnUploadedFirmwareRunsAfterResetAndReconnect()
        {
            using (var installer = new Installer())
            using (var instrument = InstrumentPorts.Start(installer.PathOf("instrument")))
            {
                installer.Write("fre0302.bin", "main firmware");
                var client = new PelsaraEthernetCommunication("127.0.0.1");
                var connected = new ManualResetEventSlim();
                var downloaded = new ManualResetEventSlim();
                var reconnected = new ManualResetEventSlim();
                var versions = new ManualResetEventSlim();
                string mainVersion = null;
                client.ConnectionCompleted += (sender, e) => { if (e.Value) connected.Set(); };
                client.FirmwareFileDownloadComplete += (sender, e) => downloaded.Set();
                client.ReconnectionCompleted += (sender, e) => { if (e.ResultType == ActionResultType.Success) reconnected.Set(); };
                client.FirmwareVersionReceived += (sender, e) => { mainVersion = e.InstMainVer; versions.Set(); };
                client.ConnectToServer();
                Assert.True(connected.Wait(Wait));

                client.DownloadFirmwareFile("fre0302.bin");
                Assert.True(downloaded.Wait(Wait));
                Assert.Equal("main firmware", File.ReadAllText(Path.Combine(instrument.UploadFolder, "fre0302.bin")));

                client.ResetFirmware();
                Thread.Sleep(instrument.ResetDelay * 2);
                client.Reconnect("127.0.0.1");
                Assert.True(reconnected.Wait(Wait));
                client.SendCommand(PelsaRaFirmwareCommands.ReadFirmwareVersion);

                Assert.True(versions.Wait(Wait));
                Assert.Equal("fre0302", mainVersion);
                client.DisconnectFromServer();
            }
        }
    }
}
