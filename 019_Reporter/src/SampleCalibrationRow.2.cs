/*
 * Builds calibration-curve rows in the reporter's tables and gathers per-analyte calibration
 * results for each sample. AddRow appends a row whose analyte cells are NaN.
 * UpdateCalibrationCurveData walks the analyte columns and records blank data on each column when
 * the sample is a blank. It then builds an AnalyteCalibrationInfo from the sample's slopes,
 * intercepts and points. Background equivalent concentration and detection limit read the blank
 * values kept on the column, so they reflect the most recent blank processed. Results are stored
 * by sample row index and as the last sample's info.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporter
{
    public class SampleCalibrationRow
    {
        private readonly SampleReporterDataSource _dataSource;

        /// <summary>
        /// Each update replaces this with a new dictionary rather than filling the old one.
        /// </summary>
        public Dictionary<string, AnalyteCalibrationInfo> LastSampleCalibrationInfo
        {
            get { return _lastSampleCalibrationInfo; }
        }

        public Dictionary<int, Dictionary<string, AnalyteCalibrationInfo>>
            SampleIndexToSampleAnalytesCalibrations
        {
            get { return _sampleIndexToSampleAnalytesCalibrations; }
        }

        private Dictionary<string, AnalyteCalibrationInfo> _lastSampleCalibrationInfo =
            new Dictionary<string, AnalyteCalibrationInfo>();

        private readonly Dictionary<int, Dictionary<string, AnalyteCalibrationInfo>>
            _sampleIndexToSampleAnalytesCalibrations =
                new Dictionary<int, Dictionary<string, AnalyteCalibrationInfo>>();

        public SampleCalibrationRow(SampleReporterDataSource dataSource)
        {
            _dataSource = dataSource;
        }

        public void AddRow(string currentTableId, Sample sample, string measurementUnit)
        {
            var columnDataToAdd = new List<object>();
            columnDataToAdd.AddRange(ListRowData(sample).Cast<object>().ToList());
            // Each value is inserted at index 0, so the final order is the reverse of these calls.
            // The row reads: table ID, new GUID, row number, curve label, sample type, three
            // blanks, acquisition time, two blanks, QC status, then the NaN analyte cells.
            columnDataToAdd.Insert(0, QcData.QcCalibrationFailed(sample.QcData.QcFailureType) ? Strings.QcStatusFailed : "");
            columnDataToAdd.Insert(0, "");
            columnDataToAdd.Insert(0, "");
            columnDataToAdd.Insert(0, sample.AcquisitionTime );
            columnDataToAdd.Insert(0, "");
            columnDataToAdd.Insert(0, "");
            columnDataToAdd.Insert(0, "");
            columnDataToAdd.Insert(0, sample.SampleType);
            columnDataToAdd.Insert(0, Strings.CalibrationCurve);
            // Stored one-based, so a sample at row index 0 shows as 1.
            columnDataToAdd.Insert(0, sample.SampleRowIndex + 1);
            columnDataToAdd.Insert(0, Guid.NewGuid());
            columnDataToAdd.Insert(0, SampleReporterDataSource.TableId);
            _dataSource.Tables[currentTableId].Rows.Add(columnDataToAdd.ToArray());
        }

        public void UpdateCalibrationCurveData(string currentTableId, Sample sample, string measurementUnit,
            bool calibRowWasInserted, bool currentSampleInsertsCalibRow)
        {
            Dictionary<string, AnalyteCalibrationInfo> columnCalibrationInfo =
                new Dictionary<string, AnalyteCalibrationInfo>();
            // j runs over the analyte columns, one per slope. Slope, Intercept and the point
            // collections are indexed by column index j. IsAnalyteInternalStandard,
            // CorrelationCoefficient and the blank net intensities use the zero-based offset j -
            // AnalyteDataColumn.
            for (int i = SampleTableDefinitions.AnalyteDataColumn + sample.Slope.Count, j = SampleTableDefinitions.AnalyteDataColumn; j < i; j++)
            {
                // This runs before the info is built, so a blank sample's own net intensity and SD
                // feed the BEC and detection limit for the same column.
                UpdateCurrentBlankData(sample, currentTableId, j);
                AnalyteCalibrationInfo info;
                if (!sample.IsAnalyteInternalStandard[j - SampleTableDefinitions.AnalyteDataColumn])
                {
                    info = new AnalyteCalibrationInfo
                    {
                        DataPoints = sample.CalibrationPoints[j],
                        CalibrationMaxIntensity = FindMaxIntensity(sample.CalibrationPoints[j]),
                        AdjustedDataPoints = sample.CalibrationAdjustedPoints[j],
                        LinePoints = sample.CalibrationLinePoints[j],
                        LinePointsMaxConcentration = FindMaxConc(sample.CalibrationLinePoints[j]),
                        LinePointsMaxIntensity = FindMaxIntensity(sample.CalibrationLinePoints[j]),
                        Intercept = sample.Intercept[j],
                        Slope = sample.Slope[j],
                        BlankIntensity = sample.BlankIntensities[j],
                        AnalyteName = sample.CalibrationAnalyteName[j],
                        ConcentrationUnits = sample.CalibrationUnits[j],
                        MeasurementUnits = measurementUnit,
                        CorrelationCoeffcient = sample.CorrelationCoefficient[j - SampleTableDefinitions.AnalyteDataColumn],
                        BackgroundEquivalentConcentration = CalculateBec(_dataSource.Tables[currentTableId], j, sample.Slope[j]),
                        DetectionLimit = CalculateDetectionLimit(_dataSource.Tables[currentTableId], j, sample.Slope[j]),
                        IsInternalStd = false,
                        IsMethodCalibTypeStdAddition = sample.IsMethodCalibTypeStdAddition,
                        IsMethodContainingInternalStandard = sample.IsMethodContainingInternalStandard
                    };

                    StdAdditionConcAdjustment(calibRowWasInserted, sample, info);
                }
                else
                {
                    // Internal-standard analytes get only the flag, with no points, slope or
                    // limits.
                    info = new AnalyteCalibrationInfo {IsInternalStd = true};
                }

                // Keys are column captions, so two analyte columns with the same caption make
                // Dictionary.Add throw ArgumentException.
                string analyteName = _dataSource.Tables[currentTableId].Columns[j].Caption;
                columnCalibrationInfo.Add(analyteName, info);
            }

            UpdateSampleAnaltyeCalibDictionary(sample.SampleRowIndex, columnCalibrationInfo);

            if (currentSampleInsertsCalibRow)
            {
                // The same dictionary instance is stored under both indexes, so a later change to
                // an entry shows under both.
                UpdateSampleAnaltyeCalibDictionary(sample.SampleRowIndex + 1, columnCalibrationInfo);
            }

            _lastSampleCalibrationInfo = columnCalibrationInfo;
        }

        private void UpdateSampleAnaltyeCalibDictionary(int sampleRowIndex, Dictionary<string, AnalyteCalibrationInfo> columnCalibrationInfo)
        {
            // Replaces any earlier entry, so re-processing a sample row overwrites its calibration
            // info instead of throwing.
            if (_sampleIndexToSampleAnalytesCalibrations.ContainsKey(sampleRowIndex))
            {
                _sampleIndexToSampleAnalytesCalibrations.Remove(sampleRowIndex);
            }
            _sampleIndexToSampleAnalytesCalibrations.Add(sampleRowIndex, columnCalibrationInfo);
        }

        private static void StdAdditionConcAdjustment(bool calibRowWasInserted, Sample sample,
            AnalyteCalibrationInfo calibrationInfo)
        {
            // The adjustment applies only when a calibration row was inserted, the method uses
            // standard addition and the sample is the unspiked one.
            if (!calibRowWasInserted || !sample.IsMethodCalibTypeStdAddition ||
                !sample.IsStdAdditionUnspikedSample)
            {
                return;
            }

            StdAdditionReplaceFirstConcWithInterceptConc(calibrationInfo);
        }

        private static void StdAdditionReplaceFirstConcWithInterceptConc(AnalyteCalibrationInfo calibrationInfo)
        {
            // Skips the adjustment when either list is empty, which avoids indexing element 0.
            if (calibrationInfo.AdjustedDataPoints.Count < 1 || calibrationInfo.LinePoints.Count < 1)
            {
                return;
            }

            // For example, a first line point at concentration -2.5 sets the first adjusted
            // point's concentration to 2.5.
            calibrationInfo.AdjustedDataPoints[0].Concentration =
                Math.Abs(calibrationInfo.LinePoints[0].Concentration);
        }

        /// <summary>
        /// Set the current blank intensity and current blank SD on the datatable's current blank analyte columns
        /// </summary>
        private void UpdateCurrentBlankData(Sample sample, string currentTableId, int columnIndex)
        {
            if (!sample.IsBlank)
            {
                return;
            }

            DataTable dataTable = _dataSource.Tables[currentTableId];
            var dataColumn = (ReporterDataColumn)dataTable.Columns[columnIndex];
            int analyteIndex = columnIndex - SampleTableDefinitions.AnalyteDataColumn;
            dataColumn.CurrentBlankIntensity = sample.NetIntensities[analyteIndex];
            dataColumn.CurrentBlankSd = sample.NetIntensitySDs[analyteIndex];
        }

        /// <summary>
        /// Starts from 0, so an empty set or one with only negative intensities returns 0.
        /// </summary>
        public static double FindMaxIntensity(IEnumerable<CalibrationDataPoint> calibrationPoints)
        {
            double maxIntensity = 0;
            foreach (CalibrationDataPoint pt in calibrationPoints)
                if (pt.Intensity > maxIntensity)
                    maxIntensity = pt.Intensity;
            return maxIntensity;
        }
        
        /// <summary>
        /// Returns the largest concentration, or 0 when there are no points or none above zero.
        /// </summary>
        public static double FindMaxConc(IEnumerable<CalibrationDataPoint> calibrationLinePoints)
        {
            double maxIntensity = 0;
            foreach (CalibrationDataPoint pt in calibrationLinePoints)
                if (pt.Concentration > maxIntensity)
                    maxIntensity = pt.Concentration;
            return maxIntensity;
        }

        private double CalculateDetectionLimit(DataTable dataTable, int analyteColumn, double analyteSlope)
        {
            var analyteCol = (ReporterDataColumn)dataTable.Columns[analyteColumn];
            return CalculateDetLimit(analyteCol.CurrentBlankSd, analyteSlope);
        }

        /// <summary>
        /// Detection limit = 3 × blank SD / slope. For example, SD 0.2 and slope 0.5 give 1.2.
        /// </summary>
        private static double CalculateDetLimit(double currentBlankSd, double analyteSlope)
        {
            if (double.IsNaN(analyteSlope))
            {
                return double.NaN;
            }

            double result = 3.0*currentBlankSd/analyteSlope;
            // A zero slope with a nonzero SD gives infinity, which becomes NaN. A zero SD with a
            // zero slope is already NaN.
            return double.IsInfinity(result) ? double.NaN : result;
        }

        private double CalculateBec(DataTable dataTable, int analyteColumn, double analyteSlope)
        {
            var analyteCol = (ReporterDataColumn)dataTable.Columns[analyteColumn];
            return CalculateBec(analyteCol.CurrentBlankIntensity, analyteSlope);
        }

        /// <summary>
        /// BEC = blank intensity / slope. For example, 100 / 50 gives 2. A zero slope turns into
        /// NaN, as in the detection limit.
        /// </summary>
        private static double CalculateBec(double currentBlankIntensity, double analyteSlope)
        {
            if (double.IsNaN(analyteSlope))
            {
                return double.NaN;
            }

            double result = currentBlankIntensity/analyteSlope;
            return double.IsInfinity(result) ? double.NaN : result;
        }


        /// <summary>
        /// Only the count of concentrations matters: each one becomes a NaN placeholder cell.
        /// </summary>
        private static List<double> ListRowData(Sample sample)
        {
            return
                sample.Concentrations.Select(
                    d => double.NaN).ToList();
        }

        /// <summary>
        /// Invalid when a non-blank sample has only zero slopes, when any point collection is null,
        /// or when all slopes or all intercepts are NaN. An empty Slope makes All return true, so
        /// it is invalid for blanks and non-blanks alike.
        /// </summary>
        public bool CalibrationDataValid(Sample sample)
        {
            if (!sample.IsBlank)
            {
                if (sample.Slope.Values.All(slope => slope.Equals(0)))
                {
                    return false;
                }
            }

            if (sample.CalibrationPoints == null || sample.CalibrationAdjustedPoints == null ||
                sample.CalibrationLinePoints == null)
            {
                return false;
            }

            return !sample.Slope.Values.All(double.IsNaN) && !sample.Intercept.Values.All(double.IsNaN);
        }
    }
}
