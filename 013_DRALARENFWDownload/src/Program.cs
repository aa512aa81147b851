/*
 * Entry point for firmware download. A named mutex allows one instance at a time. Outside
 * calibration mode, meaning both silent and config-table arguments are present, it also needs a
 * second named mutex and shows the ELAN-running warning when that one already exists. It then
 * requires a silent, simulation or storytest argument or an accepted service password. After that
 * it shows the FWDownload dialog and returns its DownloadResult as the exit code; every refusal
 * returns -1.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CommonControls;

namespace DRALAREN.FWDownload
{
    using System.Linq;

    internal static class Program
    {
        private static Mutex FWDownloadELANMutex;
        private static Mutex FWDownloadMutex;

        [STAThread]
        private static int Main(string[] cmdLine)       //This RUNS, not "FWDownload.cs"
        {
            bool createdFWDownloadMutex;
            // Not initially owned; createdNew is false when another process already made the
            // mutex, and the static field holds it for the whole run.
            FWDownloadMutex = new Mutex(false, "FWDownloadMutex", out createdFWDownloadMutex);

            if (!createdFWDownloadMutex)
            {
                MessageBox.Show(Strings.OneInstanceAtATime, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
            // Calibration mode needs both kinds of argument, and only it skips the ELAN mutex.
            var isCalibrationMode = cmdLine.Any(FWDownload.ContainsSilentMode) && cmdLine.Any(FWDownload.ContainsCfgTable);
            if (!isCalibrationMode)
            {
                bool createdFWDownloadELANMutex;
                FWDownloadELANMutex = new Mutex(false, "FWDownloadELANMutex", out createdFWDownloadELANMutex);

                if (!createdFWDownloadELANMutex)
                {
                    MessageBox.Show(Strings.CannotOpenWhileELANRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Evaluated left to right with short-circuit, so the service password dialog appears
            // only when no argument matched.
            bool isFirmwareMode = cmdLine.Any(FWDownload.ContainsSilentMode) ||
                                  cmdLine.Any(FWDownload.ContainsSimulation) ||
                                  cmdLine.Any(FWDownload.ContainsStorytest) ||
                                  UserEnteredServiceMode();
            if (!isFirmwareMode)
            {
                return -1;
            }

            var fwDownload = new FWDownload(cmdLine);
            fwDownload.ShowDialog();
            int downloadResult = fwDownload.DownloadResult;

            // Released only after the dialog returns; the ELAN mutex exists only outside
            // calibration mode, hence the guard.
            FWDownloadMutex.Close();

            if (!isCalibrationMode)
            {
                FWDownloadELANMutex.Close();
            }
            return downloadResult;
        }


        private static bool UserEnteredServiceMode()
        {
            return new ServiceModeDialog(FWDownload.GetPelsaraInstalledDirectory() + DRALAREN.PelsaRa.PelsaRaSettings.PelsaraXmlWriter.PelsaraXmlFileName).ShowDialog() == DialogResult.OK;
        }
    }
}
