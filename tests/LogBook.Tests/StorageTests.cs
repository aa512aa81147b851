/*
 * Exercises PerformanceCheckManager against a real XML file in a temporary folder of its own.
 * Records are added through one manager and read back through a second one on the same path, which
 * shows they reached disk. The tests cover per-mode ordering and the round trip of each kind of
 * entry, and delete with per-mode undo and its change event. They also cover in-place updates, the
 * per-mode record limit taken from a shared settings instance, and the exceptions for a corrupt or
 * a locked file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Exceptions;
using DRALAREN.PelsaRa.PelsaRaSettings;
using Xunit;

namespace LogBook.Tests
{
    /// <summary>
    /// The storage file of PerformanceCheckManager, each test on a file of its own. The records
    /// carry no criteria or expressions: reading those back goes through GetComparer/GetOperator,
    /// which Mono cannot run (see PassFailTests).
    /// </summary>
    public sealed class StorageTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder name.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "logbook-" + Guid.NewGuid().ToString("N"));

        private string StorageFile
        {
            get { return Path.Combine(_folder, "PerformanceChecks.xml"); }
        }

        public void Dispose()
        {
            // The folder is deleted only when it exists, since a test may end before anything
            // creates it.
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        /// <summary>
        /// Builds one record holding one entry of each kind the file stores, including a null in
        /// the middle of a condition's values, so a read-back shows every field survived.
        /// </summary>
        private static PerformanceCheck Check(PerformanceCheckMode mode, string sampleId)
        {
            var check = new PerformanceCheck
            {
                PerformanceCheckMode = mode, SampleId = sampleId, Method = "Daily",
                AcquisitionTime = new DateTime(2026, 12, 13, 8, 0, 0, DateTimeKind.Local)
            };
            check.Analytes.Add(new Analyte { Name = "Ce", DisplayName = "Ce 140", Unit = "cps", Intensity = 152000.5 });
            check.AnalysisResults.Add(new IntensityAnalysisResult { Name = "Ce", DisplayName = "Ce", Analyte = check.Analytes["Ce"] });
            check.Conditions.Add(new Condition { Name = "NebGas", Unit = "L/min", Value = new double?[] { 0.95, null, 1.0 } });
            check.Diagnostics.Add(new Diagnostic { Name = "RFPWR", Value = "1600" });
            check.MassCalibration.Add(new MassCalibrationEntry { Mass = 24, MeasuredMass = 23.98, MassCalDacValue = 1234, CustomResolution = 0.7 });
            return check;
        }

        [Fact]
        public void RecordsAreKeptPerModeNewestFirstAndReadBack()
        {
            // The first manager writes; each later manager on the same path starts from what is on
            // disk.
            var manager = new PerformanceCheckManager(StorageFile);
            manager.AddPerformanceCheck(Check(PerformanceCheckMode.Std, "S1"));
            manager.AddPerformanceCheck(Check(PerformanceCheckMode.Ked, "K1"));
            manager.AddPerformanceCheck(Check(PerformanceCheckMode.Std, "S2"));

            var std = new PerformanceCheckManager(StorageFile).GetPerformanceChecks(PerformanceCheckMode.Std);
            // Only Std records come back, newest first: S2 was added after S1, and K1 sits under
            // its own mode.
            Assert.Equal(new[] { "S2", "S1" }, std.Select(x => x.SampleId));
            var read = std[0];
            // The expected time is built without a kind; DateTime equality compares only ticks, so
            // this checks the clock time, not the Local flag.
            Assert.Equal(new DateTime(2026, 12, 13, 8, 0, 0), read.AcquisitionTime);
            Assert.Equal(152000.5, ((IntensityAnalysisResult)read.AnalysisResults["Ce"]).Value);
            Assert.Equal(new double?[] { 0.95, null, 1.0 }, read.Conditions["NebGas"].Value);
            Assert.Equal("1600", read.Diagnostics["RFPWR"].Value);
            Assert.Equal(0.7, read.MassCalibration.Single().CustomResolution);
            // A record read back without criteria counts as passed.
            Assert.True(read.IsPassed);
        }

        [Fact]
        public void DeleteUndoAndUpdateAreSaved()
        {
            var manager = new PerformanceCheckManager(StorageFile);
            foreach (var id in new[] { "A", "B", "C", "D" })
            {
                manager.AddPerformanceCheck(Check(PerformanceCheckMode.Lab, id));
            }
            // The list comes back newest first.
            var checks = manager.GetPerformanceChecks(PerformanceCheckMode.Lab); // D C B A
            var undoStates = new List<bool>();
            // Logs one entry per CanUndoChanged event: true only when undo becomes available for
            // Lab.
            manager.CanUndoChanged += (s, e) => undoStates.Add(e.CanUndo && e.Mode == PerformanceCheckMode.Lab);

            // Removes D and B, at indices 0 and 2, in one call; a fresh manager then shows the
            // deletion is already saved.
            manager.DeletePerformanceCheck(new[] { checks[0], checks[2] }, PerformanceCheckMode.Lab);
            Assert.Equal(new[] { "C", "A" }, new PerformanceCheckManager(StorageFile).GetPerformanceChecks(PerformanceCheckMode.Lab).Select(x => x.SampleId));
            Assert.True(manager.CanUndoDelete(PerformanceCheckMode.Lab));
            Assert.False(manager.CanUndoDelete(PerformanceCheckMode.Std));

            manager.UndoDeletePerformanceCheck(PerformanceCheckMode.Lab);
            // Undo puts D and B back into the same list object returned earlier, in their former
            // positions.
            Assert.Equal(new[] { "D", "C", "B", "A" }, checks.Select(x => x.SampleId));
            Assert.False(manager.CanUndoDelete(PerformanceCheckMode.Lab));
            // Exactly two events: the delete enabled undo, and the undo disabled it again.
            Assert.Equal(new[] { true, false }, undoStates);

            checks[1].Note = "cones cleaned";
            checks[1].IsExcludedFromStatistics = true;
            // checks[1] is C; its note and exclusion flag change without altering the order on
            // disk.
            manager.UpdatePerformanceCheck(checks[1]);
            var saved = new PerformanceCheckManager(StorageFile).GetPerformanceChecks(PerformanceCheckMode.Lab);
            Assert.Equal(new[] { "D", "C", "B", "A" }, saved.Select(x => x.SampleId));
            Assert.Equal("cones cleaned", saved[1].Note);
            Assert.True(saved[1].IsExcludedFromStatistics);
            // A record that was never added cannot be updated.
            Assert.Throws<NotExistingException>(() => manager.UpdatePerformanceCheck(Check(PerformanceCheckMode.Lab, "X")));
        }

        [Fact]
        public void EachModeKeepsAtMostTheRecordsPelsaraXmlAllows()
        {
            // The limit is a process-wide setting, so the old value is saved and restored in
            // finally.
            int max = PelsaraXmlWriter.Instance.LogBookMaxRecordsEachMode;
            try
            {
                PelsaraXmlWriter.Instance.LogBookMaxRecordsEachMode = 2;
                var manager = new PerformanceCheckManager(StorageFile);
                manager.AddPerformanceCheck(Check(PerformanceCheckMode.Drc, "D1"));
                manager.AddPerformanceCheck(Check(PerformanceCheckMode.Std, "S1"));
                // With the limit at 2, D3 pushes out the oldest Drc record, D1, while S1 counts
                // only against Std.
                manager.AddPerformanceCheck(Check(PerformanceCheckMode.Drc, "D2"));
                manager.AddPerformanceCheck(Check(PerformanceCheckMode.Drc, "D3"));

                var reread = new PerformanceCheckManager(StorageFile);
                Assert.Equal(new[] { "D3", "D2" }, reread.GetPerformanceChecks(PerformanceCheckMode.Drc).Select(x => x.SampleId));
                Assert.Single(reread.GetPerformanceChecks(PerformanceCheckMode.Std));
            }
            finally
            {
                PelsaraXmlWriter.Instance.LogBookMaxRecordsEachMode = max;
            }
        }

        [Fact]
        public void CorruptFileIsDeletedAndLockedFileReported()
        {
            Directory.CreateDirectory(_folder);
            // A truncated document, cut off in the middle of a start tag.
            File.WriteAllText(StorageFile, "<LogBook><PerformanceCheck Mode=\"Std\"");
            var manager = new PerformanceCheckManager(StorageFile);
            // The first read reports the file as invalid and removes it; the next read on the same
            // manager finds no file and returns an empty list.
            Assert.Throws<StorageFileInvalidException>(() => manager.GetPerformanceChecks(PerformanceCheckMode.Std));
            // The view model's retry then starts an empty log book.
            Assert.Empty(manager.GetPerformanceChecks(PerformanceCheckMode.Std));
            Assert.False(File.Exists(StorageFile));

            // FileShare.None holds the file open exclusively, so the manager's access fails while
            // this stream is alive.
            using (new FileStream(StorageFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                // A new manager's read and the existing manager's add both report an access
                // problem, and the message names the file path.
                var error = Assert.Throws<StorageFileAccessException>(() => new PerformanceCheckManager(StorageFile).GetPerformanceChecks(PerformanceCheckMode.Std));
                Assert.Contains(StorageFile, error.Message);
                Assert.Throws<StorageFileAccessException>(() => manager.AddPerformanceCheck(Check(PerformanceCheckMode.Std, "S1")));
            }
        }
    }
}
