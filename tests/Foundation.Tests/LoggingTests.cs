/*
 * Checks the rolling file log, each test in its own random temporary directory that is deleted in
 * finally even when an assert fails. One test writes three records with a limit of two per file
 * and expects them split over two files. The other places an old and a new file and expects a
 * watchdog sweep to remove only the old one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Logging;
using Xunit;

namespace Foundation.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void LogRollsOverToANewFileAfterMaxRecords()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                var log = new Log(dir, 2, 60000, 60000, new EventLogExceptionReporter("Test", 1));
                log.Write("one");
                log.Write("two");
                Thread.Sleep(20);
                log.Write("three");
                // Sorting by name is expected to put the file with the first two records ahead of
                // the one with the third.
                var files = Directory.GetFiles(dir).OrderBy(f => f).ToArray();
                Assert.Equal(2, files.Length);
                Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(files[0]));
                Assert.Equal(new[] { "three" }, File.ReadAllLines(files[1]));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WatchdogDeletesOnlyOldFiles()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                var log = new Log(dir, 10, 3600000, 60000, new EventLogExceptionReporter("Test", 1));
                var old = Path.Combine(dir, "old");
                var fresh = Path.Combine(dir, "fresh");
                // Writing into dir relies on the Log constructor having already created the
                // directory.
                File.WriteAllText(old, "x");
                File.WriteAllText(fresh, "y");
                File.SetLastWriteTime(old, DateTime.Now.AddHours(-2));
                // The asserts follow StopWatchdog directly, so the sweep must have finished by the
                // time it returns.
                log.StartWatchdog();
                log.StopWatchdog();
                Assert.False(File.Exists(old));
                Assert.True(File.Exists(fresh));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
