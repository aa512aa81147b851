/*
 * Shows a progress dialog on a background worker while a derived exporter does its work, and
 * closes it on request. StartProgressbar creates the signal and starts the worker, whose loop
 * advances the bar every 100 ms until cancellation is requested. ShutdownProgressbar must follow a
 * StartProgressbar call: it requests cancellation and blocks on the shared event until the worker
 * has closed the dialog, and only then disposes the worker.
 */
using System.ComponentModel;
using System.Threading;
using Reporter;

namespace CommonControls
{
    public abstract class ExcelExporter
    {
        private BackgroundWorker _backgroundWorker;
        private AutoResetEvent _trigger;

        protected void ShutdownProgressbar()
        {
            _backgroundWorker.CancelAsync();
            // Blocks until ShowProgressBar sets the event after closing the dialog, so the worker
            // is not disposed while its loop is still running.
            _trigger.WaitOne();
            _backgroundWorker.Dispose();
            System.GC.Collect();
        }

        protected void StartProgressbar()
        {
            _trigger = new AutoResetEvent(false);
            _backgroundWorker = new BackgroundWorker
            {
                WorkerSupportsCancellation = true,
            };
            _backgroundWorker.DoWork += ShowProgressBar;
            _backgroundWorker.RunWorkerAsync();
        }

        private void ShowProgressBar(object sender, DoWorkEventArgs e)
        {
            ProgressBarMessageBox progressBar = new ProgressBarMessageBox();
            progressBar.Show();

            // The loop ends only once CancelAsync has been called on this worker, so the dialog
            // stays open until ShutdownProgressbar runs.
            while (!((BackgroundWorker)sender).CancellationPending)
            {
                progressBar.IncrementProgressBar();
                Thread.Sleep(100);
            }

            progressBar.CloseProgressBar = true;
            progressBar.Close();

            _trigger.Set();
        }
    }
}
