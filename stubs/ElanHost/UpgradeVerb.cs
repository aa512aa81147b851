// Stand-in for the instrument application's upgrade tool menu: creates the upgrade wizard (011)
// through UpgradeHost and drives it with a user's steps from a file, or shows its view (Windows).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using CommonControls.Gases;
using CommonControls.Upgrade.ViewModels;
using DRALAREN.PelsaRa.UpgradeTool.ViewModels;
using DRALAREN.PelsaRa.Utility;
using FolderModel = DRALAREN.PelsaRa.UpgradeTool.Models.FolderModel;

namespace ElanHost
{
    /// <summary>
    /// Verb "upgrade FILE [view]" (FILE a full path: the host runs in its own folder). FILE's lines, blank ones and '#' comments aside:
    ///   host:  folder PATH (a folder the wizard lists), browse PATH|cancel (the answer to the next
    ///          folder browse), modelx, audit REASON|reject (security, auditing and challenging on),
    ///          log PATH (the conversion's log file; default upgrade.log in the temporary folder)
    ///   user:  type method|dac|smarttune, next, back, cancel, add (Add folder), tick NAME, untick NAME
    ///          (a folder by its path or last name, or a file on the file page), all on|off, gas A|B GAS, gasname A|B NAME,
    ///          gasmode A|B MODE
    /// Without "view" it runs the user's steps and prints each page; with "view" it shows the wizard
    /// (WPF, Windows only) and ignores them.
    /// </summary>
    internal static class UpgradeVerb
    {
        public static int Run(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: ElanHost upgrade FILE [view]");
                return 2;
            }
            string[] lines = File.ReadAllLines(args[0]).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
            Func<string, IEnumerable<string>> values = key => lines.Where(l => l.StartsWith(key + " ")).Select(l => l.Substring(key.Length + 1).Trim());
            // Paths in FILE are taken from FILE's folder.
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            Func<string, string> full = path => Path.GetFullPath(Path.Combine(folder, path));
            string log = values("log").Select(full).LastOrDefault() ?? Path.Combine(Path.GetTempPath(), "upgrade.log");
            UpgradeHost host = new UpgradeHost(values("folder").Select(full), lines.Contains("modelx"), values("audit").LastOrDefault(), log, Console.Out);
            foreach (string answer in values("browse"))
            {
                host.BrowseAnswers.Enqueue(answer == "cancel" ? answer : full(answer));
            }
            if (args.Contains("view"))
            {
                UpgradeWindow.Show(host);
                return 0;
            }
            Print(host);
            string[] hostKeys = { "folder", "browse", "modelx", "audit", "log" };
            foreach (string step in lines.Where(l => !hostKeys.Contains(l.Split(' ')[0])))
            {
                if (host.Closed)
                {
                    break;
                }
                Console.WriteLine("> " + step);
                try
                {
                    Do(host.Wizard, step.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
                Print(host);
            }
            return 0;
        }

        private static void Do(WizardViewModel wizard, string[] s)
        {
            string arg = s.Length > 1 ? s[1] : "";
            FileSelectionPageViewModel filePage = wizard.CurrentPage as FileSelectionPageViewModel;
            FileTypeSelectionPageViewModel typePage = wizard.CurrentPage as FileTypeSelectionPageViewModel;
            GasesInfoViewModel gases = filePage == null ? null : filePage.GasesInfoViewModel;
            switch (s[0])
            {
                case "type":
                    typePage.IsMethod = arg == "method";
                    typePage.IsDac = arg == "dac";
                    typePage.IsSmartTune = arg == "smarttune";
                    break;
                case "next":
                    Click(wizard.MoveNextCommand, "Next");
                    break;
                case "back":
                    Click(wizard.MovePreviousCommand, "Back");
                    break;
                case "cancel":
                    Click(wizard.CancelCommand, "Cancel");
                    break;
                case "add":
                    Click(((FolderSelectionPageViewModel)wizard.CurrentPage).AddFolderCommand, "Add folder");
                    break;
                case "tick":
                case "untick":
                    string name = string.Join(" ", s.Skip(1));
                    if (filePage != null)
                    {
                        filePage.FilesViewModel.Single(f => f.FileName == name).Convert = s[0] == "tick";
                    }
                    else
                    {
                        wizard.UpgradeFilesModel.FoldersModel.Single(f => f.Name == name || Path.GetFileName(f.Name) == name).Convert = s[0] == "tick";
                    }
                    break;
                case "all":
                    filePage.AllFilesChecked = arg == "on";
                    break;
                case "gas":
                    int type = (int)Enum.Parse(typeof(GasEnum), s[2], true);
                    if (arg == "A") gases.CellGasAType = type; else gases.CellGasBType = type;
                    break;
                case "gasname":
                    if (arg == "A") gases.CellGasAName = s[2]; else gases.CellGasBName = s[2];
                    break;
                case "gasmode":
                    Mode mode = (Mode)Enum.Parse(typeof(Mode), s[2], true);
                    if (arg == "A") gases.CellGasAMode = mode; else gases.CellGasBMode = mode;
                    break;
                default:
                    throw new ArgumentException("unknown step " + s[0]);
            }
        }

        private static void Click(ICommand command, string name)
        {
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
            else
            {
                Console.WriteLine(name + " is disabled");
            }
        }

        /// <summary>
        /// What the wizard shows: the page, Back and Next, and the page's lists and ticks.
        /// </summary>
        private static void Print(UpgradeHost host)
        {
            WizardViewModel wizard = host.Wizard;
            if (host.Closed)
            {
                Console.WriteLine("closed");
                return;
            }
            Console.WriteLine("[{0}] Back {1}, Next {2}", wizard.CurrentPage.DisplayName,
                OnOff(wizard.MovePreviousCommand.CanExecute(null)), OnOff(wizard.MoveNextCommand.CanExecute(null)));
            FileTypeSelectionPageViewModel typePage = wizard.CurrentPage as FileTypeSelectionPageViewModel;
            FileSelectionPageViewModel filePage = wizard.CurrentPage as FileSelectionPageViewModel;
            if (typePage != null)
            {
                Console.WriteLine("  ({0}) method  ({1}) DAC  ({2}) SmartTune", Tick(typePage.IsMethod), Tick(typePage.IsDac), Tick(typePage.IsSmartTune));
            }
            else if (wizard.IsOnFolderSelectionPage)
            {
                foreach (FolderModel folder in wizard.UpgradeFilesModel.FoldersModel)
                {
                    Console.WriteLine("  [{0}] {1}", Tick(folder.Convert), folder.Name);
                }
            }
            else if (filePage != null)
            {
                Console.WriteLine("  " + filePage.MainText);
                if (filePage.IsMethod)
                {
                    GasesInfoViewModel g = filePage.GasesInfoViewModel;
                    Console.WriteLine("  gas A {0} \"{1}\" {2}, gas B {3} \"{4}\" {5}", (GasEnum)g.CellGasAType, g.CellGasAName, g.CellGasAMode,
                        (GasEnum)g.CellGasBType, g.CellGasBName, g.CellGasBMode);
                }
                if (filePage.HasNoData)
                {
                    Console.WriteLine("  " + filePage.NoFilesText);
                }
                else
                {
                    Console.WriteLine("  [{0}] all files", Tick(filePage.AllFilesChecked == true));
                }
                foreach (FileViewModel file in filePage.FilesViewModel)
                {
                    string error = file["FileName"];
                    Console.WriteLine("  [{0}] {1}{2}", Tick(file.Convert), file.FileName, error == null ? "" : "  ! " + error);
                }
            }
            else if (wizard.IsOnLastPage)
            {
                string log = wizard.UpgradeFilesModel.LogFilePath;
                Console.WriteLine("  log file: " + log);
                if (log != null && File.Exists(log))
                {
                    foreach (string line in File.ReadAllLines(log))
                    {
                        Console.WriteLine("  | " + line);
                    }
                }
            }
        }

        private static string OnOff(bool on)
        {
            return on ? "on" : "off";
        }

        private static string Tick(bool on)
        {
            return on ? "x" : " ";
        }
    }

    /// <summary>
    /// The wizard's window as the instrument application shows it: WizardView over the host's
    /// WizardViewModel, F1 for the page's help, closed on RequestClose. WPF: runs on Windows only.
    /// </summary>
    internal static class UpgradeWindow
    {
        public static void Show(UpgradeHost host)
        {
            Thread ui = new Thread(() =>
            {
                host.BrowseDialog = CommonControls.FileHelper.BrowseFolder;
                // The help file (.chm) is not in these files.
                host.Wizard.HelpFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpgradeTool.chm");
                DRALAREN.PelsaRa.UpgradeTool.Views.WizardView view = new DRALAREN.PelsaRa.UpgradeTool.Views.WizardView { DataContext = host.Wizard };
                view.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, host.Wizard.ManageHelp));
                System.Windows.Window window = new System.Windows.Window { Title = "Upgrade", Width = 640, Height = 480, Content = view };
                host.Wizard.RequestClose += (s, e) => window.Close();
                new System.Windows.Application().Run(window);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
        }
    }
}
