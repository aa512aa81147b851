/*
 * Runs firmware download, reset and IP change action sequences over a real connection to an
 * Instrument server started in a fresh temporary folder for each test. It then checks the
 * sequence's result, the updates it raised and the server's recorded State. The constructor starts
 * the server, connects, and waits up to ten seconds for a successful ConnectionCompleted; Dispose
 * disconnects, stops the server and deletes the folder. Run starts a sequence and blocks until
 * Finished, and the server's State is read only while it is locked. The shared collection keeps
 * these tests from running alongside PelsaraXmlWriterTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using DRALAREN.PelsaRa.PelsaRaSettings;
using InstrumentStandIn;
using Torsano.Elan.Actions;
using Torsano.Elan.CommandClient;
using Xunit;

namespace Actions.Tests
{
    /// <summary>
    /// Sequences run against the instrument stand-in on 127.0.0.1 (command port 1024, FTP 21).
    /// File paths are given in the program's backslash form, so these tests need MONO_IOMAP=all.
    /// </summary>
    [Collection("Instrument")]
    public class ActionSequenceTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test instance keeps each test's files and server folder apart.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "actions-" + Guid.NewGuid().ToString("N"));
        private readonly Instrument _instrument;
        private readonly PelsaraEthernetCommunication _communication;
        /// <summary>
        /// Collects every Update from every sequence run in this test; the assertions filter it by
        /// argument type.
        /// </summary>
        private readonly List<EventArgs> _updates = new List<EventArgs>();

        public ActionSequenceTests()
        {
            Directory.CreateDirectory(_folder);
            _instrument = new Instrument(Path.Combine(_folder, "instrument"));
            _instrument.Start();

            _communication = new PelsaraEthernetCommunication("127.0.0.1");
            var connected = new ManualResetEvent(false);
            // Only a successful connection sets the event; a failed one leaves it unset, so the
            // assertion below fails after ten seconds.
            _communication.ConnectionCompleted += (sender, e) => { if (e.Value) connected.Set(); };
            _communication.ConnectToServer();
            Assert.True(connected.WaitOne(10000));
        }

        public void Dispose()
        {
            _communication.DisconnectFromServer();
            _instrument.Stop();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Writes the file only when content is given, so a null content names a file that does not
        /// exist; the returned path uses backslashes.
        /// </summary>
        private string WindowsPath(string name, string content)
        {
            var path = Path.Combine(_folder, name);
            if (content != null)
                File.WriteAllText(path, content);
            return path.Replace('/', '\\');
        }

        private ActionResultStringEventArgs Run(ActionSequence sequence)
        {
            ActionResultStringEventArgs result = null;
            var finished = new ManualResetEvent(false);
            // The handlers are attached before Start, so no update or result raised early is lost.
            sequence.Update += (sender, e) => _updates.Add(e);
            sequence.Finished += (sender, e) => { result = e; finished.Set(); };
            sequence.Start();
            // The wait is the sequence's own Timeout, read as seconds, plus ten seconds of slack;
            // if Finished never comes, the assertion fails instead of returning null.
            Assert.True(finished.WaitOne(TimeSpan.FromSeconds(sequence.Timeout + 10)));
            return result;
        }

        [Fact]
        public void DownloadedTableIsInstalledByTheReset()
        {
            // The exact text, including the CRLF line ends, must come back unchanged as the
            // server's ConfigTable.
            const string table = "; Config ICPMS-PelsaRa 087 V2.40 010126\r\nMKi 1\r\n";
            var config = WindowsPath("fw-icpms-test.fw", table);

            var result = Run(new FwDownloadProcActionSequence(new List<IAction>
                {
                    new FWDownloadProc(_communication, new List<IFirmwareFileType> { new ConfigFirmwareFile(config), new InstMainFirmwareFile("") }),
                    new FWReset(_communication, new FakeNetworkAdapter("", ""))
                }));

            Assert.Equal(ActionResultType.Success, result.ResultType);
            Assert.Equal("The firmware download completed successfully.", result.StringValue);
            // Exactly one IntEventArgs update is expected in a successful run, and its value must
            // be 20.
            Assert.Equal(20, _updates.OfType<IntEventArgs>().Single().Value);
            lock (_instrument.State)
            {
                // The server records only the file name as installed, not the folder it was read
                // from.
                Assert.Equal(new[] { "fw-icpms-test.fw" }, _instrument.State.Installed);
                Assert.Equal(table, _instrument.State.ConfigTable);
            }
            // The connection must be up again once the reset step has finished.
            Assert.True(_communication.Connected);
        }

        [Fact]
        public void AFileTheInstrumentNeverReceivedTimesOutAndEndsTheSequence()
        {
            // No content is given, so this file is never written and the server cannot get it.
            var missing = WindowsPath("fw-icpms-missing.fw", null);

            var result = Run(new FwDownloadProcActionSequence(new List<IAction>
                {
                    new FWDownloadProc(_communication, new List<IFirmwareFileType> { new ConfigFirmwareFile(missing) }),
                    new FWReset(_communication, new FakeNetworkAdapter("", ""))
                }));

            Assert.Equal(ActionResultType.TimeoutConfig, result.ResultType);
            // The exact type check counts only plain EventArgs updates and leaves out derived ones
            // such as IntEventArgs; twenty are expected.
            Assert.Equal(20, _updates.Count(update => update.GetType() == typeof(EventArgs)));
            lock (_instrument.State)
            {
                // Resets staying at 0 shows that the timeout ended the sequence before the reset
                // step reached the server.
                Assert.Equal(0, _instrument.State.Resets);
                // A file that could not be uploaded is not named for installing.
                Assert.DoesNotContain(_instrument.State.Commands, command => command.StartsWith("uPDATE"));
            }
        }

        [Fact]
        public void AnInstrumentThatRefusesTheReconnectionFailsTheReset()
        {
            // With the server's ResetDelay raised to 10000, the reset step alone reports
            // FailReset.
            _instrument.ResetDelay = 10000;

            var result = Run(new FwDownloadProcActionSequence(new List<IAction> { new FWReset(_communication, new FakeNetworkAdapter("", "")) }));

            Assert.Equal(ActionResultType.FailReset, result.ResultType);
        }

        [Fact]
        public void IpChangeReconnectsToTheNewAddressAndStoresIt()
        {
            // Loads a settings file holding the old address into the process-wide writer, which
            // IpChange is given below and whose file is read back at the end.
            var pelsaraXml = Path.Combine(_folder, PelsaraXmlWriter.PelsaraXmlFileName);
            File.WriteAllText(pelsaraXml, "<PelsaRaSettings><EthernetInstrumentIP>127.0.0.1</EthernetInstrumentIP></PelsaRaSettings>");
            Assert.True(PelsaraXmlWriter.Instance.Deserialize(pelsaraXml));
            var mdcXml = WindowsPath("MDC_Pelsara.xml", "<PelsaRa><network><ip_address>127.0.0.2</ip_address></network></PelsaRa>");
            // The instrument comes back from its reset on the address of the downloaded xml.
            _instrument.Address = IPAddress.Parse("127.0.0.2");

            var result = Run(new IpChangeActionSequence(new List<IAction>
                {
                    new FWDownloadProc(_communication, new List<IFirmwareFileType> { new XmlFirmwareFile(mdcXml) }),
                    new IpChange(_communication, new FakeNetworkAdapter("Loopback", "127.0.0.3"), "127.0.0.2", PelsaraXmlWriter.Instance)
                }));

            Assert.Equal(ActionResultType.Success, result.ResultType);
            Assert.Equal("127.0.0.2", _communication.InstrumentIpAddress);
            Assert.Equal("127.0.0.2", XDocument.Load(pelsaraXml).Root.Element("EthernetInstrumentIP").Value);
        }
    }
}
