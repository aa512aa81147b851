/*
 * Wraps one PerformanceCheck for display: most properties read straight through to it, Note and
 * IsExcludedFromStatistics write into it and raise PropertyChanged, and Conditions is a separate
 * collection that can be replaced.
 */
using System;
using System.Collections.Generic;
using DRALAREN.PelsaRa.LogBook.Models;

namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// One record's row in the log book grids. The grids' value paths read AnalysisResults,
    /// Conditions (one value per mode, filled by the conditions view model) and Diagnostics by
    /// name.
    /// </summary>
    public class PerformanceCheckViewModel : ViewModel
    {
        /// <summary>
        /// Not taken from PerformanceCheck.Conditions; it starts empty, so a lookup by name gives
        /// null until a new collection is set.
        /// </summary>
        private NamedObjectCollection<ConditionViewModel> _conditions = new NamedObjectCollection<ConditionViewModel>();

        public PerformanceCheckViewModel(PerformanceCheck performanceCheck)
        {
            PerformanceCheck = performanceCheck;
        }

        public PerformanceCheck PerformanceCheck { get; private set; }

        public string Method
        {
            get { return PerformanceCheck.Method; }
        }

        public string SampleId
        {
            get { return PerformanceCheck.SampleId; }
        }

        public DateTime AcquisitionTime
        {
            get { return PerformanceCheck.AcquisitionTime; }
        }

        public bool IsPassed
        {
            // Worked out from the analysis results on each read; no change is raised for it.
            get { return PerformanceCheck.IsPassed; }
        }

        /// <summary>
        /// Changes the record only; the caller saves it.
        /// </summary>
        public string Note
        {
            get { return PerformanceCheck.Note; }
            set
            {
                // Raises only on a real change.
                if (PerformanceCheck.Note != value)
                {
                    PerformanceCheck.Note = value;
                    RaisePropertyChanged(() => Note);
                }
            }
        }

        /// <summary>
        /// Saved at once, since the statistics commands only set it.
        /// </summary>
        public bool IsExcludedFromStatistics
        {
            get { return PerformanceCheck.IsExcludedFromStatistics; }
            set
            {
                if (PerformanceCheck.IsExcludedFromStatistics != value)
                {
                    PerformanceCheck.IsExcludedFromStatistics = value;
                    // Saved before the change is raised, so listeners such as the statistics chart
                    // hear of it only after the file is written. UpdatePerformanceCheck throws
                    // NotExistingException if the check is not in its mode's collection.
                    PerformanceCheckManager.Instance.UpdatePerformanceCheck(PerformanceCheck);
                    RaisePropertyChanged(() => IsExcludedFromStatistics);
                }
            }
        }

        public NamedObjectCollection<AnalysisResult> AnalysisResults
        {
            // The check's own collection, so changes made through it change the record.
            get { return PerformanceCheck.AnalysisResults; }
        }

        public NamedObjectCollection<Analyte> Analytes
        {
            get { return PerformanceCheck.Analytes; }
        }

        public NamedObjectCollection<Diagnostic> Diagnostics
        {
            get { return PerformanceCheck.Diagnostics; }
        }

        public IList<MassCalibrationEntry> MassCalibration
        {
            get { return PerformanceCheck.MassCalibration; }
        }

        public NamedObjectCollection<ConditionViewModel> Conditions
        {
            get { return _conditions; }
            set
            {
                // Raises even when the same collection is set again.
                _conditions = value;
                RaisePropertyChanged(() => Conditions);
            }
        }
    }
}
