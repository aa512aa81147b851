/*
 * Exercises the firmware download program end to end. Each test lays out a scratch install with
 * Install, then either drives the program's window in this process, pumping messages until a
 * condition holds, or runs the program as a separate process and checks its exit code. Results are
 * read back from the install files, from the log the simulated instrument writes, or from the
 * commands the fixture's instrument received. That instrument lives in a collection fixture that
 * is reset before every test, and the tests of the collection run one after another.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRALAREN.FWDownload;
using InstrumentStandIn;
using Xunit;

namespace FWDownload.Tests
{
    /// <summary>Each job of the program, as its user starts it. Tests that bind the instrument's ports run in this collection.</summary>
    [Collection(Jobs.Name)]
    public class JobTests
    {
        /// <summary>
        /// These are the exit codes the program is expected to return when it runs silently.
        /// </summary>
        private const int Success = 0;
        private const int FilesMissing = 17;
        private readonly Instrument instrument;

        /// <summary>
        /// xUnit builds this class once per test, so Fresh runs before each test: the table is
        /// restored, the command list emptied and the command port seen to accept.
        /// </summary>
        public JobTests(InstrumentFixture fixture)
        {
            instrument = fixture.Fresh();
        }

        [Theory]
        [InlineData("wrong", DialogResult.None)]
        [InlineData("service", DialogResult.OK)]
        public void ServiceModeLoginTakesOnlyThePasswordOfPelsaraXml(string password, DialogResult result)
        {
            using (var install = new Install())
            using (var dialog = new ServiceModeDialog(install.Folder + "Pelsara.xml"))
            {
                // Showing the dialog creates its handle for BeginInvoke, and Button.PerformClick
                // does nothing unless the button can be selected.
                dialog.Show();
                dialog.Controls.Find("ServiceModePassword", false)[0].Text = password;
                var ok = (Button)dialog.Controls.Find("ServiceModeOK", false)[0];
                var clicked = false;
                // The click is queued instead of made directly so that it runs inside PumpUntil's
                // loop, where any modal window it opens is answered instead of blocking the test.
                dialog.BeginInvoke(new MethodInvoker(() => { ok.PerformClick(); clicked = true; }));
                Install.PumpUntil(() => clicked);
                // A wrong password leaves DialogResult at None and the dialog open; the password
                // from the install's Pelsara.xml closes it with OK.
                Assert.Equal(result, dialog.DialogResult);
            }
        }

        /// <summary>The instrument main browse dialog takes only FRE/ORE files; another kind keeps the dialog open.</summary>
        [Theory]
        [InlineData("/fw/Instrument Main/fre0302", false)]
        [InlineData("/fw/Boot Code/frb0102", true)]
        public void BrowseRefusesAFileOfAnotherKind(string file, bool refused)
        {
            // The owner form supplies the handle and message loop for BeginInvoke; the file dialog
            // is never shown, only passed to the check with its file name and, in Tag, the
            // accepted kinds.
            using (var owner = new Form())
            using (var dialog = new OpenFileDialog { FileName = file, Tag = "FRE|ORE" })
            {
                owner.Show();
                var check = new System.ComponentModel.CancelEventArgs();
                var checkedFile = false;
                // BrowseFileOk is private and static, so it is found by reflection and invoked
                // with the dialog and the event arguments; Cancel set to true is the refusal.
                var fileOk = typeof(DRALAREN.FWDownload.FWDownload).GetMethod("BrowseFileOk", BindingFlags.NonPublic | BindingFlags.Static);
                owner.BeginInvoke(new MethodInvoker(() => { fileOk.Invoke(null, new object[] { dialog, check }); checkedFile = true; }));
                Install.PumpUntil(() => checkedFile);
                Assert.Equal(refused, check.Cancel);
            }
        }

        [Fact]
        public void ConnectsAndShowsTheInstrumentsVersions()
        {
            using (var install = new Install())
            using (var window = new Window())
            {
                // The wait ends once both text boxes show text, which is taken as the sign that
                // the versions have been read.
                Install.PumpUntil(() => window.Text("QpsFpgaVersionTextBox").Length != 0 && window.Text("ConfigurationDownloadVersionTextBox").Length != 0);
                Assert.Equal(instrument.State.InstMainVersion, window.Text("CurrentInstMainFileName"));
                Assert.Equal(instrument.State.BootVersion, window.Text("CurrentBootCodeFileName"));
                Assert.Equal(instrument.State.FpgaFlashVersion + " - " + instrument.State.FpgaVersion, window.Text("CurrentFPGAFileName"));
                Assert.Equal("ICPMS-PelsaRa V2.33 281112", window.Text("ConfigurationCurrentVersionTextBox"));
                // The newest files of the install tree are offered for download.
                Assert.Equal("fre0302", window.Text("InstMainToDownloadFileName"));
                Assert.Equal("frb0102", window.Text("BootCodeToDownloadFileName"));
                Assert.True(window.Control("DownloadButton").Enabled);
            }
        }

        [Fact]
        public void DownloadSendsTheFilesThenResetsAndReadsTheVersionsAgain()
        {
            using (var install = new Install())
            {
                using (var window = new Window("/simulation", install.Simulation, "/storytest"))
                {
                    // The click is queued so the download, and any confirmation it asks for, runs
                    // inside PumpUntil's loop.
                    window.Form.BeginInvoke(new MethodInvoker(((Button)window.Control("DownloadButton")).PerformClick));
                    // Waiting first for the bar to appear and then for it to hide brackets the
                    // whole download.
                    Install.PumpUntil(() => window.Control("progressBarDownload").Visible);
                    Install.PumpUntil(() => !window.Control("progressBarDownload").Visible);
                    var progress = (XpProgressBar)window.Control("progressBarDownload");
                    Assert.Equal(progress.PositionMax, progress.Position);
                }
                // The log is read only after the window is disposed, because the simulated
                // instrument writes it when it disconnects.
                var commands = install.SimulatedCommands;
                // (.|\n)* spans the lines before the table, since . does not match a newline;
                // after that come the configuration table, instrument main, FPGA and boot code,
                // then a reset and a new version read.
                Assert.Matches("uCT \n(.|\n)*Configuration/FW-ICPMS-AutoGen.fw\n.*Instrument Main/fre0302\n.*FPGA Configuration/frp0202\n.*Boot Code/frb0102\nReset\nrFWV \n", commands);
                // The gas id snippet went into the table before it was sent.
                Assert.Contains("gasId", install.Read("FW Utility Files/Configuration/FW-ICPMS-AutoGen.fw"));
            }
        }

        [Fact]
        public void SilentDownloadsTheNewestFilesAndAnswersWithTheResult()
        {
            using (var install = new Install())
            {
                // Run waits up to two minutes for the process; /silent downloads without the
                // window and reports through the exit code.
                Assert.Equal(Success, install.Run("FWDownload.exe", "/silent", "/simulation", install.Simulation));
                Assert.Matches("Configuration/FW-ICPMS-AutoGen.fw\n.*/fre0302\n.*/frp0202\n.*/frb0102\nReset\n", install.SimulatedCommands);
            }
        }

        [Fact]
        public void SilentAnswersFilesMissingWithoutTheNewestBootCode()
        {
            using (var install = new Install())
            {
                File.Delete(install.Folder + "FW Utility Files/Boot Code/frb0102");
                // There is no /simulation here, so the program talks to the fixture's instrument
                // over its ports, and that instrument's command list shows no update was sent.
                Assert.Equal(FilesMissing, install.Run("FWDownload.exe", "/silent"));
                Assert.DoesNotContain(instrument.State.Commands, command => command.StartsWith("uPDATE"));
            }
        }

        [Fact]
        public void SilentCfgTableAddsTheGasIdAndDownloadsTheChangedTable()
        {
            using (var install = new Install())
            {
                Assert.Equal(Success, install.Run("FWDownload.exe", "/silent", "/cfgtable", "/storytest", "/simulation", install.Simulation,
                                                  "frb0102", "fre0302", "frp0202"));
                // The gas id is written into a separate upgrade copy of the table.
                Assert.Contains("gasId 1", install.Read("FW Utility Files/Configuration/FW-ICPMS-AutoGen-upgrade.fw"));
                // The line after the rS command sends the upgrade table, and a reset follows
                // directly.
                Assert.Matches("both rS \n.*FW-ICPMS-AutoGen-upgrade.fw\nReset\n", install.SimulatedCommands);
            }
        }

        [Fact]
        public void SilentCfgTableLeavesATableWithGasIdAlone()
        {
            using (var install = new Install())
            {
                // Inserting a gasId line before mPL gives the instrument a table that already has
                // a gas id.
                instrument.State.ConfigTable = instrument.State.ConfigTable.Replace("mPL", "gasId 1\r\nmPL");
                Assert.Equal(Success, install.Run("FWDownload.exe", "/silent", "/cfgtable"));
                Assert.Contains("gasId 1", install.Read("FW Utility Files/Configuration/FW-ICPMS-AutoGen-upgrade.fw"));
                // With the gas id already there nothing is updated, yet the upgrade file still
                // holds it.
                Assert.DoesNotContain(instrument.State.Commands, command => command.StartsWith("uPDATE"));
            }
        }

        [Fact]
        public void IpSettingsDownloadTheInstrumentsNewAddressAndKeepIt()
        {
            using (var install = new Install())
            {
                using (var window = new Window("/simulation", install.Simulation, "/storytest"))
                {
                    // The dialog lists this machine's adapters (stubs/Management); the simulation changes none.
                    var ipSettings = ((ToolStripMenuItem)window.Form.MainMenuStrip.Items[0]).DropDownItems[0];
                    // This Forms timer ticks on this thread while PumpUntil pumps messages, so it
                    // can fill in the dialog the menu item opens; it stops once the dialog is
                    // found, so the fields are set only once.
                    var timer = new Timer { Interval = 300 };
                    timer.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<IPSettingsDlg>().FirstOrDefault();
                        if (dialog == null)
                            return;
                        timer.Stop();
                        ((ComboBox)dialog.Controls.Find("_networkAdapterComboBox", true)[0]).SelectedIndex = 0;
                        dialog.Controls.Find("_instThirdOctet", true)[0].Text = "5";
                        dialog.Controls.Find("_instFourthOctet", true)[0].Text = "7";
                        dialog.BeginInvoke(new MethodInvoker(() => ((Button)dialog.Controls.Find("_okButton", true)[0]).PerformClick()));
                    };
                    timer.Start();
                    var closed = false;
                    // closed turns true only when the menu handler returns, after the dialog has
                    // been answered.
                    window.Form.BeginInvoke(new MethodInvoker(() => { ipSettings.PerformClick(); closed = true; }));
                    Install.PumpUntil(() => closed && !window.Running);
                }
                // Carriage returns are dropped so the expected text holds with either line ending.
                Assert.Equal("<?xml version=\"1.0\"?>\n<PelsaRa>\n  <network>\n    <ip_address>192.168.5.7</ip_address>\n  </network>\n</PelsaRa>",
                             install.Read("MDC_Pelsara.xml").Replace("\r", ""));
                Assert.Contains("MDC_Pelsara.xml\nReset\n", install.SimulatedCommands);
                Assert.Contains("<EthernetInstrumentIP>192.168.5.7</EthernetInstrumentIP>", install.Read("Pelsara.xml"));
            }
        }

        [Fact]
        public void HardwareSettingsWriteConfigDatAndRebuildTheTable()
        {
            using (var install = new Install())
            using (var window = new Window("/simulation", install.Simulation, "/storytest"))
            {
                // The starting table has MKi 16384; after the dialog the value is expected to be
                // 0.
                Assert.Contains("MKi 16384", install.Read("FW Utility Files/Configuration/FW-ICPMS-AutoGen.fw"));
                var settings = window.Form.MainMenuStrip.Items[0] as ToolStripMenuItem;
                var opened = false;
                // This timer is not stopped in its own tick, so opened keeps it from acting on the
                // dialog a second time; it is stopped after the wait.
                var timer = new Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        var dialog = form as HardwareConfigDialog;
                        if (dialog == null || opened)
                            continue;
                        opened = true;
                        ((CheckBox)dialog.Controls.Find("makeupGas_MfcInstalled", true)[0]).Checked = true;
                        // Apply is queued on the dialog so the click runs after the tick handler
                        // has returned.
                        dialog.BeginInvoke(new MethodInvoker(() => ((Button)dialog.Controls.Find("HwConfigApplyBtn", true)[0]).PerformClick()));
                    }
                };
                timer.Start();
                var closed = false;
                window.Form.BeginInvoke(new MethodInvoker(() => { settings.DropDownItems[1].PerformClick(); closed = true; }));
                Install.PumpUntil(() => closed);
                timer.Stop();

                // Turning on the makeup gas MFC writes MakeupGas=1 to config.dat and rebuilds the
                // table with the new MKi value.
                Assert.Contains("MakeupGas=1", install.Read("config.dat"));
                Assert.Contains("MKi 0", install.Read("FW Utility Files/Configuration/FW-ICPMS-AutoGen.fw"));
            }
        }

        [Fact]
        public void InstallerCommandsStartThisProgram()
        {
            using (var install = new Install())
            {
                var fwDownload = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "FWDownload.exe");
                // RunFirmwareUtility passes /silent and five arguments, and answers the program's exit code.
                Assert.Equal(Success, install.Run("FirmwareUtilityHelper.exe", "RunFirmwareUtility", fwDownload, "/simulation", install.Simulation, "-", "-", "-"));
                // The helper also writes the code to ReturnCode.txt in its working folder, which
                // Run sets to the install folder.
                Assert.Equal("0", install.Read("ReturnCode.txt").Trim());
            }
        }
    }

    /// <summary>
    /// Test classes marked with this name share one InstrumentFixture and, being one collection,
    /// never run in parallel with each other.
    /// </summary>
    [CollectionDefinition(Name)]
    public class Jobs : ICollectionFixture<InstrumentFixture>
    {
        public const string Name = "Instrument ports";
    }

    /// <summary>
    /// The instrument stand-in on 127.0.0.1 (ports 1024 and 21), started once for the collection: a listener
    /// closed and opened again on the same port can still take connections meant for the new one.
    /// </summary>
    public sealed class InstrumentFixture : IDisposable
    {
        private readonly Instrument _instrument = new Instrument(Path.Combine(Path.GetTempPath(), "fwd-instrument-" + Guid.NewGuid().ToString("N"))) { ResetDelay = 500 };
        private readonly string _configTable;

        public InstrumentFixture()
        {
            _instrument.Start();
            // The table is captured right after start so that Fresh can put it back after a test
            // edits it.
            _configTable = _instrument.State.ConfigTable;
        }

        /// <summary>The instrument with its first config table and no commands yet.</summary>
        internal Instrument Fresh()
        {
            // The restore and the clear happen under a lock on State, so code locking the same
            // object sees both together.
            lock (_instrument.State)
            {
                _instrument.State.ConfigTable = _configTable;
                _instrument.State.Commands.Clear();
            }
            // A reset that an earlier test started keeps the command port closed for a moment.
            Install.PumpUntil(() =>
            {
                try
                {
                    // A connection to the command port that succeeds, and is disposed at once,
                    // shows the port accepts again; a refused one returns false, and the loop
                    // retries until its 60-second limit.
                    using (new System.Net.Sockets.TcpClient(_instrument.Address.ToString(), _instrument.CommandPort))
                        return true;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    return false;
                }
            });
            return _instrument;
        }

        public void Dispose()
        {
            _instrument.Stop();
            Directory.Delete(_instrument.UploadFolder, true);
        }
    }
}
