/*
 * Holds one check's identity, note, statistics flag and named parts; pass or fail is worked out
 * from the analysis results, not stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// One performance check of one mode, as the instrument application records it.
    /// </summary>
    public class PerformanceCheck
    {
        /// <summary>
        /// Every collection is created here and can only be replaced inside this class, so none is
        /// null and each is filled in place.
        /// </summary>
        public PerformanceCheck()
        {
            AnalysisResults = new NamedObjectCollection<AnalysisResult>();
            Analytes = new NamedObjectCollection<Analyte>();
            Conditions = new NamedObjectCollection<Condition>();
            Diagnostics = new NamedObjectCollection<Diagnostic>();
            MassCalibration = new List<MassCalibrationEntry>();
        }

        public PerformanceCheckMode PerformanceCheckMode { get; set; }

        public string SampleId { get; set; }

        /// <summary>
        /// The manager writes and reads this in round-trip form, which keeps its DateTimeKind.
        /// </summary>
        public DateTime AcquisitionTime { get; set; }

        public string Method { get; set; }

        public string Note { get; set; }

        public bool IsExcludedFromStatistics { get; set; }

        /// <summary>
        /// Passed when every analysis result reaches all of its criteria.
        /// </summary>
        public bool IsPassed
        {
            // All on an empty list is true, so a check with no analysis results counts as passed.
            get { return AnalysisResults.All(x => x.TargetAchieved); }
        }

        public NamedObjectCollection<AnalysisResult> AnalysisResults { get; private set; }

        public NamedObjectCollection<Analyte> Analytes { get; private set; }

        public NamedObjectCollection<Condition> Conditions { get; private set; }

        public NamedObjectCollection<Diagnostic> Diagnostics { get; private set; }

        public IList<MassCalibrationEntry> MassCalibration { get; private set; }
    }
}
