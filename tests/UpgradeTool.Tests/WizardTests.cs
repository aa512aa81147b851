/*
 * Drives the upgrade wizard through UpgradeHost, the way the instrument application does. Every
 * test runs against a fresh temp tree of method, DAC and SmartTune files. Each test starts a host
 * over the three folders and steps pages with the Next, Back and Cancel commands. It then checks
 * which commands can execute, the file list and gas settings, the log file and the audit messages
 * written to output. Dispose removes the tree.
 */
using System;
using System.IO;
using System.Linq;
using CommonControls.Gases;
using CommonControls.Upgrade.ViewModels;
using DRALAREN.PelsaRa.UpgradeTool.ViewModels;
using DRALAREN.PelsaRa.Utility;
using ElanHost;
using Xunit;

namespace UpgradeTool.Tests
{
    /// <summary>
    /// The upgrade wizard as the instrument application drives it (ElanHost's UpgradeHost), on
    /// folders of files written here. One class: the host sets the static audit trail service.
    /// </summary>
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance, so tests never share files.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "UpgradeToolTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The host writes audit messages here; AuditingChallengesLeavingTheFileTypePage reads them
        /// back.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private UpgradeHost host;

        public WizardTests()
        {
            // Each line is one of the file's entries. Broken.rdb's "not a setting" line is what
            // the SmartTune test expects to see reported as an error.
            Write("methods", "Fe.umf", "Fe 56 DRC 0.6 0 0 0.45", "As 75 KED 0 4.0 0 0.25");
            Write("methods", "Se.umf", "Se 78 DRC 0 0.5 0 0.45");
            Write("dacs", "Cell.dac", "1 -12.5 -18 Cell rod offset");
            Write("tunes", "Good.rdb", "Nebulizer = 0.95");
            Write("tunes", "Broken.rdb", "Nebulizer = 0.9", "not a setting");
        }

        /// <summary>
        /// The log sits inside root, so Dispose removes it too. It exists only once an upgrade has
        /// run.
        /// </summary>
        private string Log
        {
            get { return Path.Combine(root, "upgrade.log"); }
        }

        private void Write(string folder, string file, params string[] lines)
        {
            Directory.CreateDirectory(Path.Combine(root, folder));
            File.WriteAllLines(Path.Combine(root, folder, file), lines);
        }

        /// <summary>
        /// Each call replaces host, so Wizard and host.Closed always refer to the latest start.
        /// </summary>
        private WizardViewModel Start(string auditReason = null, bool isModelX = false)
        {
            // The audit reason, log path and output writer go straight to the host; a null reason
            // is passed when a test gives none.
            host = new UpgradeHost(new[] { "methods", "dacs", "tunes" }.Select(f => Path.Combine(root, f)), isModelX, auditReason, Log, output);
            return host.Wizard;
        }

        private static bool CanNext(WizardViewModel wizard)
        {
            return wizard.MoveNextCommand.CanExecute(null);
        }

        private static bool CanBack(WizardViewModel wizard)
        {
            return wizard.MovePreviousCommand.CanExecute(null);
        }

        /// <summary>
        /// Type page, then Next to the folder page, ticks the folder, and Next to the file page.
        /// </summary>
        private FileSelectionPageViewModel ToFilePage(WizardViewModel wizard, string type, string folder)
        {
            // Neither flag set means the methods file type.
            FileTypeSelectionPageViewModel typePage = (FileTypeSelectionPageViewModel)wizard.CurrentPage;
            typePage.IsDac = type == "dac";
            typePage.IsSmartTune = type == "tunes";
            wizard.MoveNextCommand.Execute(null);
            // Single throws if no folder name, or more than one, ends with the given suffix.
            wizard.UpgradeFilesModel.FoldersModel.Single(f => f.Name.EndsWith(folder)).Convert = true;
            wizard.MoveNextCommand.Execute(null);
            return (FileSelectionPageViewModel)wizard.CurrentPage;
        }

        [Theory]
        [InlineData("methods", "methods", new[] { "Fe.umf", "Se.umf" })]
        [InlineData("dac", "dacs", new[] { "Cell.dac" })]
        [InlineData("tunes", "tunes", new[] { "Broken.rdb", "Good.rdb" })]
        public void WalkGoesPageByPageAndListsTheTickedFoldersFiles(string type, string folder, string[] files)
        {
            // On the first page Next is enabled and Back is not.
            WizardViewModel wizard = Start();
            Assert.True(CanNext(wizard));
            Assert.False(CanBack(wizard));

            ((FileTypeSelectionPageViewModel)wizard.CurrentPage).IsDac = type == "dac";
            ((FileTypeSelectionPageViewModel)wizard.CurrentPage).IsSmartTune = type == "tunes";
            wizard.MoveNextCommand.Execute(null);
            Assert.True(wizard.IsOnFolderSelectionPage);
            // Next stays disabled until at least one folder is ticked.
            Assert.False(CanNext(wizard));
            Assert.True(CanBack(wizard));

            wizard.UpgradeFilesModel.FoldersModel.Single(f => f.Name.EndsWith(folder)).Convert = true;
            Assert.True(CanNext(wizard));
            wizard.MoveNextCommand.Execute(null);
            FileSelectionPageViewModel page = (FileSelectionPageViewModel)wizard.CurrentPage;
            // The expected order is by file name, so Broken.rdb is listed before Good.rdb.
            Assert.Equal(files, page.FilesViewModel.Select(f => f.FileName));
            Assert.True(wizard.IsOnUpgradePage);

            // Two Back steps lead from the file page through the folder page to the type page.
            wizard.MovePreviousCommand.Execute(null);
            wizard.MovePreviousCommand.Execute(null);
            Assert.IsType<FileTypeSelectionPageViewModel>(wizard.CurrentPage);
        }

        [Fact]
        public void GasesStartAtTheModelsDefaultsAndPicksCheckTheMethods()
        {
            // Model X starts with Helium/KED on cell A and Methane/DRC on cell B.
            FileSelectionPageViewModel page = ToFilePage(Start(isModelX: true), "methods", "methods");
            GasesInfoViewModel gases = page.GasesInfoViewModel;
            Assert.Equal(new object[] { GasEnum.Helium.Value(), Mode.KED, GasEnum.Methane.Value(), Mode.DRC },
                new object[] { gases.CellGasAType, gases.CellGasAMode, gases.CellGasBType, gases.CellGasBMode });

            // The default model starts Se unticked with an error, because its DRC line is on cell
            // B while the default DRC gas (Ammonia) is on cell A.
            page = ToFilePage(Start(), "methods", "methods");
            gases = page.GasesInfoViewModel;
            FileViewModel se = page.FilesViewModel.Single(f => f.FileName == "Se.umf");
            // Se runs DRC on cell B only, but the default DRC gas (Ammonia) is on cell A.
            Assert.False(se.Convert);
            Assert.NotNull(se["FileName"]);
            Assert.True(page.FilesViewModel.Single(f => f.FileName == "Fe.umf").Convert);

            // Picking Ammonia for cell B renames cell A's gas, and cell B may not hold Ammonia.
            gases.CellGasBType = GasEnum.Ammonia.Value();
            // Ammonia picked for cell B renames cell A's gas to Ammonia-1 and forces cell B to
            // DRC. Next stays disabled while this pick stands.
            Assert.Equal("Ammonia-1", gases.CellGasAName);
            Assert.Equal(Mode.DRC, gases.CellGasBMode);
            Assert.False(CanNext(Wizard));

            // Both cells DRC: Se's cell B line matches now, Fe's KED line on cell B no longer does.
            gases.CellGasBType = GasEnum.Hydrogen.Value();
            Assert.Null(se["FileName"]);
            Assert.NotNull(page.FilesViewModel.Single(f => f.FileName == "Fe.umf")["FileName"]);
            Assert.False(CanNext(Wizard));
            // Only Se is ticked, and it now has no error, so Next becomes enabled.
            page.AllFilesChecked = false;
            se.Convert = true;
            Assert.True(CanNext(Wizard));

            // Giving cell B the same name as cell A makes cell A's name unique again, this time as
            // Ammonia-2.
            gases.CellGasBName = gases.CellGasAName;
            Assert.Equal("Ammonia-2", gases.CellGasAName);
        }

        private WizardViewModel Wizard
        {
            get { return host.Wizard; }
        }

        [Fact]
        public void SmartTuneFileWithAnErrorStartsUntickedAndCannotBeUpgraded()
        {
            // The broken file starts unticked, with its bad line in the error text. Good.rdb alone
            // still allows Next.
            FileSelectionPageViewModel page = ToFilePage(Start(), "tunes", "tunes");
            FileViewModel broken = page.FilesViewModel.Single(f => f.FileName == "Broken.rdb");
            Assert.False(broken.Convert);
            Assert.Contains("not a setting", broken["FileName"]);
            Assert.True(CanNext(Wizard));

            // Ticking all files includes the broken one, which disables Next.
            page.AllFilesChecked = true;
            Assert.False(CanNext(Wizard));
        }

        [Fact]
        public void UpgradeLogsTheTickedFilesAndTheCompletePageShowsTheLog()
        {
            // Next from the file page runs the upgrade and lands on the last page, where Back is
            // disabled.
            FileSelectionPageViewModel page = ToFilePage(Start(), "methods", "methods");
            Wizard.MoveNextCommand.Execute(null);

            Assert.True(Wizard.IsOnLastPage);
            Assert.False(CanBack(Wizard));
            Assert.Equal(Log, Wizard.UpgradeFilesModel.LogFilePath);
            string[] log = File.ReadAllLines(Log);
            // Fe was ticked and is logged. Se started unticked and does not appear. The default
            // cell A gas, Ammonia, is logged.
            Assert.Contains("upgraded " + Path.Combine(root, "methods", "Fe.umf"), log);
            Assert.DoesNotContain(log, l => l.Contains("Se.umf"));
            Assert.Contains(log, l => l.Contains("cell gas A: Ammonia"));
        }

        [Fact]
        public void CancelClosesWithoutUpgrading()
        {
            ToFilePage(Start(), "dac", "dacs");
            // Cancel closes the host before any upgrade, so no log file is written.
            Wizard.CancelCommand.Execute(null);

            Assert.True(host.Closed);
            Assert.False(File.Exists(Log));
        }

        [Fact]
        public void AuditingChallengesLeavingTheFileTypePage()
        {
            // With the reason "reject" the wizard stays on the type page when Next is pressed.
            WizardViewModel wizard = Start("reject");
            wizard.MoveNextCommand.Execute(null);
            Assert.IsType<FileTypeSelectionPageViewModel>(wizard.CurrentPage);

            // An accepted reason lets Next through, disables adding folders, and puts an Accepted
            // audit line in the output.
            wizard = Start("after service");
            ((FileTypeSelectionPageViewModel)wizard.CurrentPage).IsDac = true;
            wizard.MoveNextCommand.Execute(null);
            Assert.True(wizard.IsOnFolderSelectionPage);
            Assert.False(((FolderSelectionPageViewModel)wizard.CurrentPage).AddFolderCommand.CanExecute(null));
            Assert.Contains("UD_MethodUpgradeDac: Accepted", output.ToString());

            wizard.UpgradeFilesModel.FoldersModel.Single(f => f.Name.EndsWith("dacs")).Convert = true;
            // The first Next reaches the file page and the second runs the upgrade, which writes
            // the reason into the log.
            wizard.MoveNextCommand.Execute(null);
            wizard.MoveNextCommand.Execute(null);
            Assert.Contains("reason: after service", File.ReadAllLines(Log));
        }

        public void Dispose()
        {
            // A recursive delete, because root holds subfolders and the log.
            Directory.Delete(root, true);
        }
    }
}
