using System.Threading;
using Torsano.Elan.CommandClient;
using Xunit;

namespace FirmwareUtilityHelper.Tests
{
    /// <summary>FirmwareHelper against the instrument stand-in: its replies parsed.</summary>
    [Collection(InstrumentPorts.Name)]
    public class InstrumentTests
    {
        /// <summary>
        /// This is a timeout in milliseconds for both SpinWait.SpinUntil and
        /// ManualResetEventSlim.Wait; either returns false once it runs out.
        /// </summary>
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
                // The handler must be attached before the request is sent, or a fast reply could
                // arrive with nobody listening; the event lets the test thread block until the
                // table is stored.
                helper.ConfigTableRecv += (sender, e) => { table = e.Value; received.Set(); };
                helper.Connect("127.0.0.1");
                // The client connects on a pool thread, which comes late once this process holds the link monitors of
                // the clients before it; the program itself runs once a process.
                Assert.True(SpinWait.SpinUntil(() => helper.IsConnected, Wait));

                helper.SendCmdGetConfigTable();

                Assert.True(received.Wait(Wait));
                // Carriage returns are stripped on both sides, so the comparison ignores whether
                // the line ends come back as CRLF or LF.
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
                Assert.True(SpinWait.SpinUntil(() => helper.IsConnected, Wait));

                helper.SendFirmwareCommand(PelsaRaFirmwareCommands.GetStateTable);
                // The result of SpinUntil is not asserted; on a timeout the helper still returns
                // the empty string, and the Assert.Equal below fails.
                SpinWait.SpinUntil(() => helper.GetStateTable() != "", Wait);

                Assert.Equal("in1=0\r\nin2=3\r\n", helper.GetStateTable());
                helper.CloseConnection();
            }
        }
    }
}
