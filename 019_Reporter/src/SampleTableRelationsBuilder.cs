/*
 * Builds the per-sample report tables and collects calibration data from the samples along the
 * way. AddRow is the main entry: it stamps a fresh RSD id, lets the base class add the row, then
 * may record a calibration row and update curve data in the shared SampleCalibrationRow.
 * FirstCalibrationRowInserted carries state between AddRow calls and is reset whenever the base
 * starts a new table or ClearCalibration is called. The many Get accessors read the stored
 * calibration results, either for a given sample index or for the most recent calibration. When
 * nothing matches, they return NaN, an empty string, null, false or an empty list instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommonControls;

namespace Reporter
{
    /// <summary>
    /// Subclasses supply only GetUnit; column layout, row filling, caption text and calibration
    /// bookkeeping live here and in the base builder.
    /// </summary>
    public abstract class SampleTableRelationsBuilder : MultiTableRelationsBuilder
    {
        /// <summary>
        /// Created once in the constructor from the same data source; it is the single store that
        /// every calibration getter in this class reads from.
        /// </summary>
        private readonly SampleCalibrationRow _sampleCalibrationRow;
        protected abstract string GetUnit(HeaderData headerData);
        public SampleCalibrationRow CalibrationRow { get { return _sampleCalibrationRow; } }

        /// <summary>
        /// Recomputed on every AddRow call: true only when that call added a calibration row.
        /// </summary>
        public bool AddedCalibrationRow { get; private set; }
        /// <summary>
        /// Stays false until a sample with valid calibration data that is the last calibration
        /// standard arrives; NewTable (when the base reports a new table) and ClearCalibration set
        /// it back to false.
        /// </summary>
        public bool FirstCalibrationRowInserted { get; private set; }

        protected SampleTableRelationsBuilder(SampleReporterDataSource dataSource) : base(dataSource)
        {
            ResetCalibrationRowInserted();
            _sampleCalibrationRow = new SampleCalibrationRow(dataSource);
        }

        public override bool NewTable(Header header)
        {
            bool result = base.NewTable(header);

            // if we startted a new standard table then need to start calibration adding from scratch again
            if (result)
            {
                ResetCalibrationRowInserted();
            }

            return result;
        }

        /// <summary>
        /// Only resets the first-insert flag; calibration data already held by CalibrationRow is
        /// left in place.
        /// </summary>
        public void ClearCalibration()
        {
            ResetCalibrationRowInserted();
        }

        private void ResetCalibrationRowInserted()
        {
            FirstCalibrationRowInserted = false;
        }

        public override void AddRow(Sample sample)
        {
            // Each sample gets its own RSD id, and AddRowData writes this value into the row's
            // second column, so it must be renewed before the base adds the row.
            RsdTableBuilder.RsdId = Guid.NewGuid();
            base.AddRow(sample);

            AddedCalibrationRow = false;
            // The left operand always runs first and can set FirstCalibrationRowInserted as a side
            // effect. A sample whose QC flags report a calibration failure also gets a calibration
            // row, even when the calibration check says no.
            if (IsCalibrationRowToBeAdded(sample) || QcData.QcCalibrationFailed(sample.QcData.QcFailureType))
            {
                // The unit comes from the first HeaderData entry of the latest header, so that
                // header must hold at least one entry.
                _sampleCalibrationRow.AddRow(CurrentTableId, sample, LatestHeader.HeaderData[0].MeasurementUnit);
                AddedCalibrationRow = true;
            }

            // The curve is updated for every sample with valid calibration data, including samples
            // that did not get a calibration row; both flags set above are passed along.
            if (SampleCalibrationDataValid(sample))
            {
                _sampleCalibrationRow.UpdateCalibrationCurveData(CurrentTableId, sample, LatestHeader.HeaderData[0].MeasurementUnit, FirstCalibrationRowInserted, AddedCalibrationRow);
            }
        }

        /// <summary>
        /// Invalid data gives false. Before the first insert, only the last calibration standard
        /// qualifies, and it flips the flag. After that, any calibration standard qualifies.
        /// Example sequence: std, std, last std, std gives false, false, true (flag set), true.
        /// </summary>
        private bool IsCalibrationRowToBeAdded(Sample sample)
        {
            if (!SampleCalibrationDataValid(sample))
            {
                return false;
            }

            if (!FirstCalibrationRowInserted)
            {
                if (!sample.IsLastCalibrationStandard)
                {
                    return false;
                }
                FirstCalibrationRowInserted = true;
                return true;
            }

            return sample.IsCalibrationStandard || sample.IsLastCalibrationStandard;
        }

        private bool SampleCalibrationDataValid(Sample sample)
        {
            return _sampleCalibrationRow.CalibrationDataValid(sample);
        }

        /// <summary>
        /// Column order is table id, RSD id, the common columns, then the analyte columns;
        /// AddRowData must produce values in exactly this order.
        /// </summary>
        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(SampleReporterDataSource.TableIdColumn));
            table.Columns.Add(new ReporterDataColumn(RsdTableBuilder.Rsd));
            AddCommonColumns(table);
            AddAnalyteColumns(table, header);
        }

        /// <summary>
        /// Analyte values go in first, and each Insert(0, …) pushes in front of the previous one,
        /// so the finished row reads TableId, RsdId, SampleRowIndex, SampleId, SampleType,
        /// SignedBy, ReviewedBy, ApprovalStatus, AcquisitionTime, DatasetFileName, MethodFileName,
        /// QcStatusText, analytes. This matches AddColumns and AddCommonColumns, so reordering
        /// either side misaligns values and columns.
        /// </summary>
        protected override void AddRowData(List<object> row, Sample sample)
        {
            row.AddRange(ListRowData(sample).Cast<object>().ToList());
            row.Insert(0, sample.QcStatusText);
            row.Insert(0, sample.MethodFileName);
            row.Insert(0, sample.DatasetFileName);
            row.Insert(0, sample.AcquisitionTime); 
            row.Insert(0, sample.ApprovalStatus);
            row.Insert(0, sample.ReviewedBy);
            row.Insert(0, sample.SignedBy);
            row.Insert(0, sample.SampleType);
            row.Insert(0, sample.SampleId);
            row.Insert(0, sample.SampleRowIndex);
            row.Insert(0, RsdTableBuilder.RsdId);
            row.Insert(0, SampleReporterDataSource.TableId);
            UpdateAnalyteQcStatus(sample, SampleTableDefinitions.AnalyteDataColumn);
        }

        /// <summary>
        /// The caption grows in stages: the base text with masses rounded to .5, an
        /// internal-standard marker in separators, the acquisition environment on a new line for
        /// DRC or KED mode or for any environment not named "Standard", and the unit on a new line
        /// when GetUnit returns one. Example: a non-internal-standard analyte in the "Standard"
        /// environment with no unit keeps just the base text.
        /// </summary>
        protected override string Caption(HeaderData headerData)
        {
            string caption = headerData.ToString(new RoundToPointFiveFormatter());

            if (headerData.IsInternalStandard)
            {
                caption += " " + CommonTableDefinitions.UnitSeparatorLeft + QcTableDefinitions.InternalStandardSymbol + CommonTableDefinitions.UnitSeparatorRight;
            }

            if (headerData.Mode == ModeType.ModeDrc || headerData.Mode == ModeType.ModeKed || headerData.AcqEnvName != "Standard")
            {
                caption += "\n" + headerData.AcqEnvName;
            }

            if (!String.IsNullOrEmpty(GetUnit(headerData)))
            {
                caption += "\n" + CommonTableDefinitions.UnitSeparatorLeft + GetUnit(headerData) + CommonTableDefinitions.UnitSeparatorRight;
            }
            return caption;
        }

        /// <summary>
        /// Clears first, so calling this again replaces the relations instead of duplicating them;
        /// this builder's relations go in before those of each child table.
        /// </summary>
        public void SetRelations()
        {
            DataSource.Relations.Clear();
            DataSource.Relations.AddRange(DataRelations.ToArray());

            foreach (TableRelationsBuilderWithoutHeader childTable in ChildrenTables)
            {
                DataSource.Relations.AddRange(childTable.DataRelations.ToArray());
            }
        }

        /// <summary>
        /// Column names are read from the string resources once, when the type is first
        /// initialised.
        /// </summary>
        private static readonly string QcStatusColumnName = Strings.ColumnNameQcStatus;
        private static readonly string AcquisitionTimeName = Strings.ColumnNameAcquisitionTime;
        private static readonly string DatasetFileColumnName = Strings.ColumnNameDatasetFile;
        private static readonly string MethodFileColumnName = Strings.ColumnNameMethodFile;
        private static readonly string SignedByColumnName = Strings.ColumnNameSignedBy;
        private static readonly string ReviewedByColumnName = Strings.ColumnNameReviewedBy;
        private static readonly string ApprovalStatusColumnName = Strings.ColumnNameApprovalStatus;
        /// <summary>
        /// Public and static so it can be shared by other builders; the int row index column comes
        /// first, and the order must match the inserts in AddRowData.
        /// </summary>
        public static void AddCommonColumns(DataTable table)
        {
            DataColumnCollection dataColumnCollection = table.Columns;
            var column = new ReporterDataColumn(CommonTableDefinitions.RowIndexNumberColumnName);
            column.DataType = typeof(int);
           
            dataColumnCollection.Add(column);
            table.Columns.Add(new ReporterDataColumn(Strings.SampleId));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName));
            table.Columns.Add(new ReporterDataColumn(SignedByColumnName));
            table.Columns.Add(new ReporterDataColumn(ReviewedByColumnName));
            table.Columns.Add(new ReporterDataColumn(ApprovalStatusColumnName));
            table.Columns.Add(new ReporterDataColumn(AcquisitionTimeName));
            table.Columns.Add(new ReporterDataColumn(DatasetFileColumnName));
            table.Columns.Add(new ReporterDataColumn(MethodFileColumnName));
            table.Columns.Add(new ReporterDataColumn(QcStatusColumnName));
        }

        /// <summary>
        /// Rows in these tables link to the root table through the table id column.
        /// </summary>
        protected override string DataRelationColumnName
        {
            get { return SampleReporterDataSource.TableIdColumn; }
        }

        protected override string ParentTableName
        {
            get { return SampleReporterDataSource.Root; }
        }

        /// <summary>
        /// j indexes the sample's analytes. Any non-zero flag counts as a failure unless every set
        /// flag is a calibration-only failure, so calibration-only problems do not mark the analyte
        /// cell.
        /// </summary>
        protected override bool HasFailedQc(Sample sample, int j)
        {
            QcFailureType flags = sample.AnalyteFailedQc[j];
            return (flags != 0 && !QcData.IsQcFailureCalibrationOnly(flags));  // mask out Cal Only failures
        }

        /// <summary>
        /// The per-sample getters below all look up by sample index and caption through
        /// GetAnalyteCalibrationInfo, and return null, NaN, "" or false when either lookup misses.
        /// </summary>
        public List<CalibrationDataPoint> GetCalibrationPoints(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? null : analyteCalibrationInfo.DataPoints;
        }

        /// <summary>
        /// The most-recent getters call InvalidColumnForCurrentCalibrationData first, so the
        /// dictionary indexer runs only for a key that exists and cannot throw
        /// KeyNotFoundException.
        /// </summary>
        public List<CalibrationDataPoint> GetMostRecentCalibrationPoints(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return new List<CalibrationDataPoint>();
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].DataPoints;
        }

        /// <summary>
        /// Unlike the other most-recent getters, this one is unguarded and hands back whatever
        /// CalibrationRow currently exposes.
        /// </summary>
        public Dictionary<string, AnalyteCalibrationInfo> GetMostRecentCalibrations()
        {
            return CalibrationRow.LastSampleCalibrationInfo;
        }

        public List<CalibrationDataPoint> GetCalibrationAdjustedPoints(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? null : analyteCalibrationInfo.AdjustedDataPoints;
        }

        public List<CalibrationDataPoint> GetMostRecentCalibrationAdjustedPoints(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return new List<CalibrationDataPoint>();
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].AdjustedDataPoints;
        }

        public List<CalibrationDataPoint> GetCalibrationLinePoints(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? null : analyteCalibrationInfo.LinePoints;
        }

        public double GetMaxConcentrationFromLineCollection(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.LinePointsMaxConcentration;
        }

        public double GetMaxIntensityFromLineCollection(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.LinePointsMaxIntensity;
        }

        public double GetCalibrationBlankIntensity(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.BlankIntensity;
        }

        public double GetMostRecentCalibrationBlankIntensity(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return Double.NaN;
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].BlankIntensity;
        }

        public double GetCalibrationMaxIntensity(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.CalibrationMaxIntensity;
        }

        public double GetCalibrationSlope(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.Slope;
        }

        public double GetMostRecentCalibrationSlope(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return Double.NaN;
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].Slope;
        }

        public double GetCalibrationIntercept(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.Intercept;
        }

        public double GetMostRecentCalibrationIntercept(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return Double.NaN;
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].Intercept;
        }

        public string GetCalibrationAnalyte(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? "" : analyteCalibrationInfo.AnalyteName;
        }

        public string GetMostRecentCalibrationAnalyte(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return "";
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].AnalyteName;
        }

        /// <summary>
        /// True for a null or empty caption, or for a caption with no entry in the latest
        /// calibration.
        /// </summary>
        private bool InvalidColumnForCurrentCalibrationData(string columnCaption)
        {
            return String.IsNullOrEmpty(columnCaption) || !CalibrationRow.LastSampleCalibrationInfo.ContainsKey(columnCaption);
        }

        public string GetCalibrationUnits(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? "" : analyteCalibrationInfo.ConcentrationUnits;
        }

        public string GetMostRecentCalibrationUnits(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return "";
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].ConcentrationUnits;
        }

        public string GetMeasurementUnits(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? "" : analyteCalibrationInfo.MeasurementUnits;
        }

        public string GetMostRecentMeasurementUnits(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return "";
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].MeasurementUnits;
        }

        public double GetCorrelationCoefficient(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.CorrelationCoeffcient;
        }

        public double GetMostRecentCorrelationCoefficient(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return Double.NaN;
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].CorrelationCoeffcient;
        }

        public double GetBackgroundEquivalentConcentration(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.BackgroundEquivalentConcentration;
        }

        public double GetMostRecentBackgroundEquivalentConcentration(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return Double.NaN;
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].BackgroundEquivalentConcentration;
        }

        public double GetDetectionLimit(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo == null ? Double.NaN : analyteCalibrationInfo.DetectionLimit;
        }

        public double GetMostRecentDetectionLimit(string columnCaption)
        {
            if (InvalidColumnForCurrentCalibrationData(columnCaption))
                return Double.NaN;
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].DetectionLimit;
        }

        public bool GetIsInternalStandard(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo != null && analyteCalibrationInfo.IsInternalStd;
        }

        /// <summary>
        /// The &amp;&amp; short-circuit keeps the indexer from running when the caption is invalid,
        /// which gives false.
        /// </summary>
        public bool GetMostRecentIsMethodTypeStdAddition(string columnCaption)
        {
            return !InvalidColumnForCurrentCalibrationData(columnCaption) && CalibrationRow.LastSampleCalibrationInfo[columnCaption].IsMethodCalibTypeStdAddition;
        }

        public bool GetIsMethodTypeStdAddition(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo != null && analyteCalibrationInfo.IsMethodCalibTypeStdAddition;
        }

        public bool GetMethodHasInternalStd(int sampleIndex, string columnCaption)
        {
            AnalyteCalibrationInfo analyteCalibrationInfo = GetAnalyteCalibrationInfo(sampleIndex, columnCaption);
            return analyteCalibrationInfo != null && analyteCalibrationInfo.IsMethodContainingInternalStandard;
        }

        public bool GetMostRecentMethodHasInternalStd(string columnCaption)
        {
            return !InvalidColumnForCurrentCalibrationData(columnCaption) && 
                CalibrationRow.LastSampleCalibrationInfo[columnCaption].IsMethodContainingInternalStandard;
        }

        /// <summary>
        /// Returns the same LinePoints list that GetCalibrationLinePoints gives per sample, taken
        /// here from the latest calibration.
        /// </summary>
        public List<CalibrationDataPoint> GetMostRecentCalibrationLineEndPoints(string columnCaption)
        {
            if(InvalidColumnForCurrentCalibrationData(columnCaption))
                return new List<CalibrationDataPoint>();
            return CalibrationRow.LastSampleCalibrationInfo[columnCaption].LinePoints;
        }

        /// <summary>
        /// A caption carrying the two literal characters backslash and n has them turned into a
        /// real newline before the lookup, so "Cu\n[ppb]" typed as text matches a two-line caption.
        /// Returns null when the sample index or the caption is not stored.
        /// </summary>
        private AnalyteCalibrationInfo GetAnalyteCalibrationInfo(int sampleIndex, string columnCaption)
        {
            string caption = !columnCaption.Contains(@"\n") ? columnCaption : columnCaption.Replace(@"\n", "\n");
            
            Dictionary<string, AnalyteCalibrationInfo> analyteCalibrationInfos = GetAllCalibrationInfo(sampleIndex);
            if (analyteCalibrationInfos == null)
            {
                return null;
            }
            if (analyteCalibrationInfos.ContainsKey(caption))
            {
                return analyteCalibrationInfos[caption];
            }
            return null;
        }

        /// <summary>
        /// Null when no calibration has been stored for this sample index; otherwise the
        /// caption-to-info dictionary for that sample.
        /// </summary>
        public Dictionary<string, AnalyteCalibrationInfo> GetAllCalibrationInfo(int sampleIndex)
        {
            if (CalibrationRow.SampleIndexToSampleAnalytesCalibrations.ContainsKey(sampleIndex))
            {
                return CalibrationRow.SampleIndexToSampleAnalytesCalibrations[sampleIndex];
            }

            return null;
        }
    }

}
