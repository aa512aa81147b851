/*
 * Builds the mode tabs, keeps one of them active, passes the failed-records option through to the
 * shared Options, and runs the export. The export is a chain of interaction requests: a
 * confirmation, then a file choice, then the progress box with Export queued behind it. Export
 * walks every tab through one exporter, saves, and always closes the progress box before reporting
 * success.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DRALAREN.PelsaRa.LogBook.Interactivity;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Properties;
using DRALAREN.PelsaRa.LogBook.Utility;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// The log book view's root: one tab per mode (no DRC on a GamaX system), the failed-records
    /// option, and the export of every mode to an Excel file.
    /// </summary>
    public class LogBookViewModel : ViewModel
    {
        private LogBookModeViewModel _activeMode;

        public LogBookViewModel()
        {
            // Tabs appear in insertion order: Std, Ked, Drc unless the system is GamaX, then Lab
            // last. That makes four tabs, or three on GamaX, so a mode's position shifts and the
            // indexer should be used to find a mode.
            Modes = new ObservableCollection<LogBookModeViewModel>
            {
                new LogBookModeViewModel(PerformanceCheckMode.Std, Resources.StdModeTitle),
                new LogBookModeViewModel(PerformanceCheckMode.Ked, Resources.KedModeTitle)
            };
            if (!SystemInfo.Instance.IsGamaX)
            {
                Modes.Add(new LogBookModeViewModel(PerformanceCheckMode.Drc, Resources.DrcModeTitle));
            }

            Modes.Add(new LogBookModeViewModel(PerformanceCheckMode.Lab, Resources.LabModeTitle));

            ConfirmRequest = new InteractionRequest<LogBookConfirmation>();
            ChooseExportFileRequest = new InteractionRequest<ChooseFileNotification>();
            ProgressBarRequest = new InteractionRequest<ProgressBarNotification>();
            ExportCommand = new DelegateCommand(OnExport);
            // Runs after Modes is complete; because _activeMode is still null, the setter sees a
            // change and marks the Std tab active.
            ActiveMode = Modes[0];
        }

        public ObservableCollection<LogBookModeViewModel> Modes { get; private set; }

        /// <summary>
        /// The mode's tab; null for a mode the system has not (Drc on a GamaX system).
        /// </summary>
        public LogBookModeViewModel this[PerformanceCheckMode mode]
        {
            get { return Modes.FirstOrDefault(x => x.Mode == mode); }
        }

        /// <summary>
        /// The selected tab; only it is active.
        /// </summary>
        public LogBookModeViewModel ActiveMode
        {
            get { return _activeMode; }
            set
            {
                // Setting the same tab again changes nothing and raises no notification.
                if (_activeMode != value)
                {
                    if (_activeMode != null)
                    {
                        // The old tab is cleared before the new one is set, so at most one tab has
                        // IsActive true.
                        _activeMode.IsActive = false;
                    }

                    _activeMode = value;
                    if (_activeMode != null)
                    {
                        _activeMode.IsActive = true;
                    }

                    RaisePropertyChanged(() => ActiveMode);
                }
            }
        }

        public bool ShowFailedRecords
        {
            // The value lives in Options.Instance; only this setter raises the change, so changes
            // made to Options elsewhere do not reach the view.
            get { return Options.Instance.ShowFailedRecords; }
            set
            {
                Options.Instance.ShowFailedRecords = value;
                RaisePropertyChanged(() => ShowFailedRecords);
            }
        }

        public DelegateCommand ExportCommand { get; private set; }

        public InteractionRequest<LogBookConfirmation> ConfirmRequest { get; private set; }

        public InteractionRequest<ChooseFileNotification> ChooseExportFileRequest { get; private set; }

        public InteractionRequest<ProgressBarNotification> ProgressBarRequest { get; private set; }

        /// <summary>
        /// Asks, then asks for the file (starting in the report folder), then exports while the
        /// progress box shows: the box is modal, so the export is queued on the dispatcher first
        /// and closes the box when done.
        /// </summary>
        private void OnExport()
        {
            ConfirmRequest.Raise(
                new LogBookConfirmation { Title = Resources.ApplicationName, Content = Resources.ExportConfirmContent },
                confirmation =>
                {
                    // Any answer other than Yes ends the export with nothing more asked.
                    if (confirmation.Result != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    ChooseExportFileRequest.Raise(
                        new ChooseFileNotification { InitialDiretory = SystemInfo.Instance.ReportOutputFolder },
                        file =>
                        {
                            // Queued before the progress box is raised: the box's Raise does not
                            // return while the box is open, so the queued Export runs inside it.
                            // In the reverse order, Export would wait until the box was closed.
                            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => Export(file.Path)));
                            ProgressBarRequest.Raise(new ProgressBarNotification { NotificationType = ProgressBarNotificationType.Startup });
                        });
                });
        }

        private void Export(string fileName)
        {
            try
            {
                // The using block disposes the exporter even when a mode export or the save
                // throws.
                using (LogBookExporter exporter = new LogBookInfragisticExcelExporter())
                {
                    // Modes go to the exporter in tab order, so Drc is simply absent on a GamaX
                    // system.
                    foreach (var mode in Modes)
                    {
                        exporter.ExportModeData(mode);
                    }

                    exporter.Save(fileName);
                }
            }
            finally
            {
                // In finally so the progress box also closes on failure; otherwise it would stay
                // open with nothing left to close it.
                ProgressBarRequest.Raise(new ProgressBarNotification { NotificationType = ProgressBarNotificationType.Shutdown });
            }

            // Reached only when no exception was thrown; after a failure, the exception propagates
            // out of the dispatcher callback instead.
            MessageBox.Show(Resources.ExportCompleted, Resources.ApplicationName);
        }
    }
}
