/*
 * Keeps the reporter's state between incoming sample data and the views. Each injected sample
 * model becomes a Sample row that goes to a DataTableBuilders instance, which holds the sample
 * grid and QC grid sources. Internal standard intensities go to an InternalStandardsTableBuilder,
 * which feeds the graph sources. A running row index numbers each injected sample and rolls over
 * at MaxRowIndexNumber, and a map from incoming sample index to that row index lets later samples
 * resolve their parent row. Many public members only read calibration and QC details back from the
 * builders or raise events for subscribers, and ClearReporter swaps in fresh builders.
 */
namespace Reporter
{
    using System.Collections.Generic;
    using System.Data;
    using DRALAREN.PelsaRa.ElanServices;
    using Torsano.Elan.CommandClient;

    /// <summary>
    ///     Controller for the Sample Reporter.
    /// </summary>
    public class ReporterController
    {
        #region Fields

        /// <summary>
        ///     True if Tool tips are displayed
        /// </summary>
        private bool _showToolTip;

        /// <summary>
        /// Maps the sample index carried by each incoming model to the row index InjectData
        /// assigned it. Both InjectData and UpdateSampleData use it to turn a model's ParentIndex
        /// into a grid row index.
        /// </summary>
        private readonly SampleIndexToRowIndex _sampleIndexToRowIndex = new SampleIndexToRowIndex();

        #endregion

        #region Properties

        /// <summary>
        /// Upper bound of the row index. IncrementSampleIndex wraps to 1 once the index reaches it,
        /// so injected rows are numbered 1 through 9999 before the numbers repeat.
        /// </summary>
        public static int MaxRowIndexNumber
        {
            get { return 9999; }
        }

        /// <summary>
        /// The grid and QC data sources come from this builder. ClearReporter replaces it, so a
        /// reference taken before a clear still points at the old data.
        /// </summary>
        private DataTableBuilders DataTableBuilders { get; set; }

        /// <summary>
        /// Source of every graph property below. ClearReporter replaces it, which drops the line,
        /// scatter and index data collected so far.
        /// </summary>
        private InternalStandardsTableBuilder InternalStandardsTableBuilder { get; set; }

        /// <summary>
        /// The graph properties read through to the current builder on each access rather than
        /// holding their own copy.
        /// </summary>
        public LineSource GraphLineSource
        {
            get { return InternalStandardsTableBuilder.LineSource; }
        }

        public DataTable GraphScatterDataSource
        {
            get { return InternalStandardsTableBuilder.ScatterDataSource; }
        }

        /// <summary>
        /// Both grid sources are read from the current DataTableBuilders on each access.
        /// </summary>
        public SampleReporterDataSource GridDataSource
        {
            get { return DataTableBuilders.DataSource; }
        }

        public SampleReporterDataSource QcDataSource
        {
            get { return DataTableBuilders.QcDataSource; }
        }

        /// <summary>
        /// InjectData applies it to each incoming model before its analytes become columns.
        /// SortReporter also re-sorts existing tables, while setting this property directly only
        /// changes the order of later injections.
        /// </summary>
        public SortOrder CurrentSortOrder { get; set; }

        public List<int> InternalStandardsLineRowIndices
        {
            get { return InternalStandardsTableBuilder.InternalStandardsLineRowIndices; }
        }

        public SortedDictionary<int, int> InternalStandardsScatterRowIndicesMap
        {
            get { return InternalStandardsTableBuilder.InternalStandardsScatterRowIndicesMap; }
        }

        /// <summary>
        /// Row index of the most recent injected sample; 0 means no sample has been injected since
        /// construction or the last clear.
        /// </summary>
        private int SampleRowIndex { get; set; }

        /// <summary>
        /// Set to true by UpdateSampleData; nothing in this class sets it back to false.
        /// </summary>
        public bool IsReporterUpdated { get; set; }

        /// <summary>
        /// Fixed at construction and exposed to callers.
        /// </summary>
        public bool IsNonCellInstrument { get; private set; }

        public delegate void BeforeInjectionDelegate();

        public event BeforeInjectionDelegate BeforeInjection;

        public delegate void AfterInjectionDelegate(BoolEventArgs eventArgs);

        public event AfterInjectionDelegate AfterInjection;

        public delegate void AfterInjectionUpdateLiveCalibrationDelegate(IntEventArgs lastColumnIndex);

        public event AfterInjectionUpdateLiveCalibrationDelegate AfterInjectionUpdateLiveCalibration;

        public delegate void AfterInjectionAddedNewTableDelegate();

        public event AfterInjectionAddedNewTableDelegate AfterInjectionAddedNewTable;

        public delegate void RefreshSampleGridDelegate();

        public event RefreshSampleGridDelegate RefreshSampleGrid;

        public delegate void RemovingTableDelegate();

        public event RemovingTableDelegate AddingOrRemovingTable;

        public delegate void SelectCalibrationCellDelegate(IntEventArgs lastColumnIndex);

        public event SelectCalibrationCellDelegate SelectCalibrationCell;

        public delegate void CollapsedViewEvent();

        public event CollapsedViewEvent CollapseViewEvent;

        public delegate void UnCollapsedViewEvent();

        public event UnCollapsedViewEvent UnCollapseViewEvent;

        public delegate void FullSizeCalibrationPanelDelegate();

        public event FullSizeCalibrationPanelDelegate FullSizeCalibrationPanelEvent;

        public delegate void FullSizeCalibrationParentWindowDelegate();

        public event FullSizeCalibrationParentWindowDelegate FullSizeCalibrationParentWindowEvent;

        public delegate void SampleGridFullSizeToggledDelegate();

        public event SampleGridFullSizeToggledDelegate SampleGridFullSizeToggledEvent;

        public delegate void SetToolTipDelegate(BoolEventArgs eventArgs);

        public event SetToolTipDelegate SetToolTipEvent;

        /// <summary>
        /// True if Tool tips are displayed
        /// </summary>
        public bool ShowToolTip
        {
            get { return _showToolTip; }
            // Raises SetToolTipEvent only when the value actually changes, so setting the same
            // value twice notifies once. The event carries the new value.
            set
            {
                if (value != _showToolTip)
                {
                    _showToolTip = value;
                    if (SetToolTipEvent != null)
                    {
                        SetToolTipEvent(new BoolEventArgs(_showToolTip));
                    }
                }
            }
        }

        /// <summary>
        /// Delay for displaying tool tips in milliseconds
        /// </summary>
        public int ToolTipDelay { get; set; }

        /// <summary>
        /// Read from the service locator on every access, so it always reflects the service's
        /// current setting.
        /// </summary>
        public bool EnhancedSecurity => ServiceLocator.EnhancedSecurityService.IsSecurityEnabled;

        public bool SampleHasQC(int sampleRowIndex)
        {
            return DataTableBuilders.IsQCRowInNumberMap(sampleRowIndex);
        }

        public string GetQCSignoffFromSampleRow(int sampleRowIndex)
        {
            return DataTableBuilders.GetQCSignoffFromSampleRowIndex(sampleRowIndex);
        }

        /// <summary>
        /// Set to an empty string by the constructor, by ClearReporter, and whenever an injection
        /// adds a new table.
        /// </summary>
        public string SelectedLiveCalibrationColumn { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="isNonCellInstrument">Is non cell instrument</param>
        public ReporterController(bool isNonCellInstrument)
        {
            IsNonCellInstrument = isNonCellInstrument;
            // Both builders are created before the subscription below, which needs the
            // DataTableBuilders instance to exist.
            DataTableBuilders = new DataTableBuilders();
            InternalStandardsTableBuilder = new InternalStandardsTableBuilder();

            CurrentSortOrder = SortOrder.AsDefinedInMethod;
            // Starting at 0 means the first IncrementSampleIndex call in InjectData yields row 1.
            SampleRowIndex = 0;
            ResetSelectedLiveCalibrationColumn();

            // Relays the builder's table add or remove notification through this controller's own
            // event. ClearReporter moves this subscription to each new builder.
            DataTableBuilders.AddingOrRemovingTable += DataTableBuildersAddingOrRemovingTable;
        }

        /// <summary>
        /// Relays the notification that a table is being added or removed
        /// </summary>
        private void DataTableBuildersAddingOrRemovingTable()
        {
            if (AddingOrRemovingTable != null)
            {
                AddingOrRemovingTable();
            }
        }

        /// <summary>
        ///     Sets the active table.
        /// </summary>
        /// <param name="tableType">The table type.</param>
        public void SelectTableType(SampleReporterTableType tableType)
        {
            DataTableBuilders.SetActiveTable(tableType);
        }

        public SampleReporterTableType SelectedTableType { get { return DataTableBuilders.SelectedTableType; } }

        /// <summary>
        /// Builds a Sample from the model's descriptive fields and passes it to
        /// DataTableBuilders.UpdateSample. It fills no analyte lists and does not advance the row
        /// index. Unlike InjectData, it takes SampleRowIndex directly from the model's SampleIndex,
        /// though the parent index still goes through the index map. It also sets DataTableName and
        /// QCParentIndex, which InjectData leaves unset.
        /// </summary>
        public void UpdateSampleData(SampleDataModel dataModel)
        {
            var sample = new Sample
            {
                SampleId = dataModel.SampleId,
                DatasetFileName = dataModel.DatasetFileName,
                MethodFileName = dataModel.MethodFileName,
                AcquisitionTime = dataModel.AcquisitionTime,
                SampleRowIndex = dataModel.SampleIndex,
                ParentRowIndex = _sampleIndexToRowIndex.GetRowIndex(dataModel.ParentIndex),
                SpikeTableIndex = dataModel.SpikeTableIndex,
                DilutionFactor = dataModel.DilutionFactor,
                IsBlank = dataModel.IsBlank,
                SampleType = dataModel.Type,
                QcData = dataModel.QcData,
                QcStatusText = ConvertQcFailureToString(dataModel.QcData.QcStatus),
                IsLastCalibrationStandard = dataModel.IsLastCalibrationStandard,
                IsCalibrationStandard = dataModel.IsCalibrationStandard,
                IsMethodCalibTypeStdAddition = dataModel.IsMethodCalibTypeStdAddition,
                IsMethodContainingInternalStandard = dataModel.IsMethodContainingInternalStandard,
                IsStdAdditionUnspikedSample = dataModel.IsStdAdditionUnspikedSample,
                SignedBy = dataModel.SignedBy,
                ReviewedBy = dataModel.ReviewedBy,
                ApprovalStatus = dataModel.ApprovalStatus,
                QCReviewedBy = dataModel.QCReviewedBy,
                DataTableName = dataModel.DataTableName,
                QCParentIndex = dataModel.QCParentIndex
            };

            DataTableBuilders.UpdateSample(sample);
            IsReporterUpdated = true;
        }

        /// <summary>
        ///     Adds a row of Analyte data elements to the Reporter.
        /// </summary>
        /// <param name="dataModel">The data.</param>
        public void InjectData(SampleDataModel dataModel)
        {
            // Subscribers are told before anything changes, so they see the grid as it was before
            // this sample.
            if (BeforeInjection != null)
            {
                BeforeInjection();
            }

            // The row index is advanced first and then recorded against the model's index. A later
            // sample whose ParentIndex names this model then resolves to the row just assigned.
            IncrementSampleIndex();
            _sampleIndexToRowIndex.Set(dataModel.SampleIndex, SampleRowIndex);

            var sample = new Sample
            {
                SampleId = dataModel.SampleId,
                DatasetFileName = dataModel.DatasetFileName,
                MethodFileName = dataModel.MethodFileName,
                AcquisitionTime = dataModel.AcquisitionTime,
                SampleRowIndex = SampleRowIndex,
                ParentRowIndex = _sampleIndexToRowIndex.GetRowIndex(dataModel.ParentIndex),
                SpikeTableIndex = dataModel.SpikeTableIndex,
                DilutionFactor = dataModel.DilutionFactor,
                IsBlank = dataModel.IsBlank,
                SampleType = dataModel.Type,
                QcData = dataModel.QcData,
                QcStatusText = ConvertQcFailureToString(dataModel.QcData.QcStatus),
                IsLastCalibrationStandard = dataModel.IsLastCalibrationStandard,
                IsCalibrationStandard = dataModel.IsCalibrationStandard,
                IsMethodCalibTypeStdAddition = dataModel.IsMethodCalibTypeStdAddition,
                IsMethodContainingInternalStandard = dataModel.IsMethodContainingInternalStandard,
                IsStdAdditionUnspikedSample = dataModel.IsStdAdditionUnspikedSample,
                SignedBy = dataModel.SignedBy,
                ReviewedBy = dataModel.ReviewedBy,
                ApprovalStatus = dataModel.ApprovalStatus,
                QCReviewedBy = dataModel.QCReviewedBy
            };

            // The header starts with the sample's QC data. The loop then adds one HeaderData entry
            // per analyte, in the same order as the sample's columns.
            var header = new Header(dataModel.QcData);

            // Sorting the analytes before the loop fixes the column order. All per-analyte lists
            // and the column indices below follow this order.
            dataModel.Sort(CurrentSortOrder);

            // The internal standards row is added before any AddIntensity call for this sample's
            // internal standard analytes.
            InternalStandardsTableBuilder.AddRow(sample.SampleRowIndex, sample.IsBlank, sample.SampleType);
            // Starts one below the first analyte column because the loop increments before use.
            // For example, with AnalyteDataColumn 5 and three analytes the columns are 5, 6 and 7,
            // and columnIndex ends at 7. With no analytes it stays at AnalyteDataColumn - 1.
            var columnIndex = SampleTableDefinitions.AnalyteDataColumn - 1;
            foreach (var analyteData in dataModel.Analytes)
            {
                columnIndex++;

                // Each list gains exactly one entry per analyte, so position i in every list
                // refers to the i-th sorted analyte. ConcentrationsISPercentRecovery keeps this
                // alignment by adding NaN for analytes that are not internal standards.
                sample.RawIntensities.Add(analyteData.RawIntensity);
                sample.NetIntensities.Add(analyteData.NetIntensity);
                sample.RawIntensitiesRSDs.Add(analyteData.RawIntensityRSD);
                sample.NetIntensitiesRSDs.Add(analyteData.NetIntensityRSD);
                sample.Concentrations.Add(analyteData.Concentration);
                sample.ConcentrationsRSDs.Add(analyteData.ConcentrationRSD);
                sample.UnfactoredConcentrations.Add(analyteData.UnfactoredConcentration);
                sample.UnfactoredConcentrationsRSDs.Add(analyteData.UnfactoredConcentrationRSD);
                sample.AnalyteFailedQc.Add(analyteData.QcFailureType);
                sample.QcStdPercentRecoveries.Add(analyteData.QcStdPercentRecovery);
                sample.QcSampleISPercentRecovery.Add(analyteData.QcSampleISPercentRecovery);
                sample.QcSampleConcentrationRsd.Add(analyteData.QcSampleConcentrationRsd);
                sample.QcSampleConcentrationSd.Add(analyteData.QcSampleConcentrationSd);
                sample.BlankIntensitySDs.Add(analyteData.BlankIntensitySD);
                sample.NetIntensitySDs.Add(analyteData.NetIntensitySD);
                sample.SpikePercentRecoveries.Add(analyteData.SpikePercentRecovery);
                sample.SpikePercentDifferences.Add(analyteData.SpikePercentDifference);
                sample.DilutionPercentDifferences.Add(analyteData.DilutionPercentDifference);
                sample.DuplicatePercentDifferences.Add(analyteData.DuplicatePercentDifference);
                sample.IsAnalyteInternalStandard.Add(analyteData.IsInternalStandard);
                sample.CorrelationCoefficient.Add(analyteData.CorrelationCoefficient);

                //Calibrations data
                sample.Slope.Add(columnIndex, analyteData.Slope);
                // These calibration values, like Slope above, are keyed by the analyte's column
                // index instead of being appended by position.
                sample.RawSlope.Add(columnIndex, analyteData.RawSlope);
                sample.Intercept.Add(columnIndex, analyteData.Intercept);
                sample.RawIntercept.Add(columnIndex, analyteData.RawIntercept);
                sample.BlankIntensities.Add(columnIndex, analyteData.BlankIntensity);
                sample.CalibrationPoints.Add(columnIndex, analyteData.CalibrationPoints);
                sample.CalibrationAdjustedPoints.Add(columnIndex, analyteData.CalibrationAdjustedPoints);
                sample.CalibrationLinePoints.Add(columnIndex, analyteData.CalibrationLinePoints);
                sample.CalibrationAnalyteName.Add(columnIndex, analyteData.CalibrationAnalyteName);
                sample.CalibrationUnits.Add(columnIndex, analyteData.CalibrationUnits);

                // Called once per analyte so the sample's QC data receives every analyte's failure
                // type. How the types combine is up to QcData.
                sample.QcData.SetQcFailureType(analyteData.QcFailureType);

                // Explicit conversion from the analyte data to its header entry. Adding one entry
                // per analyte keeps the header aligned with the columns.
                header.HeaderData.Add((HeaderData)analyteData);

                // internal standard percent recovery is from graph data
                if (analyteData.IsInternalStandard)
                {
                    // Builds the column name used in the internal standards line source: the
                    // formatted analyte text, a space, then the unit between the table's unit
                    // separators. AddIntensity and GetPercentRecoveryFromGraphData both use this
                    // string, so the lookup finds the column only while the two stay identical.
                    var analyteHeader = analyteData.ToString(new RoundToPointFiveFormatter()) + " " +
                                        CommonTableDefinitions.UnitSeparatorLeft +
                                        analyteData.MeasurementUnit +
                                        CommonTableDefinitions.UnitSeparatorRight;
                    InternalStandardsTableBuilder.AddIntensity(analyteHeader, analyteData.InternalStandardIntensity, sample.IsBlank, sample.SampleId,
                        sample.SampleType, sample.SampleRowIndex);
                    // Read after AddIntensity, so the recovery comes from the line source's last
                    // row after this sample's intensity has been passed in.
                    sample.ConcentrationsISPercentRecovery.Add(GetPercentRecoveryFromGraphData(analyteHeader));
                }
                else
                {
                    // NaN holds the place of an analyte that is not an internal standard.
                    sample.ConcentrationsISPercentRecovery.Add(double.NaN);
                }
            }

            bool rowRemoved, updateHeaderColor, addedCalibrationRow, addedNewTable;
            // The four flags report what the builders did with this row. They drive the
            // notifications below in a fixed order: new-table handling, the extra row-index step,
            // grid refresh, AfterInjection, then the live calibration update.
            DataTableBuilders.AddRows(sample, header, out rowRemoved, out updateHeaderColor, out addedCalibrationRow, out addedNewTable);

            if (addedNewTable)
            {
                // The selection is cleared before AfterInjectionAddedNewTable fires, so its
                // handlers see no live calibration column selected.
                ResetSelectedLiveCalibrationColumn();

                if (AfterInjectionAddedNewTable != null)
                {
                    AfterInjectionAddedNewTable();
                }
            }

            // When this sample added a calibration row, the row index is advanced once more. This step
            // does not check MaxRowIndexNumber, so the index can go one past it here.
            if (addedCalibrationRow)
            {
                SampleRowIndex++;
            }

            if (updateHeaderColor)
            {
                if (RefreshSampleGrid != null)
                {
                    RefreshSampleGrid();
                }
            }

            if (AfterInjection != null)
            {
                // Tells subscribers whether the builders removed a row while adding this one.
                AfterInjection(new BoolEventArgs(rowRemoved));
            }

            if (AfterInjectionUpdateLiveCalibration != null)
            {
                // Passes the last analyte column index reached by the loop, which is
                // AnalyteDataColumn - 1 when the model had no analytes.
                AfterInjectionUpdateLiveCalibration(new IntEventArgs(columnIndex));
            }
        }

        /// <summary>
        /// Reads this analyte's value from the last row of the internal standards line source and
        /// turns it into a fraction: a stored 95 becomes 0.95. Returns NaN when the column does not
        /// exist or the cell is DBNull. AnalyteData.PulseShutDownValue is passed through unchanged
        /// rather than scaled. The cell must hold a boxed double for the cast to succeed.
        /// </summary>
        private double GetPercentRecoveryFromGraphData(string analyteHeader)
        {
            if (!InternalStandardsTableBuilder.LineSource.Data.Columns.Contains(analyteHeader))
            {
                return double.NaN;
            }
            var intensity = InternalStandardsTableBuilder.LineSource.Data.Rows[InternalStandardsTableBuilder.LineSource.Data.Rows.Count - 1][analyteHeader];
            if (intensity == System.DBNull.Value)
            {
                return double.NaN;
            }

            return (AnalyteData.PulseShutDownValue == (double)intensity ? (double)intensity : (double)intensity / 100);
        }

        /// <summary>
        /// None and FailedCalibration give an empty string and Passed gives the passed text. Every
        /// other status gives the failed text.
        /// </summary>
        public string ConvertQcFailureToString(QcInjectedStatus qcInjectedStatus)
        {
            if (qcInjectedStatus == QcInjectedStatus.None || qcInjectedStatus == QcInjectedStatus.FailedCalibration)
            {
                return string.Empty;
            }

            return (qcInjectedStatus != QcInjectedStatus.Passed) ? Strings.QcStatusFailed : Strings.QcStatusPassed;
        }

        /// <summary>
        ///     Increments the sample row index. Handles roll-over.
        /// </summary>
        private void IncrementSampleIndex()
        {
            // The post-increment compares the old value: at 9998 the index becomes 9999, and at
            // 9999 it becomes 1. An index pushed to 10000 by the extra calibration step in
            // InjectData also wraps to 1 here.
            if (SampleRowIndex++ >= MaxRowIndexNumber)
            {
                SampleRowIndex = 1;
            }
        }

        /// <summary>
        ///     Sorts the injected data based over the required sort order.
        /// </summary>
        /// <param name="sortOrder">The sort order.</param>
        public void SortReporter(SortOrder sortOrder)
        {
            // An unchanged order returns early, so tables that are already in that order are not
            // re-sorted.
            if (sortOrder == CurrentSortOrder)
            {
                return;
            }

            // The new order is stored before re-sorting, so rows injected later are sorted the
            // same way as the existing tables.
            CurrentSortOrder = sortOrder;
            DataTableBuilders.SortTables(sortOrder);
        }

        /// <summary>
        ///     Clears the reporter data and resets column caption index, sample index and calibration points.
        /// </summary>
        /// <remarks>
        /// After the clear, caller is expected to redisplay the reporter.
        /// </remarks>
        public void ClearReporter()
        {
            // Resetting to 0 means the next injection gets row 1 again.
            SampleRowIndex = 0;
            // Replacing the builder drops all graph data and the row indices the graph properties
            // expose.
            InternalStandardsTableBuilder = new InternalStandardsTableBuilder();

            // Read before the builder is replaced, because SelectedTableType comes from the old
            // instance. It is applied again below, so the clear keeps the current table choice.
            var selectedTableType = SelectedTableType;
            // Unsubscribing from the old builder stops it relaying events through this controller.
            // The new builder is subscribed the same way as in the constructor.
            DataTableBuilders.AddingOrRemovingTable -= DataTableBuildersAddingOrRemovingTable;
            DataTableBuilders = new DataTableBuilders();
            DataTableBuilders.AddingOrRemovingTable += DataTableBuildersAddingOrRemovingTable;

            SelectTableType(selectedTableType);

            ResetSelectedLiveCalibrationColumn();
        }

        public bool HeaderHasFailedQcSampleGrid(string tableName, string columnId)
        {
            return HeaderHasFailedQc(tableName, columnId, GridDataSource);
        }

        public bool HeaderHasFailedQcQcGrid(string tableName, string columnId)
        {
            return HeaderHasFailedQc(tableName, columnId, QcDataSource);
        }

        /// <summary>
        /// True only for an analyte column whose QcFailed is set. A missing column, a column that
        /// is not a ReporterDataColumn, or a non-analyte column gives false.
        /// </summary>
        private static bool HeaderHasFailedQc(string tableName, string columnId, DataSet dataSet)
        {
            var column = GetColumn(tableName, columnId, dataSet);
            return column != null && column.QcFailed;
        }

        public ModeType GetAnalyteModeSampleGrid(string tableName, string columnId)
        {
            return GetAnalyteMode(tableName, columnId, GridDataSource);
        }

        public ModeType GetAnalyteModeQcGrid(string tableName, string columnId)
        {
            return GetAnalyteMode(tableName, columnId, QcDataSource);
        }

        /// <summary>
        /// Uses the same lookup as HeaderHasFailedQc. ModeUndefined is returned for any column that
        /// is not an analyte ReporterDataColumn.
        /// </summary>
        private static ModeType GetAnalyteMode(string tableName, string columnId, DataSet dataSet)
        {
            var column = GetColumn(tableName, columnId, dataSet);
            return column != null ? column.Mode : ModeType.ModeUndefined;
        }

        /// <summary>
        /// DataColumnCollection returns null for an unknown column name, and the is test fails on
        /// null, so a missing column yields null here. tableName must name a table in the set,
        /// since that table's columns are read directly.
        /// </summary>
        private static ReporterDataColumn GetColumn(string tableName, string columnId, DataSet dataSet)
        {
            if (dataSet.Tables[tableName].Columns[columnId] is ReporterDataColumn)
            {
                var column = (ReporterDataColumn)dataSet.Tables[tableName].Columns[columnId];
                if (column.IsAnalyteColumn)
                {
                    return column;
                }
            }
            return null;
        }

        public bool AnalyteHasFailedQcForSample(string tableName, string columnId, int sampleRowIndex)
        {
            return AnalyteHasFailedQc(tableName, columnId, sampleRowIndex, GridDataSource);
        }

        public bool AnalyteHasFailedQcForQc(string tableName, string columnId, int sampleRowIndex)
        {
            return AnalyteHasFailedQc(tableName, columnId, sampleRowIndex, QcDataSource);
        }

        /// <summary>
        /// Checks whether the given row index is in the column's set of rows that failed QC. A
        /// column that is not an analyte ReporterDataColumn gives false.
        /// </summary>
        private static bool AnalyteHasFailedQc(string tableName, string columnId, int sampleRowIndex, DataSet dataSet)
        {
            if (dataSet.Tables[tableName].Columns[columnId] is ReporterDataColumn)
            {
                var column = (ReporterDataColumn)dataSet.Tables[tableName].Columns[columnId];
                if (column.IsAnalyteColumn)
                {
                    return column.SampleIndexFailedQc.Contains(sampleRowIndex);
                }
            }
            return false;
        }

        public bool IsInternalStandardForSample(string tableName, string columnId)
        {
            return IsInternalStandard(tableName, columnId, GridDataSource);
        }

        public bool IsInternalStandardForQc(string tableName, string columnId)
        {
            return IsInternalStandard(tableName, columnId, QcDataSource);
        }

        /// <summary>
        /// Unlike the other lookups, this one accepts a null data set and does not require an
        /// analyte column. Any ReporterDataColumn answers from its own IsInternalStandard flag.
        /// </summary>
        private static bool IsInternalStandard(string tableName, string columnId, DataSet dataSet)
        {
            if (dataSet != null && dataSet.Tables[tableName].Columns[columnId] is ReporterDataColumn)
            {
                var column = (ReporterDataColumn)dataSet.Tables[tableName].Columns[columnId];
                return column.IsInternalStandard;
            }
            return false;
        }

        /// <summary>
        /// Sets the Tooltip display mode
        /// </summary>
        /// <param name="showToolTip">True if tool tips are to be shown</param>
        /// <param name="toolTipDelay">Tool tip display delay in milliseconds</param>
        public void SetToolTip(bool showToolTip, int toolTipDelay)
        {
            // ShowToolTip is set first, so SetToolTipEvent handlers run while ToolTipDelay still
            // holds the previous delay.
            ShowToolTip = showToolTip;
            ToolTipDelay = toolTipDelay;
        }

        public void ClearNormalizationfactor()
        {
            InternalStandardsTableBuilder.ClearNormalizationFactor();
        }

        public void ClearCalibration()
        {
            DataTableBuilders.ClearCalibration();
        }

        public string GrabQcTableName(int rowIndex)
        {
            return DataTableBuilders.GrabQcTableName(rowIndex);
        }

        /// <summary>
        /// The getters from here to GetAllCalibrationsCaptionsForTable only forward to
        /// DataTableBuilders. The MostRecent variants take no sample index.
        /// </summary>
        public List<CalibrationDataPoint> GetCalibrationPoints(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabCalibrationPoints(sampleIndex, columnCaption, tableName);
        }

        public List<CalibrationDataPoint> GetCalibrationAdjustedPoints(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabCalibrationAdjustedPoints(sampleIndex, columnCaption, tableName);
        }

        public List<CalibrationDataPoint> GetMostRecentCalibrationAdjustedPoints(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentCalibrationAdjustedPoints(columnCaption, tableName);
        }

        public List<CalibrationDataPoint> GetCalibrationLinePoints(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabCalibrationLinePoints(sampleIndex, columnCaption, tableName);
        }

        public double GetMaxConcentrationFromLineCollection(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMaxConcentrationFromLineCollection(sampleIndex, columnCaption, tableName);
        }

        public double GetMaxIntensityFromLineCollection(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMaxIntensityFromLineCollection(sampleIndex, columnCaption, tableName);
        }

        public double GetCalibrationSlope(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabCalibrationSlope(sampleIndex, columnCaption, tableName);
        }

        public double GetMostRecentCalibrationSlope(string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabMostRecentCalibrationSlope(columnCaption, tableName);
        }

        public double GetCalibrationBlankIntensity(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabCalibrationBlankIntensity(sampleIndex, columnCaption, tableName);
        }

        public double GetMostRecentCalibrationBlankIntensity(string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabMostRecentCalibrationBlankIntensity(columnCaption, tableName);
        }

        public double GetCalibrationMaxIntensity(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetCalibrationMaxIntensity(sampleIndex, columnCaption, tableName);
        }

        public double GetCalibrationIntercept(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabCalibrationIntercept(sampleIndex, columnCaption, tableName);
        }
        
        public double GetMostRecentCalibrationIntercept(string columnCaption, string tableName)
        {
            return DataTableBuilders.GrabMostRecentCalibrationIntercept(columnCaption, tableName);
        }

        public string GetCalibrationAnalyte(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetCalibrationAnalyte(sampleIndex, columnCaption, tableName);
        }
        
        public string GetMostRecentCalibrationAnalyte(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentCalibrationAnalyte(columnCaption, tableName);
        }

        public string GetCalibrationUnits(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetCalibrationUnits(sampleIndex, columnCaption, tableName);
        }

        public string GetMostRecentCalibrationUnits(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentCalibrationUnits(columnCaption, tableName);
        }

        public double GetCorrelationCoefficient(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetCorrelationCoefficient(sampleIndex, columnCaption, tableName);
        }
        public double GetMostRecentCorrelationCoefficient(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentCorrelationCoefficient(columnCaption, tableName);
        }
        public double GetBackgroundEquivalentConcentration(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetBackgroundEquivalentConcentration(sampleIndex, columnCaption, tableName);
        }
        public double GetMostRecentBackgroundEquivalentConcentration(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentBackgroundEquivalentConcentration(columnCaption, tableName);
        }
        public double GetDetectionLimit(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetDetectionLimit(sampleIndex, columnCaption, tableName);
        }
        public double GetMostRecentDetectionLimit(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentDetectionLimit(columnCaption, tableName);
        }
        public string GetMeasurementUnits(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMeasurementUnits(sampleIndex, columnCaption, tableName);
        }
        public string GetMostRecentMeasurementUnits(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentMeasurementUnits(columnCaption, tableName);
        }
        public bool GetIsInternalStandard(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetIsInternalStandard(sampleIndex, columnCaption, tableName);
        }
        public bool GetMethodHasInternalStd(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMethodHasInternalStd(sampleIndex, columnCaption, tableName);
        }
        public bool GetMostRecentMethodHasInternalStd(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentMethodHasInternalStd(columnCaption, tableName);
        }
        public bool GetIsMethodTypeStdAddition(int sampleIndex, string columnCaption, string tableName)
        {
            return DataTableBuilders.GetIsMethodTypeStdAddition(sampleIndex, columnCaption, tableName);
        }
        public bool GetMostRecentIsMethodTypeStdAddition(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentIsMethodTypeStdAddition(columnCaption, tableName);
        }
        public List<CalibrationDataPoint> GetMostRecentCalibrationPoints(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentCalibrationPoints(columnCaption, tableName);
        }
        /// <summary>
        /// This overload calls a different builder method, GetMostRecentCalibrations. It returns
        /// the caption that method chose through columnCaption instead of taking one.
        /// </summary>
        public List<CalibrationDataPoint> GetMostRecentCalibrationPoints(out string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentCalibrations( out columnCaption, tableName);
        }
        public List<CalibrationDataPoint> GetMostRecentCalibrationLineEndPoints(string columnCaption, string tableName)
        {
            return DataTableBuilders.GetMostRecentCalibrationLineEndPoints(columnCaption, tableName);
        }

        public List<string> GetAllCalibrationsCaptionsForTable(int sampleIndex, string tableName)
        {
            return DataTableBuilders.GetAllCalibrationsCaptionsForTable(sampleIndex, tableName);

        }

        /// <summary>
        ///     Enables showing the QC graphs for a given row in the Reporter
        /// </summary>
        /// <param name="sampleIndex">The sample index.</param>
        /// <param name="columnCaption">The column caption.</param>
        /// <param name="tableName">Name of the calling table.</param>
        public bool CellHasCalibration(int sampleIndex, string columnCaption, string tableName)
        {
            // A null point list and an empty one both count as no calibration.
            var points = GetCalibrationPoints(sampleIndex, columnCaption, tableName);
            if (points == null)
            {
                return false;
            }

            return points.Count != 0;
        }

        public void SetEventDisplayCalibrationPanel(int lastColumnIndex)
        {
            // Raises SelectCalibrationCell with the given column index; nothing happens when there
            // are no subscribers.
            if (SelectCalibrationCell != null)
            {
                SelectCalibrationCell(new IntEventArgs(lastColumnIndex));
            }
        }

        public void CollapseView()
        {
            if (CollapseViewEvent != null)
            {
                CollapseViewEvent();
            }
        }

        public void UnCollapseView()
        {
            if (UnCollapseViewEvent != null)
            {
                UnCollapseViewEvent();
            }
        }

        /// <summary>
        /// Called by the constructor, by ClearReporter, and by InjectData when the builders add a
        /// new table.
        /// </summary>
        public void ResetSelectedLiveCalibrationColumn()
        {
            SelectedLiveCalibrationColumn = "";
        }

        public void SetEventDisplayCalibrationPanelFullsize()
        {
            if (FullSizeCalibrationPanelEvent != null)
            {
                FullSizeCalibrationPanelEvent();
            }

        }

        public void SetParentCalibrationWindowFullsize()
        {
            if (FullSizeCalibrationParentWindowEvent != null )
            {
                FullSizeCalibrationParentWindowEvent();
            }
        }

        /// <summary>
        /// Only raises SampleGridFullSizeToggledEvent; any scrollbar handling is left to its
        /// subscribers.
        /// </summary>
        public void RestoreHorizontalScrollbarPosition()
        {
            if (SampleGridFullSizeToggledEvent != null)
            {
                SampleGridFullSizeToggledEvent();
            }
        }
        
        #endregion

        #region Electronic Signatures

        public delegate void AddQCReviewSignatureDelegate(ESignatureArgs args);
        public delegate void AddReviewSignatureDelegate(ESignatureArgs args);
        public delegate void AddApproveSignatureDelegate(ESignatureArgs args);
        public delegate void AddRejectSignatureDelegate(ESignatureArgs args);

        public event AddQCReviewSignatureDelegate AddQCReviewSignature;
        public event AddReviewSignatureDelegate AddReviewSignature;
        public event AddApproveSignatureDelegate AddApproveSignature;
        public event AddRejectSignatureDelegate AddRejectSignature;

        /// <summary>
        /// Each signature method raises its matching event with the arguments unchanged, and does
        /// nothing when no handler is attached.
        /// </summary>
        public void AddQCReviewSignatures(ESignatureArgs esigArgs)
        {
            if (AddQCReviewSignature != null)
            {
                AddQCReviewSignature(esigArgs);
            }
        }

        public void AddReviewSignatures(ESignatureArgs esigArgs)
        {
            if (AddReviewSignature != null)
            {
                AddReviewSignature(esigArgs);
            }
        }

        public void AddApproveSignatures(ESignatureArgs esigArgs)
        {
            if (AddApproveSignature != null)
            {
                AddApproveSignature(esigArgs);
            }
        }

        public void AddRejectSignatures(ESignatureArgs esigArgs)
        {
            if (AddRejectSignature != null)
            {
                AddRejectSignature(esigArgs);
            }
        }

        #endregion
    }
}
