/*
 * Drives a firmware update of a connected instrument. It can run as an interactive window, or in a
 * silent command-line mode that picks files and downloads them on its own. The constructor opens
 * the connection, and each reply handler sends the next query in a fixed chain: firmware versions,
 * then FPGA versions when the main firmware is not Orion, then the configuration table, then the
 * state table. After the state table arrives, the UI mode fills in the newest local files to
 * download, while the silent mode chooses files and starts the download at once. Downloads and IP
 * changes run as action sequences on an ActionRunner, whose Update and Finished events drive the
 * progress bar, re-read the versions or end the silent run with a result code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using CommonControls;
using FileOperations;

using Torsano.Elan.Actions;
using Torsano.Elan.CommandClient;
using CommandClientXmlReader = Torsano.Elan.CommandClient.XmlReader;


using DRALAREN.PelsaRa.HardwareConfiguration;
using DRALAREN.PelsaRa.PelsaRaSettings;
using IAction = Torsano.Elan.Actions.IAction;

namespace DRALAREN.FWDownload
{
    public class FWDownload : Form
    {
        /// <summary>
        /// The only channel to the instrument: the real Ethernet client, or a simulated one fed
        /// from an XML file when "/simulation" is on the command line. Each query and reply event
        /// in the chain goes through it.
        /// </summary>
        private readonly IFirmwareCommunication _firmwareCommunication;
        /// <summary>
        /// Program directory from the registry, always ending in a backslash, so the relative paths
        /// below can be joined onto it by plain string concatenation.
        /// </summary>
        private readonly string _pelsaraInstalledDirectory;

        #region directory paths

        /// <summary>
        /// These folders are relative to _pelsaraInstalledDirectory. DownloaderDirectory ends in a
        /// backslash because the file pattern is appended to it directly.
        /// </summary>
        private const string BootCodeDirectory = "FW Utility Files\\Boot Code";
        private const string ConfigurationDirectory = "FW Utility Files\\Configuration";
        private const string FpgaConfigDirectory = "FW Utility Files\\FPGA Configuration";
        private const string InstMainDirectory = "FW Utility Files\\Instrument Main";
        private const string DownloaderDirectory = "FW Utility Files\\Downloader\\";
        /// <summary>
        /// Snippet merged into a configuration table that has no gas id entries;
        /// EnsureGasIdCfgTable reads it in both interactive and silent use.
        /// </summary>
        private const string UpgradeSnippetFilename = "Hardware Configuration\\Freedom Configuration Table\\GasIdUpgradeSnippet.snp";
        /// <summary>
        /// In "/cfgtable" silent mode, the instrument's current configuration table is rebuilt here
        /// from the uploaded fragments, upgraded, then downloaded back.
        /// </summary>
        private const string UpgradedCfgTableFile = "FW Utility Files\\Configuration\\FW-ICPMS-AutoGen-upgrade.fw";
        private const string AutoGenCfgTableFile = "FW-ICPMS-AutoGen.fw";

        #endregion directory paths

        #region xml file name with ip address

        /// <summary>
        /// Written by CreateXmlFileToDownload with the new instrument address, then downloaded as
        /// the first step of an IP change.
        /// </summary>
        private const string MdcPelsara = "MDC_Pelsara.xml";
        /// <summary>
        /// Any command-line entry containing this text is taken as the instrument address and
        /// overrides the EthernetInstrumentIP node in the settings XML.
        /// </summary>
        private const string IpAddressPart = "192.168";

        #endregion xml file name with ip address

        #region story test parameters

        /// <summary>
        /// Switches are matched as substrings of lowered entries, so "/SILENT" or "x/silent" both
        /// count.
        /// </summary>
        private const string Simulation = "/simulation";
        private const string Silent = "/silent";
        private const string Storytest = "/storytest";
        private const string CfgTable = "/cfgtable";

        #endregion story test parameters

        //must be false unless action runner, and as such the UI is showing
        private bool _silentMode = false;
        /// <summary>
        /// Stays Unknown in UI mode; silent mode sets it to Success, FilesMissing, PingFailed or
        /// the runner's result before Shutdown, and DownloadResult exposes it as an int.
        /// </summary>
        private ActionResultType _actionResult;
        private readonly ActionRunner _actionRunner = new ActionRunner();
        /// <summary>
        /// Assigned only in silent mode and read only by the silent-mode file lookups, which run
        /// only when _silentMode is set.
        /// </summary>
        private readonly string[] _cmdLine;
        private readonly bool _simulation;
        /// <summary>
        /// Full path of the boot code to download; "" until chosen, and an empty or missing path
        /// shows up in ListMissingFiles.
        /// </summary>
        private string _bootCodeFullPathname = "";
        private string _configurationTable = "";

        /// <summary>
        /// Signature of OpenFileDialog.FileOk, so BrowseFileOk can be passed into BrowseForFile and
        /// wrapped in a CancelEventHandler.
        /// </summary>
        private delegate void BrowseOkDelegate(object sender, CancelEventArgs e);

        /// <summary>
        /// Last custom table picked while connected; SetCustomConfigurationFilename copies it into
        /// _configurationTable, so choosing the custom radio button before any browse leaves the
        /// table empty.
        /// </summary>
        private string _customConfigurationFileName = "";
        private string _fpgaFullPathname = "";
        /// <summary>
        /// Static, so static helpers such as DisplayErrMsg can read it; when set, every message box
        /// except the invalid FPGA, missing files, admin and makeup gas ones is skipped.
        /// </summary>
        private static bool _inStoryTest = false;

        private string _instMainFullPathname = "";
        /// <summary>
        /// Null until InstrumentMainTextChanged first runs; after that it holds the editable
        /// hardware options that AutoGenerateConfigurationFiles turns into a table.
        /// </summary>
        HardwareOptionsData _currentHardwareOptionsData;

        // bit 10 in current firmware Board Type Register indicates if vacuum manifold exists.
        // When set, the manifold is not pneumatic. 
        //   0 == valve manifold exists in VACUUM SYSTEM; 1 == motorized vacuum manifold exists in VACUUM SYSTEM
        private readonly string _downloaderFullPathname = "";
        private const int VacuumManifoldMask = 512;
        private bool _isMotorizedVacuumManifold = false;
        /// <summary>
        /// Static, so WarningPossibleFwMismatch can read it; true only for a silent run with
        /// "/cfgtable".
        /// </summary>
        private static bool _downloadCfgTableOnly = false;
        /// <summary>
        /// Set only in "/cfgtable" mode; it points at the shared upgrade snippet.
        /// </summary>
        private readonly string _pathToSnippetFile;
        /// <summary>
        /// Set only in "/cfgtable" mode; it is cleared in the constructor and then grows with each
        /// configuration table fragment until the table is complete.
        /// </summary>
        private readonly string _pathToInstrumentCurrentCfgTable;

        /// <summary>
        /// Collects the instrument's configuration table from streamed fragments; its data seeds
        /// _currentHardwareOptionsData, and its MakeupGasType is the reference that Shutdown checks
        /// against.
        /// </summary>
        private readonly HardwareOptions _originalHardwareOptions = new HardwareOptions();
        /// <summary>
        /// Starts from the registry family and is overwritten in silent mode by whether the chosen
        /// table's version text contains "gama"; it decides validation, file filters and option
        /// mapping.
        /// </summary>
        private bool _gamaSwInstall;
        private InstrumentType _instrumentModel;
        /// <summary>
        /// Indexes into the tokens of a table file's header, split on tab, space and carriage
        /// return; ExtractVersionFromFile joins tokens 2, 4 and 5.
        /// </summary>
        private const int IntrumentTypePos = 2;
        private const int MaxBytesToRead = 1024;
        private const int VersionPart1Pos = 4;
        private const int VersionPart2Pos = 5;
        /// <summary>
        /// Keys searched in the FPGA versions reply; each is followed by a fixed-width value,
        /// except drc, which runs to the end of the string.
        /// </summary>
        private const string QpsToken = "qps=";
        private const string LensToken = "lens=";
        private const string McmToken = "mcm=";
        private const string DrcToken = "drc=";

        /// <summary>
        /// The order matters. Controls must exist before any handler touches them. The story test
        /// flag is set before anything can show a message. The cfgtable state and the cleared
        /// output file must be ready before fragment handlers are hooked. ConnectToServer comes
        /// last, so that every reply handler is in place before the first event arrives.
        /// </summary>
        public FWDownload(string[] cmdLine)
        {
            InitializeComponent();
            EnableLogic.UpdateButtons += EnableLogicUpdateButtons;

            _actionResult = ActionResultType.Unknown;
            // Read before anything else, because later steps in this constructor can reach message
            // boxes that check it.
            _inStoryTest = Array.Exists(cmdLine, ContainsStorytest);

            _instrumentModel = PelsaraRegistry.GetInstrumentModel();
            _gamaSwInstall = IsGamaInstrument(PelsaraRegistry.GetInstrumentFamily());
            // HardwareOptions stores the install kind as 1 for a Gama install and 0 otherwise.
            _originalHardwareOptions.InstrumentType = _gamaSwInstall ? 1 : 0;
            _pelsaraInstalledDirectory = GetPelsaraInstalledDirectory();
            
            // Load the PelsaRa.xml file
            PelsaraXmlWriter.Instance.Deserialize(PelsaraRegistry.GetProgramDirectory() + PelsaraXmlWriter.PelsaraXmlFileName);
                
            // "/cfgtable" counts only together with "/silent". Without "/silent" the switch is
            // ignored, and no fragment file is written.
            if (Array.Exists(cmdLine, ContainsSilentMode))
            {
                _cmdLine = cmdLine;
                EnableSilentMode();
                if (Array.Exists(cmdLine, ContainsCfgTable))
                {
                    _downloadCfgTableOnly = true;
                    _pathToSnippetFile = _pelsaraInstalledDirectory + UpgradeSnippetFilename;
                    _pathToInstrumentCurrentCfgTable = _pelsaraInstalledDirectory + UpgradedCfgTableFile;
                    // Emptied before connecting, because AppendFragmentToFile only appends;
                    // without this a table from an earlier run would be prefixed to the new one.
                    SharedSnippetFcns.ClearFile(_pathToInstrumentCurrentCfgTable);
                    // The silent cfgtable run hides every group and the menu and shrinks the form
                    // to a 50-pixel strip.
                    MinimizeUi();
                }
            }

            // A command-line argument containing "192.168" takes precedence over
            // EthernetInstrumentIP from the PelsaRa xml.
            string ipAddress = Array.Find(cmdLine, ContainsIpAddress) ?? 
                                CommandClientXmlReader.ExtractNodeFromXml(PelsaraRegistry.GetProgramDirectory() + PelsaraXmlWriter.PelsaraXmlFileName, "EthernetInstrumentIP", "");

            // Simulation swaps in the fake client, and later the fake network adapters, for every
            // action.
            _simulation = Array.Exists(cmdLine, ContainsSimulation);
            _firmwareCommunication = !_simulation
                ? (IFirmwareCommunication)new PelsaraEthernetCommunication(ipAddress)
                : new FakePelsaraEthernetCommunication(new FirmwareSimulationDataXml(Array.Find(cmdLine, ContainsXmlFilename)));

            // handlers for communications
            _firmwareCommunication.ConnectionCompleted += ConnectionComplete;
            _firmwareCommunication.FirmwareVersionReceived += FirmwareVersionsReceived;
            _firmwareCommunication.ConfigTableReceived += ConfigTableReceived;
            _firmwareCommunication.StateTableReceived += StateTableReceived;
            _firmwareCommunication.FpgaVersionsReceived += FpgaVersionsReceived;

            _firmwareCommunication.NetworkDead += DisconnectedFromServer;
            _firmwareCommunication.NetworkAlived += NetworkAlived;

            // Each configuration table fragment goes to _originalHardwareOptions for parsing, and
            // in cfgtable mode also, unchanged, to the file that becomes the table to upgrade.
            _firmwareCommunication.ConfigTableFragmentReceived += _originalHardwareOptions.ConfigTableSegmentReceived;
            if (_downloadCfgTableOnly)
            {
                _firmwareCommunication.ConfigTableFragmentReceived += AppendFragmentToFile;	
            }

            // Raised by HardwareOptions with the mnemonics it could not resolve; the user sees a
            // warning naming them.
            _originalHardwareOptions.UnkwownInstrumentParameterEvent += IndeterminantInstrumentParameter;

            // action runner events
            _actionRunner.Starting += ActionRunnerStarting;
            _actionRunner.Update += ActionRunnerUpdate;
            _actionRunner.Finished += ActionRunnerFinished;

            // The pattern allows exactly two characters after OREDL; GrabLatestDownloader then
            // keeps the one with the highest numeric suffix.
            _downloaderFullPathname = GrabLatestDownloader(FileUtility.FindFiles(_pelsaraInstalledDirectory + DownloaderDirectory, FileType.OREDL + "??"));

            toolStripStatusConnection.Text = Strings.InstrumentAttemptingToConnect;
            // Starts the UI in the disconnected button state; ConnectionComplete switches it to
            // connected when the link comes up.
            EnableLogic.DisconnectedFromServer();
            _firmwareCommunication.ConnectToServer();
        }

        /// <summary>
        /// Used only for a silent cfgtable run, where there is nothing to choose and only the
        /// status and progress are of interest.
        /// </summary>
        private void MinimizeUi()
        {
            groupBox1.Hide();
            InstrumentFirmwareGroupBox.Hide();
            ConfigurationTableGroupBox.Hide();
            MenuStrip.Hide();
            this.Height = 50;
        }

        /// <summary>
        /// Writes the raw fragment text; ConfigTableReceived later marks the upload complete, and
        /// by then StateTableReceived can treat the file as the whole table.
        /// </summary>
        private void AppendFragmentToFile(object sender, StringEventArgs e)
        {
            SharedSnippetFcns.AppendToFile(e.Value, _pathToInstrumentCurrentCfgTable);
        }


        /// <summary>
        /// Adapter from the HardwareOptions event signature to the static warning, which stays
        /// quiet during story tests.
        /// </summary>
        void IndeterminantInstrumentParameter(HardwareOptions sender, string invalidMnemonics)
        {
            WarningUnableToDetermineConfiguration(invalidMnemonics);
        }

        /// <summary>
        /// The text after "OREDL" in each name must parse as an integer, or Convert.ToInt32
        /// throws; for example "OREDL07" gives 7. On a tie, the first file found wins. With no
        /// files the result is "", which keeps the downloader unavailable for the download button.
        /// </summary>
        private static string GrabLatestDownloader(FileInfo[] findFiles)
        {
            string downloader = "";
            // Starting below zero lets a downloader with suffix 00 still be chosen when it is the
            // only file.
            int maxVersionNumberSoFar = -1;
            foreach (FileInfo info in findFiles)
            {
                int currentVersion = Convert.ToInt32(info.Name.Substring(FileType.OREDL.ToString().Length));
                if (maxVersionNumberSoFar < currentVersion)
                {
                    downloader = info.FullName;
                    maxVersionNumberSoFar = currentVersion;
                }
            }
            return downloader;
        }

        /// <summary>
        /// Public and static, so other code can build the same backslash-terminated base path
        /// without a form instance.
        /// </summary>
        public static string GetPelsaraInstalledDirectory()
        {
            string programDirectory = PelsaraRegistry.GetProgramDirectory();
            if (!programDirectory.EndsWith("\\"))
            {
                programDirectory = programDirectory + "\\";
            }
            return programDirectory;
        }

        /// <summary>
        /// EnableLogic raises this with the kind of state change; each kind refreshes only the
        /// controls it affects. Control box visibility changes on start, finish and connect, but
        /// not on disconnect.
        /// </summary>
        private void EnableLogicUpdateButtons(EnableLogicEventArgs args)
        {
            switch (args.Type)
            {
                case EnableLogicEventArgs.EnableLogicArgType.ActionsCompleted:
                case EnableLogicEventArgs.EnableLogicArgType.ActionsStarted:
                case EnableLogicEventArgs.EnableLogicArgType.Connected:
                    SetButtonStates();
                    ControlBox = EnableLogic.ShowControlBox;
                    break;
                case EnableLogicEventArgs.EnableLogicArgType.Disconnected:
                    SetButtonStates();
                    break;
                case EnableLogicEventArgs.EnableLogicArgType.Configuration:
                    CustomConfigurationBrowseButton.Visible = EnableLogic.CustomConfigurationBrowseButtonIsVisible;
                    break;
                case EnableLogicEventArgs.EnableLogicArgType.Download:
                    DownloadButton.Enabled = EnableLogic.EnableDownloadButton;
                    break;
            }
        }

        /// <summary>
        /// Copies every enable flag from EnableLogic onto its control in one pass, so the form
        /// never shows a mix of old and new states.
        /// </summary>
        private void SetButtonStates()
        {
            CustomConfigurationBrowseButton.Enabled = EnableLogic.EnableCustomConfigurationBrowseButton;
            BootCodeBrowseButton.Enabled = EnableLogic.EnableBootCodeBrowseButton;
            DownloadButton.Enabled = EnableLogic.EnableDownloadButton;
            InstrumentMainBrowseButton.Enabled = EnableLogic.EnableInstrumentMainBrowseButton;
            FPGAConfigurationBrowseButton.Enabled = EnableLogic.EnableFpgaConfigurationBrowseButton;
            AutogeneratedRadioButton.Enabled = EnableLogic.EnableAutogeneratedRadioButton;
            CustomConfigurationRadioButton.Enabled = EnableLogic.EnableCustomConfigurationRadioButton;
            CloseButton.Enabled = EnableLogic.EnableCloseButton;
            optionsToolStripMenuItem.Enabled = EnableLogic.EnableOptionsToolStripMenuItem;

        }

        /// <summary>
        /// The runner forwards three kinds of progress events through one handler; Update sorts
        /// them by argument type.
        /// </summary>
        private void ActionRunnerUpdate(object sender, EventArgs args)
        {
            Update(sender, args);
        }

        /// <summary>
        /// The progress bar draws its own text, so a step name set here appears inside the bar.
        /// </summary>
        private void ActionRunnerStarting(object sender, StringEventArgs args)
        {
            progressBarDownload.Text = args.Value;
        }

        /// <summary>
        /// In silent mode the runner's result becomes the exit code and the form closes at once. In
        /// UI mode the NetworkAlived handler removed in StartActions is added back, the result is
        /// shown, and, if still connected, ReadFirmwareVersion is sent again, so the whole reply
        /// chain re-runs and the screen shows what the instrument now holds.
        /// </summary>
        private void ActionRunnerFinished(object sender, ActionResultStringEventArgs args)
        {
            if (_silentMode)
            {
                _actionResult = args.ResultType;
                Shutdown();
            }
            else
            {
                _firmwareCommunication.NetworkAlived += NetworkAlived;
                Cursor = Cursors.Default;
                if (args.ResultType == ActionResultType.Success)
                {
                    // Fills the bar on success, even if the runner's timeout-based maximum was not
                    // reached.
                    progressBarDownload.Position = progressBarDownload.PositionMax;
                }
                if (!_inStoryTest)
                {
                    if (args.ResultType != ActionResultType.Success)
                    {
                        MessageBox.Show(args.StringValue, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(args.StringValue);
                    }
                }

                progressBarDownload.Visible = false;
                progressBarDownload.Text = "";

                if (_firmwareCommunication.Connected)
                {
                    // Restarts the chain FirmwareVersionsReceived → … → StateTableReceived, which
                    // also calls PopulateEditFields again.
                    _firmwareCommunication.SendCommand(PelsaRaFirmwareCommands.ReadFirmwareVersion);

                    EnableLogic.ActionsCompleted();
                }
                else
                {
                    UpdateUiForInstrumentNotConnected();
                }
            }
        }

        /// <summary>
        /// Exposes the connection status text, for example to story tests that check which state
        /// the form reached.
        /// </summary>
        public string StatusBarMsg()
        {
            return toolStripStatusConnection.Text;
        }

        /// <summary>
        /// Public static predicates for Array.Exists or Array.Find over the command line; each
        /// lowers the entry, so all matches ignore case.
        /// </summary>
        public static bool ContainsStorytest(string cmdListEntry)
        {
            return cmdListEntry.ToLower().Contains(Storytest);
        }

        /// <summary>
        /// Picks the simulation data file: the first entry whose text contains ".xml" anywhere.
        /// </summary>
        private static bool ContainsXmlFilename(string cmdLineEntry)
        {
            return cmdLineEntry.ToLower().Contains(".xml");
        }

        public static bool ContainsSilentMode(string cmdLineEntry)
        {
            return cmdLineEntry.ToLower().Contains(Silent);
        }

        public static bool ContainsCfgTable(string cmdLineEntry)
        {
            return cmdLineEntry.ToLower().Contains(CfgTable);
        }

        public static bool ContainsSimulation(string cmdLineEntry)
        {
            return cmdLineEntry.ToLower().Contains(Simulation);
        }

        private static bool ContainsIpAddress(string cmdLineEntry)
        {
            return cmdLineEntry.ToLower().Contains(IpAddressPart);
        }

        /// <summary>
        /// Read after the form closes to obtain the silent run's result as an integer of
        /// ActionResultType.
        /// </summary>
        public int DownloadResult
        {
            get { return (int)_actionResult; }
        }

        /// <summary>
        /// The wait cursor stays on for the whole silent run, since no user input is taken.
        /// </summary>
        private void EnableSilentMode()
        {
            Cursor = Cursors.WaitCursor;
            _silentMode = true;
        }

        /// <summary>
        /// The maximum is the sequence's timeout, so each plain tick adds one to Position. Tag
        /// stores the position at the last completed file, for FirmwareFileComplete.
        /// </summary>
        private void SetupProgressBar(int nMaxPosition)
        {
            progressBarDownload.PositionMax = nMaxPosition;
            progressBarDownload.Tag = 0;
            progressBarDownload.Position = 0;
        }

        /// <summary>
        /// Returns false, after showing why, when the table or snippet can't be read, the backup
        /// fails, or the merge reports no change. Returns true with downloadRequired false when the
        /// table already holds "gasxx" or "gasId". Returns true with downloadRequired true only
        /// after a backup copy has been made and the snippet has been written into the table file.
        /// </summary>
        private bool EnsureGasIdCfgTable(string cfgTableFile, string pathToSnippet, out bool downloadRequired)
        {
            downloadRequired = false;
            string cfgTableContents;
            if (!SharedSnippetFcns.ReadFile(cfgTableFile, out cfgTableContents))
            {
                DisplayErrMsg(Strings.ReadError + cfgTableFile, Strings.ReadErrorCfgTableSuggestion);
                return false;
            }
            
            // The non-short-circuit "|" runs both Contains calls; the result is the same as "||".
            bool hasGasId = cfgTableContents.Contains("gasxx") | cfgTableContents.Contains("gasId");
            
            if (!hasGasId)
            {
                string snippetContents;
                if (!SharedSnippetFcns.ReadFile(pathToSnippet, out snippetContents))
                {
                    DisplayErrMsg(Strings.ReadError + pathToSnippet, Strings.ReadErrorSnippetSuggestion);
                    return false;
                }
                
                string backupFile;
                // The backup must exist before UpdateCfgFile rewrites the table in place, so a
                // failed copy stops the upgrade without touching the file.
                if (!BackupFile(cfgTableFile, out backupFile) || String.IsNullOrEmpty(backupFile))
                {
                    DisplayErrMsg(Strings.BackupError + cfgTableFile, Strings.BackupErrorSuggestion);
                    return false;
                }
              
                // UpdateCfgFile merges the snippet into the text and writes the result to
                // cfgTableFile; its return value is the only sign that the merge took place.
                downloadRequired = SharedSnippetFcns.UpdateCfgFile(cfgTableContents, snippetContents, cfgTableFile);
                if (downloadRequired)
                {
                    if (!_inStoryTest)
                    {
                        MessageBox.Show(String.Format(Strings.SuccessCfgTableUpgrade, backupFile), Strings.FirmwareUtility,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    DisplayErrMsg(Strings.UpdateSnippetError, Strings.UpdateSnippetErrorSuggestion);
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Order of checks: every chosen file must exist; an invalid instrument FPGA only warns and
        /// the download goes on; for any instrument type other than "Q" the table is upgraded with
        /// gas ids if needed, and a failure stops the download; last, the user confirms in
        /// DownloadReadyDialog.
        /// </summary>
        private void DownloadClick(object sender, EventArgs e)
        {
            if (!ValidateFileExistance())
            {
                return;
            }
            
            if (!IsInstrumentFpgaValid())
            {
                DisplayInvalidFpgaMessageBox();
            }
            
            bool downloadRequired;
            // For type "Q", EnsureGasIdCfgTable is skipped and the table is downloaded as it is;
            // the downloadRequired value is not used here.
            if (PelsaraRegistry.GetInstrumentType() != "Q" && 
                !EnsureGasIdCfgTable(_configurationTable, _pelsaraInstalledDirectory + UpgradeSnippetFilename, out downloadRequired))
            {
                return;
            }

            var downloadReadyDialog = new DownloadReadyDialog();

            if (downloadReadyDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            StartFirmwareDownload();
        }

        /// <summary>
        /// Static so that static helpers can report errors; the message and the suggestion are
        /// separated by a blank line.
        /// </summary>
        private static void DisplayErrMsg(string errMsg, string suggestion)
        {
            if (!_inStoryTest)
            {
                MessageBox.Show(errMsg + "\n\n" + suggestion, Strings.FirmwareUtility,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The copy sits next to the table, with ".bak-" and the local time to the second appended.
        /// File.Copy does not overwrite, so a second backup within the same second fails, and the
        /// method returns false with an empty name.
        /// </summary>
        private static bool BackupFile(string pathToCfgTable, out string backupFile)
        {
            backupFile = "";
            if (!File.Exists(pathToCfgTable))
            {
                return false;
            }
            
            string timeDateSuffix = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
        
            backupFile = pathToCfgTable + ".bak-" + timeDateSuffix;

            try
            {
                File.Copy(pathToCfgTable, backupFile);
            }
            catch (Exception) {
                backupFile = "";
                return false;
            }
            return true;
        }

        private static void DisplayInvalidFpgaMessageBox()
        {
            MessageBox.Show(Strings.FPGAMissingOnInstrument, Strings.FirmwareUtility,
                                         MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Compares the FPGA and main firmware versions the instrument reported, as shown in the
        /// current-version boxes.
        /// </summary>
        public bool IsInstrumentFpgaValid()
        {
            return FirmwareFileLogic.IsInstrumentFpgaValid(CurrentFPGAFileName.Text, CurrentInstMainFileName.Text);
        }

        /// <summary>
        /// Builds the network adapter used by each FWReset step, then queues and starts the full
        /// action list; it is used by both the UI download and both silent paths.
        /// </summary>
        private void StartFirmwareDownload()
        {
            var actions = new List<IAction>();

            // The adapter always takes its address from the PelsaRa xml, even when the connection
            // used a command-line address.
            INetworkAdapter networkAdapter = !_simulation
                ? (INetworkAdapter)new NetworkAdapter(
                      CommandClientXmlReader.ExtractNodeFromXml(PelsaraRegistry.GetProgramDirectory() + PelsaraXmlWriter.PelsaraXmlFileName, "EthernetInstrumentIP", ""))
                : new FakeNetworkAdapter("", "");

            CreateActionList(_downloadCfgTableOnly, actions, networkAdapter);

            StartActions(new FwDownloadProcActionSequence(actions));
        }

        /// <summary>
        /// Action order: optionally the OREDL downloader followed by a reset; then one download of
        /// the configuration table, plus main firmware, FPGA and boot code unless cfgTable is set,
        /// followed by a reset; and last, unless cfgTable is set, saving whether a custom table was
        /// used. In cfgtable mode the list is just table download and reset.
        /// </summary>
        private void CreateActionList(bool cfgTable, List<IAction> actions, INetworkAdapter networkAdapter)
        {
            if (!cfgTable && MustUseDownloader())
            {
                actions.AddRange(new List<IAction>
                                    {
                                        new FWDownloadProc(_firmwareCommunication, new List<IFirmwareFileType>
                                                                                  {
                                                                                      new DownloaderFile(_downloaderFullPathname),
                                                                                  }),
                                        new FWReset(_firmwareCommunication, networkAdapter)
                                    });
            }

            // The configuration table is always the first file in the download step, in both
            // modes.
            var downloadFiles = new List<IFirmwareFileType>
                                     {
                                         new ConfigFirmwareFile(_configurationTable)
                                     };
            if (!cfgTable)
            {
                downloadFiles.AddRange(new List<IFirmwareFileType>
                                     {
                                         new InstMainFirmwareFile(_instMainFullPathname),
                                         new FpgaFirmwareFile(_fpgaFullPathname),
                                         new BootCodeFirmwareFile(_bootCodeFullPathname),
                                     });
                
            }

            List<IAction> downloadActions = new List<IAction>
                                         {
                                             new FWDownloadProc(_firmwareCommunication, downloadFiles),
                                             new FWReset(_firmwareCommunication, networkAdapter)
                                         };

            actions.AddRange(downloadActions);

            // this can not be done as part of the main actions as the sleep can not be interrupted nicely
            if (!cfgTable)
            {
                actions.Add(new SaveXmlCustomConfiguration(PelsaraXmlWriter.Instance, CustomConfigurationRadioButton.Checked));
            }
        }

        /// <summary>
        /// True when the instrument now runs FRE main firmware that is not an OREDL image, and the
        /// files chosen to download are all Freedom. StartsWith here is case-sensitive and compares
        /// with the enum names.
        /// </summary>
        private bool MustUseDownloader()
        {
            return CurrentInstMainFileName.Text.StartsWith(FileType.FRE.ToString()) &&
                !CurrentInstMainFileName.Text.StartsWith(FileType.OREDL.ToString())
                && IsFreedomFirmware();
        }

        /// <summary>
        /// Shared by downloads and IP changes. NetworkAlived is removed while the sequence runs so
        /// that a link coming back during a reset does not start a new connection;
        /// ActionRunnerFinished adds it back in UI mode.
        /// </summary>
        private void StartActions(ActionSequence actionSequence)
        {
            EnableLogic.ActionsStarted();

            // Repaints at once so the disabled buttons show before the runner starts.
            Refresh();

            Cursor = Cursors.WaitCursor;

            SetupProgressBar(actionSequence.Timeout);
            progressBarDownload.Visible = true;
            _firmwareCommunication.NetworkAlived -= NetworkAlived;
            _actionRunner.Start(actionSequence);
        }

        /// <summary>
        /// An IntEventArgs marks a finished file and carries its step count; a StringEventArgs
        /// carries a new caption; any other event moves the bar by one step.
        /// </summary>
        private void Update(object sender, EventArgs e)
        {
            if (e is IntEventArgs)
            {
                FirmwareFileComplete(sender, e as IntEventArgs);
            }
            else if (e is StringEventArgs)
            {
                progressBarDownload.Text = ((StringEventArgs)e).Value;
            }
            else
            {
                progressBarDownload.Position++;
            }
        }

        /// <summary>
        /// Snaps the bar so each finished file counts exactly e.Value steps, however many plain
        /// ticks came in. Example: Tag 10, Position 14, e.Value 20 gives difference 4 and
        /// adjustment 16, so Position and Tag both become 30.
        /// </summary>
        private void FirmwareFileComplete(object sender, IntEventArgs e)
        {
            int difference = progressBarDownload.Position - (int)progressBarDownload.Tag;
            int adjustment = e.Value - difference;

            progressBarDownload.Position += adjustment;

            progressBarDownload.Tag = progressBarDownload.Position;
        }

        private delegate void ClearControlTextDelegate(Control control);

        /// <summary>
        /// Skips controls that are not text boxes. When called off the UI thread, it hands the
        /// clear to the UI thread through Invoke, which waits until it is done.
        /// </summary>
        private void ClearTextBox(Control control)
        {
            if (control is TextBox)
            {
                // ClearCurrentVersions is called in several threads.
                // We must take care to avoid a threading illegal error
                if (InvokeRequired)
                {
                    Invoke(new ClearControlTextDelegate(ClearControlText), new object[] { control });
                }
                else
                {
                    control.Text = "";
                }
            }
        }

        private static void ClearControlText(Control control)
        {
            control.Text = "";
        }

        /// <summary>
        /// Recurses only into GroupBoxes; text boxes inside other containers are left as they are.
        /// </summary>
        private void ClearTextBoxes(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is GroupBox)
                {
                    ClearTextBoxes(control.Controls);
                }
                else
                {
                    ClearTextBox(control);
                }
            }
        }

        /// <summary>
        /// The table name is set before the main firmware file, because setting
        /// InstMainToDownloadFileName fires InstrumentMainTextChanged, which regenerates the auto
        /// table and, when auto is checked, sets its name again.
        /// </summary>
        private void PopulateEditFields()
        {
            GrabNewestBootCode();
            if (AutogeneratedRadioButton.Checked)
            {
                SetAutoGeneratedConfigurationFilename();
            }
            else
            {
                SetCustomConfigurationFilename();
            }
            GrabNewestInstrumentMain();
            GrabNewestFpgaConfiguration();

            UpdateDownloadButtonInitial();
            UpdateDownloadButtonOnChange();
        }

        /// <summary>
        /// The boot code counts as present when its browse button is disabled, so a disabled boot
        /// code choice never blocks the download button.
        /// </summary>
        private void UpdateDownloadButtonInitial()
        {
            bool bootPopulated = BootCodeBrowseButton.Enabled ? BootCodeToDownloadFileName.Text.Length != 0 : true;
            EnableLogic.UpdateDownloadButton(bootPopulated, (ConfigurationDownloadVersionTextBox.Text.Length != 0),
                InstMainToDownloadFileName.Text.Length != 0, (FPGAToDownloadFileName.Text.Length != 0));
        }

        /// <summary>
        /// Passes three sets of checks to EnableLogic: which names are filled in; whether a
        /// downloader exists, whether the instrument's main firmware is Orion, and whether the
        /// chosen files are Freedom; and whether the chosen files are all Orion or all Freedom.
        /// </summary>
        private void UpdateDownloadButtonOnChange()
        {
            EnableLogic.FilenamesPresent(ConfigurationDownloadVersionTextBox.Text, InstMainToDownloadFileName.Text,
                FPGAToDownloadFileName.Text, BootCodeToDownloadFileName.Text);
            EnableLogic.UpdateDownloadButton(!string.IsNullOrEmpty(_downloaderFullPathname),
                    FirmwareFileLogic.IsOrionInstMainFile(CurrentInstMainFileName.Text), IsFreedomFirmware());
            EnableLogic.UpdateDownloadButton(FirmwareFileLogic.IsAllOrionOrFreedom(InstMainToDownloadFileName.Text,
                                                FPGAToDownloadFileName.Text, BootCodeToDownloadFileName.Text));
        }

        /// <summary>
        /// Not shown during story tests or a cfgtable run, so a mismatch never stops a silent table
        /// upgrade.
        /// </summary>
        private static void WarningPossibleFwMismatch()
        {
            if (!_inStoryTest && !_downloadCfgTableOnly)
            {
                MessageBox.Show(Strings.InvalidFwForInstalledInstrument, Strings.FirmwareUtility, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }

        private static void WarningUnableToDetermineConfiguration(string invalidMnemonics)
        {
            if (!_inStoryTest)
            {
                MessageBox.Show(String.Format(Strings.UnableToDetermineInstrumentParameters, invalidMnemonics), Strings.FirmwareUtility,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Fills the same text boxes that the UI path fills, so later checks that read them see the
        /// silent choice. The install kind is re-derived from the chosen table's version text.
        /// </summary>
        private void PopulateDownloadFilesForSilentMode()
        {
            // Setting these text boxes fires FileNameTextChanged and, for the main firmware,
            // InstrumentMainTextChanged, which returns early in cfgtable mode.
            BootCodeToDownloadFileName.Text = FileUtility.GetFileName(_bootCodeFullPathname);
            ConfigurationDownloadVersionTextBox.Text = ExtractVersionFromFile(_configurationTable);
            _gamaSwInstall = ConfigurationDownloadVersionTextBox.Text.ToLower().Contains("gama");
            FPGAToDownloadFileName.Text = FileUtility.GetFileName(_fpgaFullPathname);
            InstMainToDownloadFileName.Text = FileUtility.GetFileName(_instMainFullPathname);
        }

        /// <summary>
        /// Used for every exit, silent or not. If the makeup gas type was changed from what the
        /// instrument reported, the user is asked first, and No keeps the form open, even in silent
        /// mode. The native security database is closed and the link dropped before Close.
        /// </summary>
        private void Shutdown()
        {
            if (_firmwareCommunication.Connected && !ValidateMakeupGasFirmware() && !_downloadCfgTableOnly)
            {
                if (DialogResult.No == MessageBox.Show(Strings.MakeupGasFirmwareDownload, Strings.FirmwareUtility,
                                                       MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    return;
            }

            CloseSecurityDatabase();
            _firmwareCommunication.DisconnectFromServer();

            Close();
        }

        /// <summary>
        /// True when no hardware options were loaded yet, or when the makeup gas type matches the
        /// value from the instrument's configuration table.
        /// </summary>
        private bool ValidateMakeupGasFirmware()
        {
            return _currentHardwareOptionsData == null || (int)_currentHardwareOptionsData.MakeupGasType == _originalHardwareOptions.MakeupGasType;
        }

        private void CloseClick(object sender, EventArgs e)
        {
            Shutdown();
        }

        /// <summary>
        /// A choice is kept only while connected. An empty name, from a cancelled dialog, changes
        /// nothing.
        /// </summary>
        private void BrowseCustomConfigurationClick(object sender, EventArgs e)
        {
            string sFilter = Strings.ConfigFilterFile;
            string sInitialDirectory = _pelsaraInstalledDirectory + ConfigurationDirectory;

            string customConfigurationFileName = BrowseForFile(sFilter, sInitialDirectory, FileType.FW.ToString(), BrowseFileOk);
            if (customConfigurationFileName.Length != 0 && _firmwareCommunication.Connected)
            {
                _customConfigurationFileName = customConfigurationFileName;
                SetCustomConfigurationFilename();
                EnableLogic.CustomConfigurationFilenameSelected(ConfigurationDownloadVersionTextBox.Text.Length != 0);
            }
        }

        /// <summary>
        /// Uses the last browsed custom file; before any browse both fields become "".
        /// </summary>
        private void SetCustomConfigurationFilename()
        {
            _configurationTable = _customConfigurationFileName;
            ConfigurationDownloadVersionTextBox.Text = FileUtility.GetFileName(_customConfigurationFileName);
        }

        private void BrowseInstrumentMainClick(object sender, EventArgs e)
        {
            string sFilter = Strings.InstMainFilterFile;
            string sInitialDirectory = _pelsaraInstalledDirectory + InstMainDirectory;
            string fileType = FileType.FRE + "|" + FileType.ORE;

            string instMainFullPathname = BrowseForFile(sFilter, sInitialDirectory, fileType, BrowseFileOk);
            if (instMainFullPathname.Length != 0 && _firmwareCommunication.Connected)
            {
                _instMainFullPathname = instMainFullPathname;
                InstMainToDownloadFileName.Text = FileUtility.GetFileName(_instMainFullPathname);
                UpdateDownloadButtonOnChange();
            }
        }

        /// <summary>
        /// The allowed prefixes and the filter come from the board version worked out from the
        /// instrument's current FPGA text.
        /// </summary>
        private void BrowseFpgaConfigurationClick(object sender, EventArgs e)
        {
            string fileType;

            var version = FirmwareFileLogic.GetBoardVersion01(CurrentFPGAFileName.Text, out fileType);

            string sFilter = FirmwareFileLogic.GetFpgaFileFilter(version);

            string sInitialDirectory = _pelsaraInstalledDirectory + FpgaConfigDirectory;

            var fpgaFullPathname = BrowseForFile(sFilter, sInitialDirectory, fileType, BrowseFileOk);

            if (fpgaFullPathname.Length != 0 && _firmwareCommunication.Connected)
            {
                _fpgaFullPathname = fpgaFullPathname;
                FPGAToDownloadFileName.Text = FileUtility.GetFileName(_fpgaFullPathname);
               
                // Only warns, and only on a Gama install, when the picked FPGA file is not a Gama
                // Freedom version.
                if (!ValidateInstrumentFirmware(FirmwareFileLogic.GetInstrumentFwFpgaVersion(FPGAToDownloadFileName.Text), _gamaSwInstall))
                {
                    WarningPossibleFwMismatch();
                }
                
                UpdateDownloadButtonOnChange();
            }
        }

        /// <summary>
        /// The boot code dialog allows names starting with FRB or ORB; a mismatch with the install
        /// kind only warns.
        /// </summary>
        private void BrowseBootCodeClick(object sender, EventArgs e)
        {
            string fileType = FileType.FRB + "|" + FileType.ORB;
            string sFilter = Strings.BootCodeFilterFile; 
            string sInitialDirectory = _pelsaraInstalledDirectory + BootCodeDirectory;

            string bootCodeFullPathname = BrowseForFile(sFilter, sInitialDirectory, fileType, BrowseFileOk);
            
            if (bootCodeFullPathname.Length != 0 && _firmwareCommunication.Connected)
            {
                _bootCodeFullPathname = bootCodeFullPathname;
                BootCodeToDownloadFileName.Text = FileUtility.GetFileName(_bootCodeFullPathname);

                if (!ValidateInstrumentBootCode(BootCodeToDownloadFileName.Text, _gamaSwInstall))
                {
                    WarningPossibleFwMismatch();                    
                }
                
                UpdateDownloadButtonOnChange();
            }
        }

        /// <summary>
        /// A Gama install needs Freedom boot code; any other install accepts anything that
        /// FirmwareFileLogic.IsBootCodeFile recognises.
        /// </summary>
        private static bool ValidateInstrumentBootCode(string bootCodeName, bool gamaSwInstall)
        {
            if ( gamaSwInstall && FirmwareFileLogic.IsFreedomBootCodeFile(bootCodeName))
            {
                return true;
            }
            if ( !gamaSwInstall && FirmwareFileLogic.IsBootCodeFile(bootCodeName))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Ignored while an action sequence runs, since resets drop the link as part of the
        /// sequence. Otherwise the link is closed, and a silent run ends with PingFailed.
        /// </summary>
        private void DisconnectedFromServer(object sender, EventArgs e)
        {
            if (!_actionRunner.Running)
            {
                _firmwareCommunication.DisconnectFromServer();
                
                if (_silentMode)
                {
                    _actionResult = ActionResultType.PingFailed;
                    Shutdown();
                }
                else
                {
                    UpdateUiForInstrumentNotConnected();
                }
            }
        }

        /// <summary>
        /// Clearing the text boxes also clears InstMainToDownloadFileName, which fires
        /// InstrumentMainTextChanged.
        /// </summary>
        private void UpdateUiForInstrumentNotConnected()
        {
            toolStripStatusConnection.Text = Strings.InstrumentNotConnected;
            EnableLogic.DisconnectedFromServer();
            ClearTextBoxes(Controls);
        }

        /// <summary>
        /// Reconnects whenever the link comes back; this handler is detached while an action
        /// sequence runs.
        /// </summary>
        private void NetworkAlived(object sender, EventArgs e)
        {
            _firmwareCommunication.ConnectToServer();
        }

        /// <summary>
        /// Fills the current-version boxes. The FPGA box joins the flash and running versions with
        /// " - ", and that combined text is parsed later by the FPGA file logic. Orion main
        /// firmware skips the FPGA versions query.
        /// </summary>
        private void FirmwareVersionsReceived(object sender, FWVerEventArgs e)
        {
            CurrentInstMainFileName.Text = e.InstMainVer;
            CurrentFPGAFileName.Text = e.FpgaFlashVer + " - " + e.FpgaVer;
            CurrentBootCodeFileName.Text = e.BootVer;

            _firmwareCommunication.SendCommand(!FirmwareFileLogic.IsOrionInstMainFile(e.InstMainVer) ? PelsaRaFirmwareCommands.GetFpgaVersions : PelsaRaFirmwareCommands.UploadConfigTable);
        }

        /// <summary>
        /// The table upload is finished here, so the fragment file in cfgtable mode is complete
        /// before the state table arrives.
        /// </summary>
        private void ConfigTableReceived(object sender, StringEventArgs e)
        {
            ConfigurationCurrentVersionTextBox.Text = e.Value;
            _firmwareCommunication.SendCommand(PelsaRaFirmwareCommands.GetStateTable);
        }

        /// <summary>
        /// Last link of the reply chain. In UI mode it fills in the files to download. In silent
        /// cfgtable mode it picks the firmware files, upgrades the uploaded table and downloads
        /// only if gas ids were added, otherwise it ends with Success. In plain silent mode it
        /// picks all files including the newest auto table, and downloads or ends with
        /// FilesMissing.
        /// </summary>
        private void StateTableReceived(object sender, StringEventArgs e)
        {
            _isMotorizedVacuumManifold = IsMotorizedVacuumManifold(e.Value);
            if (_silentMode)
            {
                if (_downloadCfgTableOnly)
                {
                    // The firmware files are still looked up, so
                    // PopulateDownloadFilesForSilentMode has names to show, even though only the
                    // table is downloaded.
                    if (!SetupFirmwareFilesToDownloadForSilentModeExcludeCfgTable())
                    {
                        SilentModeFwFileFail();
                        return;
                    }
                    PopulateDownloadFilesForSilentMode();
                    _configurationTable = _pathToInstrumentCurrentCfgTable; 
                    bool configTableUpdated;
                    if (!EnsureGasIdCfgTable(_configurationTable, _pathToSnippetFile, out configTableUpdated))
                    {
                        SilentModeFwFileFail();
                        return;
                    }
                    if (configTableUpdated)
                    {
                        StartFirmwareDownload();
                    }
                    else
                    {
                        _actionResult = ActionResultType.Success;  
                        Shutdown();
                    }
                }
                else if (SetupFirmwareFilesToDownloadForSilentMode())
                {
                    PopulateDownloadFilesForSilentMode();
                    StartFirmwareDownload();
                }
                else
                {
                    SilentModeFwFileFail();
                }
            }
            else
            {
                PopulateEditFields();
            }
        }

        /// <summary>
        /// Each value is a fixed-width slice after its key, found case-insensitively. Example:
        /// "qps=12 lens=34 mcm=5678 drc=9" gives "12", "34", "5678" and "9". The drc value is
        /// everything after "drc=", so it must be the last field.
        /// </summary>
        private void FpgaVersionsReceived(object sender, StringEventArgs e)
        {
            QpsFpgaVersionTextBox.Text = e.Value.Substring(e.Value.ToLower().IndexOf(QpsToken) + QpsToken.Length, 2);
            LensFpgaVersionTextBox.Text = e.Value.Substring(e.Value.ToLower().IndexOf(LensToken) + LensToken.Length, 2);
            McmFpgaVersionTextBox.Text = e.Value.Substring(e.Value.ToLower().IndexOf(McmToken) + McmToken.Length, 4);
            DrcPsFpgaVersionTextBox.Text = e.Value.Substring(e.Value.ToLower().IndexOf(DrcToken) + DrcToken.Length);

            _firmwareCommunication.SendCommand(PelsaRaFirmwareCommands.UploadConfigTable);
        }

        /// <summary>
        /// Splits on both CR and LF, takes the first line starting with "in2" and parses the text
        /// after "=" as an integer; with no such line the value is 0. The native call decides from
        /// that value and the install kind, and a result of 0 means motorized.
        /// </summary>
        private bool IsMotorizedVacuumManifold(string stateTable)
        {
            var stateTableLines = stateTable.Split(Environment.NewLine.ToCharArray());
            var in2Query = from line in stateTableLines
                           where line.StartsWith("in2")
                           select line.Split("=".ToCharArray());
            int in2 = (from in2Split in in2Query
                       select Convert.ToInt32(in2Split[1])).FirstOrDefault();

            return FWDownload.GetIsVacuumManifoldPneumatic(_gamaSwInstall, in2) == 0;
        }

        /// <summary>
        /// Callers must have set _currentHardwareOptionsData; InstrumentMainTextChanged creates it
        /// before its first call. Gama installs reconfigure plasma and aux flow control separately,
        /// while PelsaRa installs use the single PlasmaAux option.
        /// </summary>
        private void AutoGenerateConfigurationFiles(bool isMotorizedVacuumManifold, FirmwareFileLogic.FwFileVersion instMainFwInstrMainVersion)
        {
            // The silent cfgtable run downloads the instrument's own table, so no table is
            // generated.
            if (_silentMode && _downloadCfgTableOnly)
            {
                return; // Not needed - we already have a configuration table
            }

            bool isPlasmaAuxGas = false;
            // Native call that reads the plasma aux setting into isPlasmaAuxGas; it stays false if
            // the call leaves it untouched.
            FWDownload.GetPlasmaAuxOption(PelsaraRegistry.GetProgramDirectory(), ref isPlasmaAuxGas);

            if (!ValidateInstrumentFirmware(instMainFwInstrMainVersion, _gamaSwInstall))
            {
                WarningPossibleFwMismatch();
            }

            var selectedOptionMap = new OptionMap();

            // Enum.Parse throws if the registry instrument type is not a ModelValue name; see
            // DetermineInstrumentModel.
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.Model,
                                                           (int)DetermineInstrumentModel(PelsaraRegistry.GetInstrumentType(), _gamaSwInstall)));

            //Gama SW permits re-configuration NEX_PLASMA_AUX_OPTION and leaves GAMA_PLASMA_AUX_OPTION defaulted
            if (_gamaSwInstall)
            {
                selectedOptionMap.RemovePelsaRaPlasmaAuxHardwareOption(selectedOptionMap);
                selectedOptionMap.SetOption(OptionFactory.Make(OptionType.PlasmaGasFlowControl, (int)_currentHardwareOptionsData.PlasmaGasFlowControlType));
                selectedOptionMap.SetOption(OptionFactory.Make(OptionType.AuxGasFlowControl, (int)_currentHardwareOptionsData.AuxGasFlowControlType));
            }

            //PelsaRa SW permits re-configuration GAMA_PLASMA_AUX_OPTION and leaves NEX_PLASMA_AUX_OPTION defaulted
            else
            {
                selectedOptionMap.RemoveGamaPlasmaAuxHardwareOption(selectedOptionMap);
                selectedOptionMap.SetOption(OptionFactory.Make(OptionType.PlasmaAux, (int)DeterminePelsaRaInstrumentPlasmaAux(isPlasmaAuxGas)));
            }

            // The option value is 2 for a motorized manifold and 1 otherwise, as the builder's
            // option codes expect.
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.VacuumManifold, isMotorizedVacuumManifold ? 2 : 1));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.RoughingPump, (int)_currentHardwareOptionsData.RoughingPump));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.TurboPump, (int)_currentHardwareOptionsData.TurboPump));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.RoughingPumpSpeedContact, (int)_currentHardwareOptionsData.GenericSpeedContact));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.ExhaustFanContact, (int)_currentHardwareOptionsData.ExhaustFanContact));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.ChillerContact, (int)_currentHardwareOptionsData.ChillerContact));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.PlasmaStop, (int)_currentHardwareOptionsData.PlasmaStopSwitch));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.MakeupGas, (int)_currentHardwareOptionsData.MakeupGasType));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.AltGas, (int)_currentHardwareOptionsData.AltGasType));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.HighThroughputSampleIntroSystem, (int)_currentHardwareOptionsData.HighThroughputSampleIntroSystemType));
            selectedOptionMap.SetOption(OptionFactory.Make(OptionType.VentStrap, (int)_currentHardwareOptionsData.VentStrapType));
            // The cell gas MFC option is written only for the X model reported by the registry.
            if (PelsaraRegistry.GetInstrumentModel() == InstrumentType.PelsaraX)
            {
                selectedOptionMap.SetOption(OptionFactory.Make(OptionType.CellGasMFC, (int)_currentHardwareOptionsData.CellGasMFC));
            }

            // A gama install counts as Freedom firmware even when the inst main version is Orion.
            // Whenever the version is Orion, all Freedom-only options are still stripped.
            bool isFreedomFirmware = _gamaSwInstall || instMainFwInstrMainVersion != FirmwareFileLogic.FwFileVersion.OrionPelsaRa;
            if (instMainFwInstrMainVersion == FirmwareFileLogic.FwFileVersion.OrionPelsaRa /*invalid version response from InstMain*/)
            {
                OptionMap.RemoveAllFreedomFirmwareSupportedOptions(selectedOptionMap);
            }

            // Writes the generated table into the program directory;
            // SetAutoGeneratedConfigurationFilename then finds it as the newest match for
            // AutoGenCfgTableFile.
            ConfigurationBuilder.BuildConfiguration(isFreedomFirmware, selectedOptionMap, PelsaraRegistry.GetProgramDirectory());
        }


        /// <summary>
        /// Only Gama installs are checked; every other install is accepted.
        /// </summary>
        private static bool ValidateInstrumentFirmware(FirmwareFileLogic.FwFileVersion instMainFwInstrMainVersion, bool gamaSwInstalled)
        {
            return !gamaSwInstalled || ValidGamaInstrumentFw(instMainFwInstrMainVersion);
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws ArgumentException if the registry type is not a
        /// ModelValue name. Gama maps three models to their Gama forms and leaves the
        /// rest unchanged.
        /// </summary>
        private static ModelValue DetermineInstrumentModel(string instrumentType, bool gamaSwInstall)
        {
            var instrumentModel = (ModelValue)Enum.Parse(typeof(ModelValue), instrumentType);
            if (!gamaSwInstall)
                return instrumentModel;
            switch (instrumentModel)
            {
                case ModelValue.X:
                    instrumentModel = ModelValue.GamaX;
                    break;
                case ModelValue.D:
                    instrumentModel = ModelValue.GamaD;
                    break;
                case ModelValue.S:
                    instrumentModel = ModelValue.GamaS;
                    break;
            }
            return instrumentModel;
        }
        
        private static bool ValidGamaInstrumentFw(FirmwareFileLogic.FwFileVersion instMainInInstrumentOrUserSelected)
        {
            return instMainInInstrumentOrUserSelected == FirmwareFileLogic.FwFileVersion.FreedomGama;
        }

        /// <summary>
        /// Compares the trimmed registry family with the literal "500".
        /// </summary>
        private bool IsGamaInstrument(string installedInstrumentFamily)
        {
            return installedInstrumentFamily.Trim() == "500";
        }

        /// <summary>
        /// True maps to Mfc and false to Pfc.
        /// </summary>
        private static PlasmaAuxValue  DeterminePelsaRaInstrumentPlasmaAux(bool isPlasmaAuxGas)
        {
            return isPlasmaAuxGas ? PlasmaAuxValue.Mfc : PlasmaAuxValue.Pfc;
        }

        /// <summary>
        /// Looks up the firmware files first, then the newest auto table; it fails if any of the
        /// four is missing.
        /// </summary>
        private bool SetupFirmwareFilesToDownloadForSilentMode()
        {
            bool downloadFilesFound = SetupFirmwareFilesToDownloadForSilentModeExcludeCfgTable();
            _configurationTable = FileUtility.RetrieveLatestFile(_pelsaraInstalledDirectory + ConfigurationDirectory, AutoGenCfgTableFile);
            if (!downloadFilesFound || _configurationTable.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// In story tests each name comes from the command line entry that matches the file-type
        /// predicate; otherwise the newest "frb*" and "fre*" files are used, and the FPGA filter is
        /// worked out from the instrument's current FPGA text. Any empty path returns false.
        /// </summary>
        private bool SetupFirmwareFilesToDownloadForSilentModeExcludeCfgTable()
        {
             _bootCodeFullPathname = FileUtility.RetrieveLatestFile(_pelsaraInstalledDirectory + BootCodeDirectory,
                                        _inStoryTest
                                            ? Array.Find(_cmdLine, FirmwareFileLogic.IsBootCodeFile)
                                            : "frb*");
            _instMainFullPathname = FileUtility.RetrieveLatestFile(_pelsaraInstalledDirectory + InstMainDirectory,
                                        _inStoryTest
                                            ? Array.Find(_cmdLine, FirmwareFileLogic.IsInstMainFile)
                                            : "fre*");
            // This command-line based FPGA name is worked out in every case but used only during a
            // story test.
            string correctFpgaFile = FirmwareFileLogic.GetCorrectFpgaFile(CurrentFPGAFileName.Text, _cmdLine);
            if (String.IsNullOrEmpty(correctFpgaFile))
            {
                ExtractFilenameFromCmdLineForSilentMode(out correctFpgaFile);
            }
            _fpgaFullPathname = FileUtility.RetrieveLatestFile(_pelsaraInstalledDirectory + FpgaConfigDirectory, 
                                        _inStoryTest
                                            ? correctFpgaFile
                                            : GrabLatestFpgaFilter(CurrentFPGAFileName.Text));
            
            if (_bootCodeFullPathname.Length == 0 || _instMainFullPathname.Length == 0 ||
                _fpgaFullPathname.Length == 0)
            {
                return false;
            }
            return true;
        }

        private void SilentModeFwFileFail()
        {
            _actionResult = ActionResultType.FilesMissing;
            Shutdown();
        }

        /// <summary>
        /// Tries the four command-line predicates in a fixed order and stops at the first match; if
        /// none matches, the result is null.
        /// </summary>
        private void ExtractFilenameFromCmdLineForSilentMode(out string correctFpgaFile)
        {
            correctFpgaFile = Array.Find(_cmdLine, FirmwareFileLogic.IsFpgaAmproless);
            if (String.IsNullOrEmpty(correctFpgaFile))
            {
                correctFpgaFile = Array.Find(_cmdLine, FirmwareFileLogic.IsFreedomAmproless);
            }
            if (String.IsNullOrEmpty(correctFpgaFile))
            {
                correctFpgaFile = Array.Find(_cmdLine, FirmwareFileLogic.IsFpgaAmpro);
            }
            if (String.IsNullOrEmpty(correctFpgaFile))
            {
                correctFpgaFile = Array.Find(_cmdLine, FirmwareFileLogic.IsFreedomAmpro);
            }
        }

        /// <summary>
        /// On success the UI buttons are enabled only outside silent mode, and the reply chain
        /// starts with ReadFirmwareVersion. A failed connect goes through the same path as a
        /// dropped link.
        /// </summary>
        private void ConnectionComplete(object sender, BoolEventArgs e)
        {
            if (e.Value)
            {
                if (!_silentMode)
                {
                    EnableLogic.ConnectedToServer();
                }
                toolStripStatusConnection.Text = Strings.InstrumentConnected;
                _firmwareCommunication.SendCommand(PelsaRaFirmwareCommands.ReadFirmwareVersion);
            }
            else
            {
                DisconnectedFromServer(this, e);
            }
        }

        /// <summary>
        /// A disabled boot code browse button leaves the boot code path as it is, and
        /// UpdateDownloadButtonInitial treats it as present.
        /// </summary>
        private void GrabNewestBootCode()
        {
            if (BootCodeBrowseButton.Enabled)
            {
                SetBootCodeTextBoxes();
            }
        }

        private void SetBootCodeTextBoxes()
        {
            // "frb????" takes exactly four characters after "frb", which is narrower than the
            // "frb*" used in silent mode.
            _bootCodeFullPathname = FileUtility.RetrieveLatestFile(_pelsaraInstalledDirectory + BootCodeDirectory, "frb????");
            BootCodeToDownloadFileName.Text = FileUtility.GetFileName(_bootCodeFullPathname);
        }

        private void SetAutoGeneratedConfigurationFilename()
        {
            _configurationTable = FileUtility.RetrieveLatestFile(_pelsaraInstalledDirectory + ConfigurationDirectory, AutoGenCfgTableFile);
            ConfigurationDownloadVersionTextBox.Text = ExtractVersionFromFile(_configurationTable);
        }

        /// <summary>
        /// A Gama install looks for "fre04" files and any other install for all "fre" files;
        /// PadFilterName turns either into a full pattern.
        /// </summary>
        private static string GetNewestInstMainFilterForInstalledSw(bool isGamaInstall)
        {
            const string defaultInstMainForInstalledSw = "fre";
            const string gamaSwInstalledInstMain = defaultInstMainForInstalledSw + "04";
            string instMainForInstalledSw = isGamaInstall ? gamaSwInstalledInstMain : defaultInstMainForInstalledSw;
            return FirmwareFileLogic.PadFilterName(instMainForInstalledSw);
        }

        private void GrabNewestInstrumentMain()
        {
            _instMainFullPathname = FileUtility.RetrieveLatestFile(_pelsaraInstalledDirectory + InstMainDirectory, GetNewestInstMainFilterForInstalledSw(_gamaSwInstall));
            InstMainToDownloadFileName.Text = FileUtility.GetFileName(_instMainFullPathname);
        }

        private void GrabNewestFpgaConfiguration()
        {
            _fpgaFullPathname = FileUtility.RetrieveLatestFile(_pelsaraInstalledDirectory + FpgaConfigDirectory, GrabLatestFpgaFilter(CurrentFPGAFileName.Text));
            FPGAToDownloadFileName.Text = FileUtility.GetFileName(_fpgaFullPathname);
        }

        /// <summary>
        /// Orion FPGA text is converted to a Freedom pattern. For Freedom FPGA, Icm1 boards map to
        /// "frp02" and Icm2 boards to "frf02". Any other text gives "", which RetrieveLatestFile
        /// gets as its pattern.
        /// </summary>
        private static string GrabLatestFpgaFilter(string currentFpgaFilename)
        {
            if (FirmwareFileLogic.FpgaFileStartsWithOrionPrefix(currentFpgaFilename))
            {
                return FirmwareFileLogic.ConvertOrionToFreedomFpga(currentFpgaFilename);  
            }

            if (FirmwareFileLogic.IsFreedomFpga(currentFpgaFilename))
            {
                string allowedFileTypes;
                FirmwareFileLogic.IcmVersion version = FirmwareFileLogic.GetBoardVersion01(currentFpgaFilename, out allowedFileTypes);
                if (version == FirmwareFileLogic.IcmVersion.Icm1)
                {
                    return FirmwareFileLogic.PadFilterName("frp02".ToLower());
                }

                if (version == FirmwareFileLogic.IcmVersion.Icm2)
                {
                    return FirmwareFileLogic.PadFilterName("frf02".ToLower());
                }
            }
            return "";
        }

        /// <summary>
        /// Reads at most the first 1024 bytes as ASCII and joins tokens 2, 4 and 5. Example: a
        /// header "a b c d e f" gives "c e f". Repeated separators make empty tokens that still
        /// count. An unreadable file gives "", and a header with fewer than six tokens throws
        /// outside the try.
        /// </summary>
        private static string ExtractVersionFromFile(string sFileName)
        {
            var caArray = new byte[MaxBytesToRead];

            try
            {
                var fileStream = new FileStream(sFileName, FileMode.Open, FileAccess.Read);

                fileStream.Read(caArray, 0, MaxBytesToRead);
                fileStream.Close();
            }
            catch
            {
                return "";
            }

            string str = Encoding.ASCII.GetString(caArray);

            string[] parts = str.Split(new[] { '\t', ' ', '\r' });

            return parts[IntrumentTypePos] + " " + parts[VersionPart1Pos] + " " +
                   parts[VersionPart2Pos];
        }

        /// <summary>
        /// Builds one "\t&lt;name&gt;\n" line for each missing path; an empty result means all four
        /// files exist.
        /// </summary>
        private string ListMissingFiles()
        {
            string ret;

            ret = (!FileUtility.FileExistence(_configurationTable))
                      ? "\t" + FileUtility.GetFileName(_configurationTable) +
                        "\n"
                      : "";
            ret += (!FileUtility.FileExistence(_instMainFullPathname))
                       ? "\t" + FileUtility.GetFileName(_instMainFullPathname) +
                         "\n"
                       : "";
            ret += (!FileUtility.FileExistence(_fpgaFullPathname))
                       ? "\t" + FileUtility.GetFileName(_fpgaFullPathname) +
                         "\n"
                       : "";
            ret += (!FileUtility.FileExistence(_bootCodeFullPathname))
                       ? "\t" + FileUtility.GetFileName(_bootCodeFullPathname) +
                         "\n"
                       : "";
            return ret;
        }

        /// <summary>
        /// Shows the missing names under the FilesNotFound text and returns true only when none is
        /// missing.
        /// </summary>
        private bool ValidateFileExistance()
        {
            string strNotExist = ListMissingFiles();

            if (strNotExist.Length != 0)
            {
                MessageBox.Show(Strings.FilesNotFound + "\n" + strNotExist);
            }
            return strNotExist.Length == 0;
        }

        /// <summary>
        /// The dialog's Tag carries the allowed name prefixes, separated by "|", for the FileOk
        /// check. A cancelled dialog returns "", which callers treat as no choice.
        /// </summary>
        private static string BrowseForFile(string sFilter, string sInitialDirectory, string fileType, BrowseOkDelegate browseOkDelegate)
        {
            var dlg = new OpenFileDialog
                          {
                              InitialDirectory = sInitialDirectory,
                              Filter = sFilter,
                              Tag = fileType
                          };


            dlg.FileOk += new CancelEventHandler(browseOkDelegate);
            dlg.ShowDialog();
            return dlg.FileName;
        }

        private static void BrowseFileOk(object sender, CancelEventArgs e)
        {
            CancelIfInvalidFileType((OpenFileDialog)sender, e);
        }

        /// <summary>
        /// Compares the upper-cased file name with each prefix. If none matches, it lists them and
        /// sets Cancel, which keeps the dialog open for another pick.
        /// </summary>
        private static void CancelIfInvalidFileType(OpenFileDialog dlg, CancelEventArgs e)
        {
            string[] fileTypes = dlg.Tag.ToString().Split('|');

            foreach (string fileType in fileTypes)
            {
                if (FileUtility.GetFileName(dlg.FileName).ToUpper().StartsWith(fileType))
                    return;
            }
            MessageBox.Show(Strings.InvalidFile + String.Join(Strings.OrSeparator, fileTypes));

            e.Cancel = true;

            return;
        }

        /// <summary>
        /// Blocks every close, including Shutdown's Close, while a sequence runs, so a download or
        /// reset can't be cut off by closing the form.
        /// </summary>
        private void FwDownloadFormClosing(object sender, FormClosingEventArgs e)
        {
            if (_actionRunner.Running)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Turns the download button on for any non-empty name, but never turns it off; EnableLogic
        /// handles disabling.
        /// </summary>
        private void FileNameTextChanged(object sender, EventArgs e)
        {
            if (((TextBox)sender).Text.Length != 0)
            {
                DownloadButton.Enabled = true;
            }
        }

        /// <summary>
        /// Runs whenever the main firmware name changes, including when it is cleared. On the first
        /// run it copies the instrument's options and overlays the makeup gas setting from the
        /// local config. Then it rebuilds the auto table for the new firmware version and, if auto
        /// is selected and connected, refreshes the table name.
        /// </summary>
        private void InstrumentMainTextChanged(object sender, EventArgs e)
        {
            if (_currentHardwareOptionsData == null)
            {
                _currentHardwareOptionsData = new HardwareOptionsData(_originalHardwareOptions.Data);
                ReadMakeupGas();
            }
            AutoGenerateConfigurationFiles(_isMotorizedVacuumManifold, FirmwareFileLogic.GetInstrumentFwVersion(InstMainToDownloadFileName.Text));
            if (AutogeneratedRadioButton.Checked && _firmwareCommunication.Connected)
            {
                SetAutoGeneratedConfigurationFilename();                    
            }
            FileNameTextChanged(sender, e);
        }

        /// <summary>
        /// Only makeupGasEnabled is applied; when ReadOptions fails, the copied makeup gas type
        /// stays as it is.
        /// </summary>
        private void ReadMakeupGas()
        {
            bool makeupGasEnabled = false, cellGasB = false;
            int elevation = 0;
            if (ConfigDatHelper.ReadOptions(_pelsaraInstalledDirectory, ref makeupGasEnabled, ref cellGasB, ref elevation))
            {
                _currentHardwareOptionsData.MakeupGasType = makeupGasEnabled ? MakeupGasValue.Mfc : MakeupGasValue.Default;
            }
        }

        private bool IsFreedomFirmware()
        {
            return FirmwareFileLogic.IsFreedomFirmware(InstMainToDownloadFileName.Text, FPGAToDownloadFileName.Text, BootCodeToDownloadFileName.Text);
        }

        /// <summary>
        /// Any exception, not only UnauthorizedAccessException, counts as not being an
        /// administrator.
        /// </summary>
        private static bool IsUserAdministrator()
        {
            try
            {
                var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                // We're in a try-catch block; it is possible, and has been observed, that
                // an unauthorized access exception is thrown.
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool EnsureUserAdminPrivileges()
        {
            if (IsUserAdministrator())
            {
                return true;
            }

            MessageBox.Show(Strings.AdminPrivileges, Strings.FirmwareUtility,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Changing IP settings needs administrator rights; a cancelled dialog changes nothing.
        /// </summary>
        private void IpSettingsToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (!EnsureUserAdminPrivileges())
            {
                return;
            }

            var ipSettingsDialog = new IPSettingsDlg();

            if (DialogResult.OK == ipSettingsDialog.ShowDialog())
            {
                ChangeIpSettings(ipSettingsDialog.NetworkAdapterCaption, ipSettingsDialog.NetworkAdapterIpAddress, ipSettingsDialog.InstrumentIpAddress);
            }
        }

        /// <summary>
        /// Writes the address file first and stops if that fails. The sequence downloads the file
        /// to the instrument, then IpChange applies the new addresses to the adapter and the
        /// instrument and updates the settings XML.
        /// </summary>
        private void ChangeIpSettings(string networkAdapterCaption, string networkAdapterIpAddress, string instrumentIpAddress)
        {
            if (!CreateXmlFileToDownload(instrumentIpAddress))
            {
                return;
            }

            List<IAction> ipChangeActions = new List<IAction>
                                        {
                                            new FWDownloadProc(_firmwareCommunication, new List<IFirmwareFileType>
                                                      {
                                                          new XmlFirmwareFile(_pelsaraInstalledDirectory + MdcPelsara),
                                                      })
                                        };
            ipChangeActions.Add(new IpChange(_firmwareCommunication, !_simulation
                                ? (INetworkAdapter)new NetworkAdapter(networkAdapterCaption, networkAdapterIpAddress)
                                : new FakeNetworkAdapter(networkAdapterCaption, networkAdapterIpAddress),
                                instrumentIpAddress, PelsaraXmlWriter.Instance));
            
            StartActions(new IpChangeActionSequence(ipChangeActions));
        }

        /// <summary>
        /// The empty prefix-to-namespace pair stops the serializer from writing xsi and xsd
        /// attributes. FileMode.Create replaces any earlier file. Any error is shown and returns
        /// false.
        /// </summary>
        private bool CreateXmlFileToDownload(string ipAddress)
        {
            var pelsaraSerializer = new XmlSerializer(typeof(global::PelsaRa), new XmlRootAttribute());

            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");

            var pelsara = new global::PelsaRa { network = new PelsaRaNetwork() };

            try
            {
                using (var fileStream = new FileStream(_pelsaraInstalledDirectory + MdcPelsara, FileMode.Create))
                {
                    pelsara.network.ip_address = ipAddress;

                    pelsaraSerializer.Serialize(fileStream, pelsara, namespaces);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Re-reads the newest auto table on each click, then lets EnableLogic decide the buttons
        /// from whether one was found.
        /// </summary>
        private void AutogeneratedRadioButtonMouseClick(object sender, MouseEventArgs e)
        {
            SetAutoGeneratedConfigurationFilename();
            EnableLogic.AutoGeneratedRadioButtonClicked(_configurationTable.Length != 0);
        }

        /// <summary>
        /// Switches to the last browsed custom table, which is empty before any browse.
        /// </summary>
        private void CustomConfigurationRadioButtonMouseClick(object sender, MouseEventArgs e)
        {
            SetCustomConfigurationFilename();
            EnableLogic.CustomConfigurationdRadioButtonClicked(_configurationTable.Length != 0);
        }

        /// <summary>
        /// The dialog edits a copy of the current options; on OK they are copied back and the auto
        /// table is rebuilt and selected as the download table, whichever radio button is checked.
        /// </summary>
        private void HardwareSettingsToolStripMenuItemClick(object sender, EventArgs e)
        {
            var dialog = new HardwareConfigDialog(_currentHardwareOptionsData, _gamaSwInstall, _instrumentModel, 
                _pelsaraInstalledDirectory, _originalHardwareOptions.ChannelBGasOptionAvail, _inStoryTest);

            if (DialogResult.OK == dialog.ShowDialog())
            {
                _currentHardwareOptionsData.Copy(dialog.HardwareOptionsData);
                AutoGenerateConfigurationFiles(_isMotorizedVacuumManifold, FirmwareFileLogic.GetInstrumentFwVersion(InstMainToDownloadFileName.Text));
                SetAutoGeneratedConfigurationFilename();
            }
        }

     #region Interop forms marshalling
        /// <summary>
        /// Functions exported by a native DLL. CharSet.Unicode applies to the string parameter, and
        /// the bool parameters use the default 4-byte Win32 BOOL marshalling.
        /// </summary>
        [DllImport("ConfigurationFileu.dll", CharSet = CharSet.Unicode)]
        internal static extern int CloseSecurityDatabase();

        [DllImport("ConfigurationFileu.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetIsVacuumManifoldPneumatic(bool gamaInstalled, int mneumonicValue);

        [DllImport("ConfigurationFileu.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetPlasmaAuxOption(string sConfigFile, ref bool bPlasmaAuxGas);
        #endregion

        #region Windows Form Designer generated code

        private IContainer components = null;
        private Button DownloadButton;
        private Button CloseButton;
        private Label BootcodeLabel;
        private Label FpgaConfigurationLabel;
        private Label InstrumentMainLabel;
        private StatusStrip StatusStrip;
        private ToolStripStatusLabel toolStripStatusConnection;
        private XpProgressBar progressBarDownload;
        private MenuStrip MenuStrip;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem iPSettingsToolStripMenuItem;
        private Button InstrumentMainBrowseButton;
        private TextBox BootCodeToDownloadFileName;
        private Button FPGAConfigurationBrowseButton;
        private TextBox FPGAToDownloadFileName;
        private TextBox InstMainToDownloadFileName;
        private Button BootCodeBrowseButton;
        private GroupBox InstrumentFirmwareGroupBox;
        private TextBox CurrentInstMainFileName;
        private TextBox CurrentBootCodeFileName;
        private TextBox CurrentFPGAFileName;
        private TextBox ConfigurationCurrentVersionTextBox;
        private GroupBox ConfigurationTableGroupBox;
        private Button CustomConfigurationBrowseButton;
        private TextBox ConfigurationDownloadVersionTextBox;
        private RadioButton CustomConfigurationRadioButton;
        private RadioButton AutogeneratedRadioButton;
        private GroupBox CurrentFirmwareVersionGroupbox;
        private GroupBox DownloadFirmwareVersionGroupbox;
        private Label ConfigurationDownloadVersionLabel;
        private Label ConfigurationCurrentVersionLabel;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TextBox DrcPsFpgaVersionTextBox;
        private TextBox McmFpgaVersionTextBox;
        private TextBox LensFpgaVersionTextBox;
        private TextBox QpsFpgaVersionTextBox;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private ToolStripMenuItem hardwareSettingsToolStripMenuItem;

        /// <summary>
        /// Disposes designer components, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FWDownload));
            this.DownloadButton = new Button();
            this.CloseButton = new Button();
            this.BootcodeLabel = new Label();
            this.FpgaConfigurationLabel = new Label();
            this.InstrumentMainLabel = new Label();
            this.StatusStrip = new StatusStrip();
            this.toolStripStatusConnection = new ToolStripStatusLabel();
            this.MenuStrip = new MenuStrip();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.iPSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.hardwareSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.InstrumentMainBrowseButton = new Button();
            this.BootCodeToDownloadFileName = new TextBox();
            this.FPGAConfigurationBrowseButton = new Button();
            this.FPGAToDownloadFileName = new TextBox();
            this.InstMainToDownloadFileName = new TextBox();
            this.BootCodeBrowseButton = new Button();
            this.InstrumentFirmwareGroupBox = new GroupBox();
            this.CurrentFirmwareVersionGroupbox = new GroupBox();
            this.CurrentInstMainFileName = new TextBox();
            this.CurrentBootCodeFileName = new TextBox();
            this.CurrentFPGAFileName = new TextBox();
            this.DownloadFirmwareVersionGroupbox = new GroupBox();
            this.ConfigurationCurrentVersionTextBox = new TextBox();
            this.ConfigurationTableGroupBox = new GroupBox();
            this.ConfigurationDownloadVersionLabel = new Label();
            this.ConfigurationCurrentVersionLabel = new Label();
            this.CustomConfigurationBrowseButton = new Button();
            this.CustomConfigurationRadioButton = new RadioButton();
            this.AutogeneratedRadioButton = new RadioButton();
            this.ConfigurationDownloadVersionTextBox = new TextBox();
            this.groupBox1 = new GroupBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.DrcPsFpgaVersionTextBox = new TextBox();
            this.McmFpgaVersionTextBox = new TextBox();
            this.LensFpgaVersionTextBox = new TextBox();
            this.QpsFpgaVersionTextBox = new TextBox();
            this.progressBarDownload = new XpProgressBar();
            this.StatusStrip.SuspendLayout();
            this.MenuStrip.SuspendLayout();
            this.InstrumentFirmwareGroupBox.SuspendLayout();
            this.CurrentFirmwareVersionGroupbox.SuspendLayout();
            this.DownloadFirmwareVersionGroupbox.SuspendLayout();
            this.ConfigurationTableGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // DownloadButton
            // 
            resources.ApplyResources(this.DownloadButton, "DownloadButton");
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Click += new EventHandler(this.DownloadClick);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Click += new EventHandler(this.CloseClick);
            // 
            // BootcodeLabel
            // 
            this.BootcodeLabel.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.BootcodeLabel, "BootcodeLabel");
            this.BootcodeLabel.Name = "BootcodeLabel";
            // 
            // FpgaConfigurationLabel
            // 
            this.FpgaConfigurationLabel.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.FpgaConfigurationLabel, "FpgaConfigurationLabel");
            this.FpgaConfigurationLabel.Name = "FpgaConfigurationLabel";
            // 
            // InstrumentMainLabel
            // 
            this.InstrumentMainLabel.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.InstrumentMainLabel, "InstrumentMainLabel");
            this.InstrumentMainLabel.Name = "InstrumentMainLabel";
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusConnection});
            resources.ApplyResources(this.StatusStrip, "StatusStrip");
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.SizingGrip = false;
            this.StatusStrip.Stretch = false;
            // 
            // toolStripStatusConnection
            // 
            resources.ApplyResources(this.toolStripStatusConnection, "toolStripStatusConnection");
            this.toolStripStatusConnection.Name = "toolStripStatusConnection";
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new ToolStripItem[] {
            this.optionsToolStripMenuItem});
            resources.ApplyResources(this.MenuStrip, "MenuStrip");
            this.MenuStrip.Name = "MenuStrip";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.iPSettingsToolStripMenuItem,
            this.hardwareSettingsToolStripMenuItem});
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            // 
            // iPSettingsToolStripMenuItem
            // 
            this.iPSettingsToolStripMenuItem.Name = "iPSettingsToolStripMenuItem";
            resources.ApplyResources(this.iPSettingsToolStripMenuItem, "iPSettingsToolStripMenuItem");
            this.iPSettingsToolStripMenuItem.Click += new EventHandler(this.IpSettingsToolStripMenuItemClick);
            // 
            // hardwareSettingsToolStripMenuItem
            // 
            this.hardwareSettingsToolStripMenuItem.Name = "hardwareSettingsToolStripMenuItem";
            resources.ApplyResources(this.hardwareSettingsToolStripMenuItem, "hardwareSettingsToolStripMenuItem");
            this.hardwareSettingsToolStripMenuItem.Click += new EventHandler(this.HardwareSettingsToolStripMenuItemClick);
            // 
            // InstrumentMainBrowseButton
            // 
            resources.ApplyResources(this.InstrumentMainBrowseButton, "InstrumentMainBrowseButton");
            this.InstrumentMainBrowseButton.Name = "InstrumentMainBrowseButton";
            this.InstrumentMainBrowseButton.Click += new EventHandler(this.BrowseInstrumentMainClick);
            // 
            // BootCodeToDownloadFileName
            // 
            this.BootCodeToDownloadFileName.CausesValidation = false;
            resources.ApplyResources(this.BootCodeToDownloadFileName, "BootCodeToDownloadFileName");
            this.BootCodeToDownloadFileName.Name = "BootCodeToDownloadFileName";
            this.BootCodeToDownloadFileName.ReadOnly = true;
            this.BootCodeToDownloadFileName.TabStop = false;
            this.BootCodeToDownloadFileName.TextChanged += new EventHandler(this.FileNameTextChanged);
            // 
            // FPGAConfigurationBrowseButton
            // 
            resources.ApplyResources(this.FPGAConfigurationBrowseButton, "FPGAConfigurationBrowseButton");
            this.FPGAConfigurationBrowseButton.Name = "FPGAConfigurationBrowseButton";
            this.FPGAConfigurationBrowseButton.Click += new EventHandler(this.BrowseFpgaConfigurationClick);
            // 
            // FPGAToDownloadFileName
            // 
            this.FPGAToDownloadFileName.CausesValidation = false;
            resources.ApplyResources(this.FPGAToDownloadFileName, "FPGAToDownloadFileName");
            this.FPGAToDownloadFileName.Name = "FPGAToDownloadFileName";
            this.FPGAToDownloadFileName.ReadOnly = true;
            this.FPGAToDownloadFileName.TabStop = false;
            this.FPGAToDownloadFileName.TextChanged += new EventHandler(this.FileNameTextChanged);
            // 
            // InstMainToDownloadFileName
            // 
            this.InstMainToDownloadFileName.CausesValidation = false;
            resources.ApplyResources(this.InstMainToDownloadFileName, "InstMainToDownloadFileName");
            this.InstMainToDownloadFileName.Name = "InstMainToDownloadFileName";
            this.InstMainToDownloadFileName.ReadOnly = true;
            this.InstMainToDownloadFileName.TabStop = false;
            this.InstMainToDownloadFileName.TextChanged += new EventHandler(this.InstrumentMainTextChanged);
            // 
            // BootCodeBrowseButton
            // 
            resources.ApplyResources(this.BootCodeBrowseButton, "BootCodeBrowseButton");
            this.BootCodeBrowseButton.Name = "BootCodeBrowseButton";
            this.BootCodeBrowseButton.Click += new EventHandler(this.BrowseBootCodeClick);
            // 
            // InstrumentFirmwareGroupBox
            // 
            this.InstrumentFirmwareGroupBox.Controls.Add(this.BootcodeLabel);
            this.InstrumentFirmwareGroupBox.Controls.Add(this.FpgaConfigurationLabel);
            this.InstrumentFirmwareGroupBox.Controls.Add(this.InstrumentMainLabel);
            this.InstrumentFirmwareGroupBox.Controls.Add(this.CurrentFirmwareVersionGroupbox);
            this.InstrumentFirmwareGroupBox.Controls.Add(this.DownloadFirmwareVersionGroupbox);
            this.InstrumentFirmwareGroupBox.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.InstrumentFirmwareGroupBox, "InstrumentFirmwareGroupBox");
            this.InstrumentFirmwareGroupBox.Name = "InstrumentFirmwareGroupBox";
            this.InstrumentFirmwareGroupBox.TabStop = false;
            // 
            // CurrentFirmwareVersionGroupbox
            // 
            this.CurrentFirmwareVersionGroupbox.Controls.Add(this.CurrentInstMainFileName);
            this.CurrentFirmwareVersionGroupbox.Controls.Add(this.CurrentBootCodeFileName);
            this.CurrentFirmwareVersionGroupbox.Controls.Add(this.CurrentFPGAFileName);
            resources.ApplyResources(this.CurrentFirmwareVersionGroupbox, "CurrentFirmwareVersionGroupbox");
            this.CurrentFirmwareVersionGroupbox.Name = "CurrentFirmwareVersionGroupbox";
            this.CurrentFirmwareVersionGroupbox.TabStop = false;
            // 
            // CurrentInstMainFileName
            // 
            resources.ApplyResources(this.CurrentInstMainFileName, "CurrentInstMainFileName");
            this.CurrentInstMainFileName.Name = "CurrentInstMainFileName";
            this.CurrentInstMainFileName.ReadOnly = true;
            this.CurrentInstMainFileName.TabStop = false;
            // 
            // CurrentBootCodeFileName
            // 
            resources.ApplyResources(this.CurrentBootCodeFileName, "CurrentBootCodeFileName");
            this.CurrentBootCodeFileName.Name = "CurrentBootCodeFileName";
            this.CurrentBootCodeFileName.ReadOnly = true;
            this.CurrentBootCodeFileName.TabStop = false;
            // 
            // CurrentFPGAFileName
            // 
            resources.ApplyResources(this.CurrentFPGAFileName, "CurrentFPGAFileName");
            this.CurrentFPGAFileName.Name = "CurrentFPGAFileName";
            this.CurrentFPGAFileName.ReadOnly = true;
            this.CurrentFPGAFileName.TabStop = false;
            // 
            // DownloadFirmwareVersionGroupbox
            // 
            this.DownloadFirmwareVersionGroupbox.Controls.Add(this.FPGAToDownloadFileName);
            this.DownloadFirmwareVersionGroupbox.Controls.Add(this.InstMainToDownloadFileName);
            this.DownloadFirmwareVersionGroupbox.Controls.Add(this.BootCodeBrowseButton);
            this.DownloadFirmwareVersionGroupbox.Controls.Add(this.InstrumentMainBrowseButton);
            this.DownloadFirmwareVersionGroupbox.Controls.Add(this.BootCodeToDownloadFileName);
            this.DownloadFirmwareVersionGroupbox.Controls.Add(this.FPGAConfigurationBrowseButton);
            resources.ApplyResources(this.DownloadFirmwareVersionGroupbox, "DownloadFirmwareVersionGroupbox");
            this.DownloadFirmwareVersionGroupbox.Name = "DownloadFirmwareVersionGroupbox";
            this.DownloadFirmwareVersionGroupbox.TabStop = false;
            // 
            // ConfigurationCurrentVersionTextBox
            // 
            resources.ApplyResources(this.ConfigurationCurrentVersionTextBox, "ConfigurationCurrentVersionTextBox");
            this.ConfigurationCurrentVersionTextBox.Name = "ConfigurationCurrentVersionTextBox";
            this.ConfigurationCurrentVersionTextBox.ReadOnly = true;
            this.ConfigurationCurrentVersionTextBox.TabStop = false;
            // 
            // ConfigurationTableGroupBox
            // 
            this.ConfigurationTableGroupBox.Controls.Add(this.ConfigurationDownloadVersionLabel);
            this.ConfigurationTableGroupBox.Controls.Add(this.ConfigurationCurrentVersionLabel);
            this.ConfigurationTableGroupBox.Controls.Add(this.CustomConfigurationBrowseButton);
            this.ConfigurationTableGroupBox.Controls.Add(this.ConfigurationCurrentVersionTextBox);
            this.ConfigurationTableGroupBox.Controls.Add(this.CustomConfigurationRadioButton);
            this.ConfigurationTableGroupBox.Controls.Add(this.AutogeneratedRadioButton);
            this.ConfigurationTableGroupBox.Controls.Add(this.ConfigurationDownloadVersionTextBox);
            this.ConfigurationTableGroupBox.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.ConfigurationTableGroupBox, "ConfigurationTableGroupBox");
            this.ConfigurationTableGroupBox.Name = "ConfigurationTableGroupBox";
            this.ConfigurationTableGroupBox.TabStop = false;
            // 
            // ConfigurationDownloadVersionLabel
            // 
            resources.ApplyResources(this.ConfigurationDownloadVersionLabel, "ConfigurationDownloadVersionLabel");
            this.ConfigurationDownloadVersionLabel.Name = "ConfigurationDownloadVersionLabel";
            // 
            // ConfigurationCurrentVersionLabel
            // 
            resources.ApplyResources(this.ConfigurationCurrentVersionLabel, "ConfigurationCurrentVersionLabel");
            this.ConfigurationCurrentVersionLabel.Name = "ConfigurationCurrentVersionLabel";
            // 
            // CustomConfigurationBrowseButton
            // 
            resources.ApplyResources(this.CustomConfigurationBrowseButton, "CustomConfigurationBrowseButton");
            this.CustomConfigurationBrowseButton.Name = "CustomConfigurationBrowseButton";
            this.CustomConfigurationBrowseButton.Click += new EventHandler(this.BrowseCustomConfigurationClick);
            // 
            // CustomConfigurationRadioButton
            // 
            resources.ApplyResources(this.CustomConfigurationRadioButton, "CustomConfigurationRadioButton");
            this.CustomConfigurationRadioButton.Name = "CustomConfigurationRadioButton";
            this.CustomConfigurationRadioButton.UseVisualStyleBackColor = true;
            this.CustomConfigurationRadioButton.MouseClick += new MouseEventHandler(this.CustomConfigurationRadioButtonMouseClick);
            // 
            // AutogeneratedRadioButton
            // 
            resources.ApplyResources(this.AutogeneratedRadioButton, "AutogeneratedRadioButton");
            this.AutogeneratedRadioButton.Checked = true;
            this.AutogeneratedRadioButton.Name = "AutogeneratedRadioButton";
            this.AutogeneratedRadioButton.TabStop = true;
            this.AutogeneratedRadioButton.UseVisualStyleBackColor = true;
            this.AutogeneratedRadioButton.MouseClick += new MouseEventHandler(this.AutogeneratedRadioButtonMouseClick);
            // 
            // ConfigurationDownloadVersionTextBox
            // 
            resources.ApplyResources(this.ConfigurationDownloadVersionTextBox, "ConfigurationDownloadVersionTextBox");
            this.ConfigurationDownloadVersionTextBox.Name = "ConfigurationDownloadVersionTextBox";
            this.ConfigurationDownloadVersionTextBox.ReadOnly = true;
            this.ConfigurationDownloadVersionTextBox.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.FlatStyle = FlatStyle.System;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FlatStyle = FlatStyle.System;
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FlatStyle = FlatStyle.System;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FlatStyle = FlatStyle.System;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FlatStyle = FlatStyle.System;
            this.label1.Name = "label1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.DrcPsFpgaVersionTextBox);
            this.groupBox2.Controls.Add(this.McmFpgaVersionTextBox);
            this.groupBox2.Controls.Add(this.LensFpgaVersionTextBox);
            this.groupBox2.Controls.Add(this.QpsFpgaVersionTextBox);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // DrcPsFpgaVersionTextBox
            // 
            resources.ApplyResources(this.DrcPsFpgaVersionTextBox, "DrcPsFpgaVersionTextBox");
            this.DrcPsFpgaVersionTextBox.Name = "DrcPsFpgaVersionTextBox";
            this.DrcPsFpgaVersionTextBox.ReadOnly = true;
            this.DrcPsFpgaVersionTextBox.TabStop = false;
            // 
            // McmFpgaVersionTextBox
            // 
            resources.ApplyResources(this.McmFpgaVersionTextBox, "McmFpgaVersionTextBox");
            this.McmFpgaVersionTextBox.Name = "McmFpgaVersionTextBox";
            this.McmFpgaVersionTextBox.ReadOnly = true;
            this.McmFpgaVersionTextBox.TabStop = false;
            // 
            // LensFpgaVersionTextBox
            // 
            resources.ApplyResources(this.LensFpgaVersionTextBox, "LensFpgaVersionTextBox");
            this.LensFpgaVersionTextBox.Name = "LensFpgaVersionTextBox";
            this.LensFpgaVersionTextBox.ReadOnly = true;
            this.LensFpgaVersionTextBox.TabStop = false;
            // 
            // QpsFpgaVersionTextBox
            // 
            resources.ApplyResources(this.QpsFpgaVersionTextBox, "QpsFpgaVersionTextBox");
            this.QpsFpgaVersionTextBox.Name = "QpsFpgaVersionTextBox";
            this.QpsFpgaVersionTextBox.ReadOnly = true;
            this.QpsFpgaVersionTextBox.TabStop = false;
            // 
            // progressBarDownload
            // 
            resources.ApplyResources(this.progressBarDownload, "progressBarDownload");
            this.progressBarDownload.ColorBackGround = Color.White;
            this.progressBarDownload.ColorBarBorder = SystemColors.GradientActiveCaption;
            this.progressBarDownload.ColorBarCenter = Color.Blue;
            this.progressBarDownload.ColorText = Color.Black;
            this.progressBarDownload.GradientStyle = GradientMode.Horizontal;
            this.progressBarDownload.Name = "progressBarDownload";
            this.progressBarDownload.Position = 0;
            this.progressBarDownload.PositionMax = 100;
            this.progressBarDownload.PositionMin = 0;
            this.progressBarDownload.SteepDistance = 0;
            this.progressBarDownload.SteepWidth = 2;
            this.progressBarDownload.TextShadow = false;
            this.progressBarDownload.TextShadowAlpha = 0;
            // 
            // FWDownload
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.progressBarDownload);
            this.Controls.Add(this.StatusStrip);
            this.Controls.Add(this.MenuStrip);
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ConfigurationTableGroupBox);
            this.Controls.Add(this.InstrumentFirmwareGroupBox);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.MenuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWDownload";
            this.FormClosing += new FormClosingEventHandler(this.FwDownloadFormClosing);
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.InstrumentFirmwareGroupBox.ResumeLayout(false);
            this.CurrentFirmwareVersionGroupbox.ResumeLayout(false);
            this.CurrentFirmwareVersionGroupbox.PerformLayout();
            this.DownloadFirmwareVersionGroupbox.ResumeLayout(false);
            this.DownloadFirmwareVersionGroupbox.PerformLayout();
            this.ConfigurationTableGroupBox.ResumeLayout(false);
            this.ConfigurationTableGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
