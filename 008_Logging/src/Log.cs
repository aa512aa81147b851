/*
 * Appends text entries to files in one directory and starts a new file after every maxRecords
 * writes. It also owns a Watchdog that deletes old files in that same directory. The directory is
 * created at construction. Failures there and in writes go to the event log reporter instead of
 * being thrown. File names come from the current time as a UTC file time.
 */
using System;
using System.IO;

namespace Logging
{
    public class Log
    {
        private readonly string _path;
        private readonly int _maxRecords;
        private string _fileName;
        private int _recordCount;
        private readonly Watchdog _watchdog;
        private readonly EventLogExceptionReporter _eventLogExceptionReporter;

        public Log(string path, int maxRecords, int oldFileAgeInMilliseconds,
            int frequencyCheckForOldFileInMilliseconds, EventLogExceptionReporter eventLogExceptionReporter)
        {
            _path = path;
            _eventLogExceptionReporter = eventLogExceptionReporter;
            CreateLoggingDirectory();
            _maxRecords = maxRecords;
            _watchdog =
                new Watchdog(oldFileAgeInMilliseconds, frequencyCheckForOldFileInMilliseconds, path, eventLogExceptionReporter);
        }

        private void CreateLoggingDirectory()
        {
            try
            {
                Directory.CreateDirectory(_path);
            }
            catch (Exception exception)
            {
                _eventLogExceptionReporter.Report(exception);
            }
        }

        public void Write(string entry)
        {
            // A count of zero marks a new file, on the first call and after each rollover; with
            // maxRecords 3, writes 1 to 3 share one file and write 4 starts another.
            if (_recordCount == 0)
            {
                CreateLog();
            }
            try
            {
                using (var outputFile = new StreamWriter(_fileName, true))
                {
                    outputFile.WriteLine(entry);
                }
            }
            catch (Exception exception)
            {
                _eventLogExceptionReporter.Report(exception);
            }
            // The record is counted even when the write failed, so a failed write still uses up a
            // slot in the current file.
            IncrementRecordCount();
        }

        public void StartWatchdog()
        {
            _watchdog.Start();
        }

        public void StopWatchdog()
        {
            _watchdog.Stop();
        }

        private void CreateLog()
        {
            var now = DateTime.Now;
            // The name is the UTC file time of the current moment, with no extension, joined to
            // the directory with a backslash.
            _fileName = _path + @"\" + now.ToFileTimeUtc();
        }

        private void IncrementRecordCount()
        {
            _recordCount++;
            // Resetting here lets the next Write see zero and pick a new name; with maxRecords of
            // 1 or less, every write gets a new file.
            if (_recordCount >= _maxRecords)
            {
                _recordCount = 0;
            }
        }
    }
}
