/*
 * Deletes files in the log directory whose last write time is older than a set age. It runs once
 * when started and then on every timer tick until stopped. Each pass recomputes the cutoff from
 * the current time and stores it in _oldDate for IsOld to read. A failed deletion goes to the
 * event log reporter, and the pass moves on to the next file.
 */
using System;
using System.IO;
using System.Timers;

namespace Logging
{
    internal class Watchdog
    {
        private readonly int _oldFileAgeInMilliseconds;
        private readonly string _path;
        private readonly Timer _timer;
        private DateTime _oldDate;
        private readonly EventLogExceptionReporter _eventLogExceptionReporter;

        public Watchdog(int oldFileAgeInMilliseconds, int frequencyCheckForOldFileInMilliseconds, string path, EventLogExceptionReporter eventLogExceptionReporter)
        {
            _path = path;
            _oldFileAgeInMilliseconds = oldFileAgeInMilliseconds;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so passes run apart from
            // the caller and can overlap if a pass outlasts the interval.
            _timer = new System.Timers.Timer();
            _timer.Elapsed += DeleteOldLogs;
            _timer.Interval = frequencyCheckForOldFileInMilliseconds;
            _eventLogExceptionReporter = eventLogExceptionReporter;
        }

        public void Start()
        {
            // Cleans up at once, since the first Elapsed fires only after a full interval.
            DeleteOldLogs();
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        private void DeleteOldLogs(object source, ElapsedEventArgs e)
        {
            DeleteOldLogs();
        }

        private bool IsOld(DateTime lastWriteTime)
        {
            // Both sides are local time, because FileInfo.LastWriteTime is local and the cutoff
            // comes from DateTime.Now.
            return lastWriteTime < _oldDate;
        }

        private void DeleteOldLogs()
        {
            // With an age of 86400000 ms, a pass at noon sets the cutoff to noon the day before,
            // and any file last written earlier is deleted.
            _oldDate = DateTime.Now.AddMilliseconds(-_oldFileAgeInMilliseconds);
            foreach (var fileName in Directory.GetFiles(_path))
            {
                var file = new FileInfo(fileName);
                if (IsOld(file.LastWriteTime))
                {
                    Delete(file);
                }
            }
        }

        private void Delete(FileSystemInfo file)
        {
            try
            {
                file.Delete();
            }
            catch (Exception exception)
            {
                _eventLogExceptionReporter.Report(exception);
            }
        }
    }
}
