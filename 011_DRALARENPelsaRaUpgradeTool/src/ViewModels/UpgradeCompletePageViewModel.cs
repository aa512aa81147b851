/*
 * Final wizard page, shown after the upgrade has run. It is always valid, shows the log file path
 * held by UpgradeFilesModel, and offers a command that opens that log in Notepad from the Windows
 * system directory. If Notepad is not found, the command does nothing. If starting the process
 * throws, the exception message is written to the trace output and not rethrown.
 */
using System; 
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.Prism.Commands;
using DRALAREN.PelsaRa.UpgradeTool.Models;
using DRALAREN.PelsaRa.UpgradeTool.Resources;

namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    class UpgradeCompletePageViewModel : WizardPageViewModel
    {
        #region Commands

        private DelegateCommand _ViewLogfileCommand;

        public DelegateCommand ViewLogfileCommand
        {
            get { return _ViewLogfileCommand; }
            set
            {
                // Raises a change only when a different command is assigned.
                if (_ViewLogfileCommand != value)
                {
                    _ViewLogfileCommand = value;
                    OnPropertyChanged(() => ViewLogfileCommand);
                }
            }
        }
        #endregion

        #region Constructors

        public UpgradeCompletePageViewModel(UpgradeFilesModel upgradeFilesModel, int helpID)
            : base(upgradeFilesModel, helpID)
        {

            ViewLogfileCommand = new DelegateCommand(OpenLogFile);
        }

        #endregion

        #region WizardPageViewModel Overrides

        /// <summary>
        /// Gets the DisplayName to be used on the page.
        /// </summary>
        public override string DisplayName
        {
            get { return Strings.PageDisplayName_UpgradeComplete; }
        }

        public override string StepDisplayName
        {
            get
            {
                return Strings.StepDisplayName_UpgradeComplete;
            }
        }

        /// <summary>
        /// Nothing on the final page needs checking, so it is always valid.
        /// </summary>
        internal override bool IsValid
        {
            get { return true; }
        }
        #endregion

        #region Properties

        public string LogFile
        {
            get
            {
                return UpgradeFilesModel.LogFilePath;
            }
        }

        #endregion

        #region Private Methods

        private void OpenLogFile()
        {
            // The Notepad path is built from Environment.SystemDirectory, and File.Exists guards
            // the start so a missing executable silently does nothing.
            string notepadPath = Environment.SystemDirectory + "\\notepad.exe";
            if (File.Exists(notepadPath))
            {
                try
                {
                    // LogFile is passed as the command-line argument.
                    Process.Start(notepadPath, LogFile);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message);
                }
            }
        }
        #endregion
    }
}
