// Stand-in for the instrument application's part in the upgrade tool (011): it creates the
// wizard, lists the files of the chosen folders into the models, answers the folder browse and
// the audit challenge, and does the conversion: a plain stand-in for the native one, which records
// each chosen file as upgraded in the log file that the complete page shows.
// The instrument's file formats are native; this host reads plain text files of its own instead:
//   method  *.umf  one line an analyte: "analyte mass mode cellGasA cellGasB rpa rpq" (mode None, STD, DRC, KED)
//   DAC     *.dac  one line a DAC value: "index drcValue kedValue description"
//   SmartTune *.rdb  "name = value" lines; an empty file or a line of another form is the file's error
// Blank lines and lines starting with '#' are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CommonControls;
using CommonControls.EnhancedSecurity;
using CommonControls.Upgrade.Models;
using DRALAREN.PelsaRa.UpgradeTool.Models;
using DRALAREN.PelsaRa.UpgradeTool.ViewModels;
using DRALAREN.PelsaRa.Utility;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using FolderModel = DRALAREN.PelsaRa.UpgradeTool.Models.FolderModel;

namespace ElanHost
{
    public class UpgradeHost
    {
        private readonly TextWriter output;
        private readonly string logFilePath;

        /// <summary>
        /// folders: the folders the wizard starts with, none ticked. auditReason: null leaves
        /// security off; otherwise auditing and challenging are on and each challenge is answered
        /// with this reason, or rejected when it is "reject".
        /// </summary>
        public UpgradeHost(IEnumerable<string> folders, bool isModelX, string auditReason, string logFilePath, TextWriter output)
        {
            this.output = output;
            this.logFilePath = logFilePath;
            BrowseAnswers = new Queue<string>();
            AuditTrailServiceLocator.AuditTrailService = HostAuditTrailService.For(auditReason, output);

            UpgradeFilesModel model = new UpgradeFilesModel(true);
            foreach (string folder in folders)
            {
                model.FoldersModel.Add(new FolderModel(folder, new FilesModel(), false));
            }

            Wizard = new WizardViewModel(model, isModelX);
            Wizard.RequestMethodModels.Raised += (s, e) => ListFiles(e, FileType.Method);
            Wizard.RequestDacModels.Raised += (s, e) => ListFiles(e, FileType.Dac);
            Wizard.RequestSmartTuneModels.Raised += (s, e) => ListFiles(e, FileType.SmartTune);
            Wizard.SetApplyUpgradeDataHandler(Convert);
            Wizard.RequestClose += (s, e) => Closed = true;
            Wizard.Pages.OfType<FolderSelectionPageViewModel>().Single().BrowseForFolderRequest.Raised += Browse;
        }

        public WizardViewModel Wizard { get; private set; }

        /// <summary>
        /// The folders the next browses pick, in order; "cancel" or none left cancels the browse.
        /// </summary>
        public Queue<string> BrowseAnswers { get; private set; }

        /// <summary>
        /// Set when a browse comes and no answer is queued: it answers the browse itself (a dialog).
        /// </summary>
        public Action<BrowseFolderNotification> BrowseDialog { get; set; }

        public bool Closed { get; private set; }

        private void Browse(object sender, InteractionRequestedEventArgs e)
        {
            BrowseFolderNotification browse = (BrowseFolderNotification)e.Context;
            string folder = BrowseAnswers.Count > 0 ? BrowseAnswers.Dequeue() : null;
            if (folder == null && BrowseDialog != null)
            {
                BrowseDialog(browse);
            }
            else if (folder != null && folder != "cancel")
            {
                browse.FileFolderName = folder;
                browse.Successful = true;
            }
            output.WriteLine("browse: {0}", browse.Successful ? browse.FileFolderName : "cancelled");
            e.Callback();
        }

        private void ListFiles(InteractionRequestedEventArgs e, FileType type)
        {
            UpgradeFileModelNotification notification = (UpgradeFileModelNotification)e.Context;
            UpgradeFilesModel model = new UpgradeFilesModel(type == FileType.Method);
            foreach (string folder in notification.FolderNames)
            {
                FilesModel files = new FilesModel();
                if (Directory.Exists(folder))
                {
                    foreach (string path in Directory.GetFiles(folder, Pattern(type)).OrderBy(p => p, StringComparer.OrdinalIgnoreCase))
                    {
                        files.Add(ReadFile(path, type));
                    }
                }
                model.FoldersModel.Add(new FolderModel(folder, files, true));
            }
            notification.UpgradeFilesModel = model;
            e.Callback();
        }

        private static string Pattern(FileType type)
        {
            return type == FileType.Method ? "*.umf" : type == FileType.Dac ? "*.dac" : "*.rdb";
        }

        private static FileModel ReadFile(string path, FileType type)
        {
            FileItemsModel items = new FileItemsModel();
            string[] lines = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
            if (type == FileType.SmartTune)
            {
                int bad = Array.FindIndex(lines, l => l.IndexOf('=') <= 0);
                items.Add(new SmartTuneItemModel(lines.Length == 0 ? "The file holds no settings." :
                    bad >= 0 ? "Not a SmartTune setting: " + lines[bad] : null));
                return new FileModel(Path.GetFileName(path), items, true, false);
            }

            foreach (string line in lines)
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (type == FileType.Method)
                    {
                        items.Add(new MethodItemModel(f[0], Number(f[1]), (Mode)Enum.Parse(typeof(Mode), f[2], true),
                            (float)Number(f[3]), (float)Number(f[4]), (float)Number(f[5]), (float)Number(f[6])));
                    }
                    else
                    {
                        items.Add(new DacItemModel(int.Parse(f[0], CultureInfo.InvariantCulture), string.Join(" ", f.Skip(3)), f[1], f[2]));
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is IndexOutOfRangeException)
                {
                    throw new InvalidDataException(path + ": cannot read \"" + line + "\"", ex);
                }
            }
            bool isCellGasBUsed = items.OfType<MethodItemModel>().Any(item => item.CellGasB > 0);
            return new FileModel(Path.GetFileName(path), items, true, isCellGasBUsed);
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The conversion: records the chosen files of the chosen folders, one line each, in a new
        /// log file, and hands its path to the model for the complete page.
        /// </summary>
        private void Convert(bool apply, UpgradeFilesModel model, ESChallenge challenge)
        {
            if (!apply)
            {
                return;
            }
            List<string> log = new List<string>();
            log.Add(string.Format("{0:yyyy-MM-dd HH:mm:ss} upgrade of {1} files", DateTime.Now,
                model.IsMethod ? "method" : model.IsDac ? "DAC" : "SmartTune"));
            if (model.IsMethod)
            {
                log.Add(string.Format("cell gas A: {0} ({1}), cell gas B: {2} ({3})",
                    model.ChannelAGasName, model.ChannelAGasMode, model.ChannelBGasName, model.ChannelBGasMode));
            }
            if (challenge != null && !string.IsNullOrEmpty(challenge.Reason))
            {
                log.Add("reason: " + challenge.Reason);
            }
            foreach (FolderModel folder in model.FoldersModel.Selected)
            {
                foreach (FileModel file in folder.FilesModel.Selected)
                {
                    log.Add("upgraded " + Path.Combine(folder.Name, file.FileName));
                }
            }
            File.WriteAllLines(logFilePath, log);
            model.LogFilePath = logFilePath;
            output.WriteLine("conversion: {0} file(s), log {1}", log.Count(l => l.StartsWith("upgraded ")), logFilePath);
        }
    }
}
