/*
 * Runs a firmware download as a timed action. The constructor queues the files and takes the
 * queue's total timeout as the action's own. Execute sends the front file, waits on one shared
 * event for that file's outcome, and removes the file from the queue only after success. The
 * completion, fatal-error and lost-link handlers all report through FileDone, which keeps the
 * first outcome per file and wakes the waiting loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Torsano.Elan.CommandClient;

namespace Torsano.Elan.Actions
{
    /// <summary>
    /// Downloads the files in order: each is sent through DownloadFirmwareFile and must be reported
    /// complete within its type's timeout. A fatal error, a failed completion or a lost link ends
    /// the action.
    /// </summary>
    public class FWDownloadProc : TimedAction
    {
        private readonly IFirmwareCommunication _firmwareCommunication;
        private readonly FirmwareFileQueue _fileQueue = new FirmwareFileQueue();
        private readonly int _timeout;
        private readonly ManualResetEvent _fileDone = new ManualResetEvent(false);
        private ActionResultType _fileResult;

        public FWDownloadProc(IFirmwareCommunication firmwareCommunication, List<IFirmwareFileType> files)
        {
            _firmwareCommunication = firmwareCommunication;
            // The queue skips files with an empty name, that is parts not chosen for download.
            foreach (var file in files)
                _fileQueue.Enqueue(file);
            // Read once, after every file is enqueued, so the total covers only the files the
            // queue actually kept.
            _timeout = _fileQueue.TimeoutTotal;
        }

        public override int Timeout
        {
            get { return _timeout; }
        }

        public override ActionResultType Execute()
        {
            _firmwareCommunication.FirmwareFileDownloadComplete += FirmwareFileDownloadComplete;
            _firmwareCommunication.FirmwareFatalErrorReceived += FirmwareFatalErrorReceived;
            _firmwareCommunication.NetworkDead += NetworkDead;
            try
            {
                while (!_fileQueue.Empty)
                {
                    var file = _fileQueue.GetFrontItem();
                    OnUpdate(this, new StringEventArgs(file.StatusBarText));

                    // Marking the result Running and resetting the event before the send means a
                    // late signal or outcome from the previous file cannot end this file's wait,
                    // because FileDone records a result only while it is Running.
                    _fileResult = ActionResultType.Running;
                    _fileDone.Reset();
                    _firmwareCommunication.DownloadFirmwareFile(file.FileName);
                    // When the file's own timeout passes with no outcome, the result names the
                    // file's type.
                    if (!Wait(_fileDone, file.Timeout))
                        return TimeoutResult(file);
                    if (_fileResult != ActionResultType.Success)
                        return _fileResult;

                    // The finished file's timeout is reported, so listeners can count the time it
                    // was given as used.
                    OnUpdate(this, new IntEventArgs(file.Timeout));
                    // Dequeued only after success; on any early return the failed file stays at
                    // the front.
                    _fileQueue.Dequeue();
                }
                return ActionResultType.Success;
            }
            finally
            {
                // Detached in finally, so the handlers are removed on every return path, including
                // the early ones.
                _firmwareCommunication.FirmwareFileDownloadComplete -= FirmwareFileDownloadComplete;
                _firmwareCommunication.FirmwareFatalErrorReceived -= FirmwareFatalErrorReceived;
                _firmwareCommunication.NetworkDead -= NetworkDead;
            }
        }

        private static ActionResultType TimeoutResult(IFirmwareFileType file)
        {
            if (file is ConfigFirmwareFile)
                return ActionResultType.TimeoutConfig;
            // Checked in order; any file matching none of these four types gets TimeoutInstMain.
            if (file is FpgaFirmwareFile)
                return ActionResultType.TimeoutFpga;
            if (file is BootCodeFirmwareFile)
                return ActionResultType.TimeoutBootCode;
            if (file is XmlFirmwareFile)
                return ActionResultType.TimeoutXml;
            // The downloader stands in for the instrument main firmware.
            return ActionResultType.TimeoutInstMain;
        }

        private void FirmwareFileDownloadComplete(object sender, BoolEventArgs e)
        {
            FileDone(e.Value ? ActionResultType.Success : ActionResultType.FailFirmwareFile);
        }

        private void FirmwareFatalErrorReceived(object sender, EventArgs e)
        {
            FileDone(ActionResultType.FirmwareFatalError);
        }

        private void NetworkDead(object sender, EventArgs e)
        {
            FileDone(ActionResultType.FailLostComm);
        }

        /// <summary>
        /// The first outcome of a file counts: a fatal error may be followed by a completion.
        /// </summary>
        private void FileDone(ActionResultType result)
        {
            lock (_fileDone)
            {
                // For example, if a fatal error arrives first, the result becomes
                // FirmwareFatalError, and a later completion with true leaves it unchanged. The
                // event is still set again, which has no further effect.
                if (_fileResult == ActionResultType.Running)
                    _fileResult = result;
            }
            _fileDone.Set();
        }
    }
}
