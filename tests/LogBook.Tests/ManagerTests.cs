/*
 * Drives the log book services that the instrument application plugs into. A fake provider is set
 * on DiagnosticParameterManager to check two things: filter refreshes must update the collection
 * already handed out, and parameter lookups must go back to the provider only on a miss.
 * InstrumentParameterManager writes a performance check's conditions and mass calibration into
 * temporary .dac and .tun files, with and without saving. The value choosers turn a list of
 * records into one value per record. The shared managers are reset in finally blocks so later
 * tests do not inherit this test's provider or applier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Selection;
using Xunit;

namespace LogBook.Tests
{
    /// <summary>
    /// The instrument application's side of the log book: its diagnostic parameters, 022's
    /// instrument parameter applier, and the values a chart series picks from the records.
    /// </summary>
    public class ManagerTests
    {
        /// <summary>
        /// Test double whose filters and parameters the test edits directly between calls;
        /// ParameterReads counts how often the manager asks for the parameter table.
        /// </summary>
        private sealed class DiagnosticsProvider : IDiagnosticParameterProvider
        {
            public readonly Dictionary<string, string[]> Filters = new Dictionary<string, string[]>();
            public readonly Dictionary<string, DiagnosticParameter> Parameters = new Dictionary<string, DiagnosticParameter>();
            public int ParameterReads;

            public event EventHandler FiltersChanged;

            public ObservableCollection<DiagnosticParameterFilter> GetFilters()
            {
                // Builds a new collection and new filter objects on every call, so any reuse of
                // instances the test observes has to come from the manager, not from here.
                return new ObservableCollection<DiagnosticParameterFilter>(Filters.Select(x =>
                {
                    var filter = new DiagnosticParameterFilter { Name = x.Key };
                    foreach (var mnemonic in x.Value)
                    {
                        filter.ContainedParameterMnemonics.Add(mnemonic);
                    }
                    return filter;
                }));
            }

            public Dictionary<string, DiagnosticParameter> GetAllDiagnosticParameters()
            {
                ParameterReads++;
                // Hands out a copy, so a parameter added to Parameters later is only seen if the
                // manager calls this again.
                return new Dictionary<string, DiagnosticParameter>(Parameters);
            }

            public void RequestEditFilterList()
            {
                // Raises FiltersChanged synchronously, so any refresh a subscriber does in
                // response is finished before this call returns.
                FiltersChanged(this, EventArgs.Empty);
            }
        }

        [Fact]
        public void DiagnosticFiltersFollowTheProviderInPlace()
        {
            var provider = new DiagnosticsProvider();
            provider.Filters["Plasma"] = new[] { "RFPWR", "NEBFL" };
            provider.Filters["Vacuum"] = new[] { "VAC" };
            provider.Parameters["RFPWR"] = new DiagnosticParameter { Name = "RFPWR", DisplayName = "RF Power", Unit = "W" };
            var manager = DiagnosticParameterManager.Instance;
            try
            {
                // The manager is a process-wide instance, so the fake is removed again in finally.
                manager.SetDiagnosticParameterProvider(provider);
                var filters = manager.GetAllFilters();
                var plasma = filters.Single(x => x.Name == "Plasma");

                // Three kinds of change at once: a filter removed, an existing filter's mnemonics
                // replaced, and a new filter added.
                provider.Filters.Remove("Vacuum");
                provider.Filters["Plasma"] = new[] { "NEBFL", "AUXFL" };
                provider.Filters["Cell"] = new[] { "CELLFL" };
                manager.RequestEditFilterList();

                // The refresh must update the collection handed out earlier in place: it is the
                // same collection, Vacuum is gone, Cell is added, and the Plasma object itself now
                // carries the new mnemonics.
                Assert.Same(filters, manager.GetAllFilters());
                Assert.Equal(new[] { "Plasma", "Cell" }, filters.Select(x => x.Name));
                Assert.Same(plasma, filters[0]);
                Assert.Equal(new[] { "NEBFL", "AUXFL" }, plasma.ContainedParameterMnemonics);

                Assert.Equal("RF Power", manager.GetDiagnosisParameter("RFPWR").DisplayName);
                // AUXFL is not yet among the provider's parameters, so null comes back; adding it
                // afterwards is enough for the following lookup to find it.
                Assert.Null(manager.GetDiagnosisParameter("AUXFL"));
                provider.Parameters["AUXFL"] = new DiagnosticParameter { Name = "AUXFL", Unit = "L/min" };
                Assert.Equal("L/min", manager.GetDiagnosisParameter("AUXFL").Unit);
                // Each miss reads the provider's parameters again; a hit does not.
                manager.GetDiagnosisParameter("RFPWR");
                // All three reads have happened by the second AUXFL lookup; the RFPWR call just
                // before this adds nothing to the count.
                Assert.Equal(3, provider.ParameterReads);
            }
            finally
            {
                manager.SetDiagnosticParameterProvider(null);
            }
        }

        [Fact]
        public void RecordParametersAreAppliedThroughTheApplication()
        {
            // A unique temporary folder keeps this test's .dac and .tun files apart from other
            // runs; it is deleted in finally.
            string folder = Path.Combine(Path.GetTempPath(), "logbook-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string dac = Path.Combine(folder, "daily.dac");
            string tun = Path.Combine(folder, "default.tun");
            File.WriteAllLines(dac, new[] { "NebGas[0]=0.9", "RfPower[0]=1500" });
            File.WriteAllLines(tun, new[] { "24.MassCalDacValue=1000" });
            var check = new PerformanceCheck();
            // Three NebGas values for indices 0 to 2; the null at index 2 is expected to leave the
            // file without a NebGas[2] line.
            check.Conditions.Add(new Condition { Name = "NebGas", Value = new double?[] { 0.95, 1.05, null } });
            check.MassCalibration.Add(new MassCalibrationEntry { Mass = 24, MeasuredMass = 23.98, MeasuredPeakWidth = 0.72, MassCalDacValue = 1234, ResolutionDacValue = 2100 });
            var manager = InstrumentParameterManager.Instance;
            try
            {
                // Before Initialize gives the manager an applier, loading fails even for a file
                // that exists.
                Assert.False(manager.LoadConditionFile(dac));
                manager.Initialize(new InstrumentParameterApplier());

                Assert.False(manager.LoadConditionFile(Path.Combine(folder, "missing.dac")));
                Assert.True(manager.LoadConditionFile(dac));
                manager.ApplyConditionFromPerformanceCheck(check, true);
                // NebGas[0] goes from 0.9 to 0.95 and NebGas[1] is added with 1.05. RfPower, which
                // is absent from the check, keeps its line.
                Assert.Equal(new[] { "NebGas[0]=0.95", "NebGas[1]=1.05", "RfPower[0]=1500" }, File.ReadAllLines(dac));

                // An opened file takes the values without being saved.
                Assert.True(manager.LoadMassCalFile(tun));
                manager.ApplyMassCalFromPerformanceCheck(check, false);
                Assert.Equal(new[] { "24.MassCalDacValue=1000" }, File.ReadAllLines(tun));
                // With saving requested, mass 24's entry is written: its DAC value becomes 1234,
                // and its measured peak width appears as a new key.
                manager.ApplyMassCalFromPerformanceCheck(check, true);
                Assert.Contains("24.MassCalDacValue=1234", File.ReadAllLines(tun));
                Assert.Contains("24.MeasuredPeakWidth=0.72", File.ReadAllLines(tun));
            }
            finally
            {
                // Resets the singleton to no applier before the folder and its files are removed.
                manager.Initialize(null);
                Module1.CloseFiles();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SeriesValuesFollowTheRecordsInOrder()
        {
            // Three records with intensities 1200, 0 and 900; the 0 entry gets no Ce analyte or
            // Ce140 result at all.
            var checks = new[] { 1200.0, 0, 900 }.Select(intensity =>
            {
                var check = new PerformanceCheck();
                if (intensity > 0)
                {
                    check.Analytes.Add(new Analyte { Name = "Ce", Intensity = intensity });
                    check.AnalysisResults.Add(new IntensityAnalysisResult { Name = "Ce140", Analyte = check.Analytes["Ce"] });
                }
                return check;
            }).ToList();

            // Both choosers give one value per record in list order, with null for the record that
            // lacks the entry, so the values stay aligned with the records.
            Assert.Equal(new object[] { 1200.0, null, 900.0 }, new AnalysisResultValueChooser("Ce140").GetValues(checks));
            Assert.Equal(new object[] { 1200.0, null, 900.0 }, new AnalyteValueChooser("Ce").GetValues(checks));
            // Only the analyte is changed; the assertion expects the result's value, read through
            // the chooser, to follow it.
            checks[2].Analytes["Ce"].Intensity = 950;
            Assert.Equal(950.0, new AnalysisResultValueChooser("Ce140").GetValues(checks).Last());
        }
    }
}
