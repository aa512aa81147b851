/*
 * Builds and maintains the report's data tables for each incoming sample and keeps a second set of
 * quality-control tables beside them. Four sample builders share one data set and five QC
 * categories share another. Each call to AddRows first trims the oldest row once the row counter
 * reports the maximum, then adds the sample to all four builders and, depending on its QC type and
 * status, to one QC category. A map from sample row index to QC child table links sample rows to
 * QC rows for later lookups, removals and reviewer updates. The many query methods route to either
 * the intensities or the concentrations builder by table name.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Reporter
{
    public class DataTableBuilders
    {
        #region Members

        /// <summary>
        /// Counts added samples; its AtMaxSampleCount flag decides whether RemoveRowsAndTables
        /// drops a row before the next one is added, and it is incremented once per AddRows call
        /// after that check.
        /// </summary>
        private readonly RowCounter _rowCounter;
        /// <summary>
        /// Maps a sample row index to the QC child table that received a row for that sample, so
        /// the QC row can be removed with the sample row or found again for reviewer updates.
        /// </summary>
        private readonly Dictionary<int, ICategoryChildTable> _qcRowIndexNumberMap;

        /// <summary>
        /// These four builders all write into DataSource and receive every sample, so their tables
        /// grow in step; ActiveTableRelationsBuilder points at one of them.
        /// </summary>
        private IntensitiesTableRelationsBuilder IntensitiesTableRelationsBuilder { get; set; }
        private NetIntensitiesTableRelationsBuilder NetIntensitiesTableRelationsBuilder { get; set; }
        private ConcentrationsTableRelationsBuilder ConcentrationsTableRelationsBuilder { get; set; }
        private UnfactoredConcentrationsTableRelationsBuilder UnfactoredConcentrationsTableRelationsBuilder { get; set; }
        /// <summary>
        /// The builder whose relations are applied to DataSource; SetActiveTable switches it and
        /// AddSampleTablesAndRows adds relations only through it.
        /// </summary>
        private SampleTableRelationsBuilder ActiveTableRelationsBuilder { get; set; }

        public SampleReporterDataSource DataSource { get; private set; }
        public SampleReporterTableType SelectedTableType { get; set; }

        private QcStandardsCategory QcStandardsCategory { get; set; }
        private QcBlanksStdsSampleCategory QcBlanksStdsSampleCategory { get; set; }
        private QcSpikeCategory QcSpikeCategory { get; set; }
        private QcDilutionCategory QcDilutionCategory { get; set; }
        private QcDuplicateCategory QcDuplicateCategory { get; set; }

        /// <summary>
        /// Records, per QC category type, whether its first relation was present in QcDataSource on
        /// the previous SortCategories call; it starts all false and is replaced wholesale at the
        /// end of each call.
        /// </summary>
        private Dictionary<Type, bool> PreviousQcCategoriesHaveRelation { get; set; }

        // Centralize QC data here:
        public SampleReporterDataSource QcDataSource { get; private set; }
        #endregion Members

        #region Events

        /// <summary>
        /// Raised whenever any of the nine builders or categories raises its own
        /// AddingOrRemovingTable, so a subscriber only has to listen here.
        /// </summary>
        public delegate void RemovingTableDelegate();
        public event RemovingTableDelegate AddingOrRemovingTable;

        #endregion Events

        #region Methods

        #region Initialization

        /// <summary>
        /// Creates two separate data sets: DataSource for the intensities, net intensities,
        /// concentrations and unfactored concentrations builders, and QcDataSource for the five QC
        /// categories. Every builder and category forwards its table event through the same
        /// handler. The active builder starts as intensities, but SetRelations is not called here,
        /// only in SetActiveTable.
        /// </summary>
        public DataTableBuilders()
        {
            DataSource = new SampleReporterDataSource();
            IntensitiesTableRelationsBuilder = new IntensitiesTableRelationsBuilder(DataSource);
            NetIntensitiesTableRelationsBuilder = new NetIntensitiesTableRelationsBuilder(DataSource);
            ConcentrationsTableRelationsBuilder = new ConcentrationsTableRelationsBuilder(DataSource);
            UnfactoredConcentrationsTableRelationsBuilder = new UnfactoredConcentrationsTableRelationsBuilder(DataSource);
            ActiveTableRelationsBuilder = IntensitiesTableRelationsBuilder;

            SelectedTableType = SampleReporterTableType.Intensities;

            IntensitiesTableRelationsBuilder.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;
            NetIntensitiesTableRelationsBuilder.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;
            ConcentrationsTableRelationsBuilder.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;
            UnfactoredConcentrationsTableRelationsBuilder.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;

            _rowCounter = new RowCounter();

            QcDataSource = new SampleReporterDataSource();

            QcStandardsCategory = new QcStandardsCategory(QcDataSource);
            QcStandardsCategory.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;

            QcBlanksStdsSampleCategory = new QcBlanksStdsSampleCategory(QcDataSource);
            QcBlanksStdsSampleCategory.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;

            QcSpikeCategory = new QcSpikeCategory(QcDataSource);
            QcSpikeCategory.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;

            QcDilutionCategory = new QcDilutionCategory(QcDataSource);
            QcDilutionCategory.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;

            QcDuplicateCategory = new QcDuplicateCategory(QcDataSource);
            QcDuplicateCategory.AddingOrRemovingTable += TableRelationsBuilderAddingOrRemovingTable;

            _qcRowIndexNumberMap = new Dictionary<int, ICategoryChildTable>();
            // Seeded with every category mapped to false so that CategoryRelationsDiffer can index
            // any of the five types without a missing-key exception.
            PreviousQcCategoriesHaveRelation = new Dictionary<Type, bool>
            {
                {typeof(QcStandardsCategory), false},
                {typeof(QcSpikeCategory), false},
                {typeof(QcDuplicateCategory), false},
                {typeof(QcDilutionCategory), false},
                {typeof(QcBlanksStdsSampleCategory), false},
            };
        }

        private void TableRelationsBuilderAddingOrRemovingTable()
        {
            // With no subscribers the event field is null, so the check prevents a
            // NullReferenceException and the forwarded event is silently dropped.
            if (AddingOrRemovingTable != null) AddingOrRemovingTable();
        }

        /// <summary>
        /// Resolves the builder by reflection, so each enum value must match a private property
        /// named value plus "TableRelationsBuilder"; for example Concentrations resolves to
        /// ConcentrationsTableRelationsBuilder. If no such property exists GetProperty returns null
        /// and GetValue throws a NullReferenceException after SelectedTableType has already been
        /// changed.
        /// </summary>
        public void SetActiveTable(SampleReporterTableType tableType)
        {
            SelectedTableType = tableType;
            var propertyName = string.Format("{0}TableRelationsBuilder", tableType);
            var propertyInfo = typeof (DataTableBuilders).GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance);
            ActiveTableRelationsBuilder = (SampleTableRelationsBuilder) propertyInfo.GetValue(this, null);
            ActiveTableRelationsBuilder.SetRelations();
        }

        #endregion Initialization

        /// <summary>
        /// Order matters: removal is checked before the counter is incremented, sample tables are
        /// filled before QC tables, and rowRemoved is true only when the counter was at its maximum
        /// on entry.
        /// </summary>
        public void AddRows(Sample sample, Header header, out bool rowRemoved, out bool updateHeaderColor,
                            out bool addedCalibrationRow, out bool addedTable)
        {
            rowRemoved = RemoveRowsAndTables(out updateHeaderColor);

            _rowCounter.Increment();

            AddSampleTablesAndRows(header, sample, out addedCalibrationRow, out addedTable);
            AddQcDataTablesAndRows(header, sample);
        }

        public bool IsQCRowInNumberMap(int rowIndex)
        {
            return _qcRowIndexNumberMap.ContainsKey(rowIndex);
        }

        /// <summary>
        /// When the counter is at its maximum, each of the four sample builders drops the first row
        /// of its first table; only the intensities builder's returned row index is kept, and it is
        /// used to drop the matching QC row. Each builder's header-colour flag is OR-ed in, so one
        /// true is enough. When not at maximum, rowIndex stays -1 and the QC lookup runs with that
        /// key.
        /// </summary>
        private bool RemoveRowsAndTables(out bool updateHeaderColor)
        {
            var rowRemoved = false;
            updateHeaderColor = false;
            bool tableUpdateHeaderColor;
            var rowIndex = -1;

            if (_rowCounter.AtMaxSampleCount)
            {
                rowRemoved = true;
                rowIndex = IntensitiesTableRelationsBuilder.IndexOfRowRemovedFromFirstTable(out tableUpdateHeaderColor,
                                                                                            SampleTableDefinitions.
                                                                                                RowIndexNumberColumn);
                updateHeaderColor |= tableUpdateHeaderColor;

                NetIntensitiesTableRelationsBuilder.IndexOfRowRemovedFromFirstTable(out tableUpdateHeaderColor,
                                                                                    SampleTableDefinitions.
                                                                                        RowIndexNumberColumn);
                updateHeaderColor |= tableUpdateHeaderColor;

                ConcentrationsTableRelationsBuilder.IndexOfRowRemovedFromFirstTable(out tableUpdateHeaderColor,
                                                                                    SampleTableDefinitions.
                                                                                        RowIndexNumberColumn);
                updateHeaderColor |= tableUpdateHeaderColor;

                UnfactoredConcentrationsTableRelationsBuilder.IndexOfRowRemovedFromFirstTable(
                    out tableUpdateHeaderColor, SampleTableDefinitions.RowIndexNumberColumn);
                updateHeaderColor |= tableUpdateHeaderColor;
            }

            // The QC row removal is keyed by the sample row index read from the intensities table,
            // so a sample with no QC row leaves the map untouched.
            if (_qcRowIndexNumberMap.ContainsKey(rowIndex))
            {
                _qcRowIndexNumberMap[rowIndex]
                    .IndexOfRowRemovedFromFirstTable(out tableUpdateHeaderColor, QcTableDefinitions.RowIndexNumberColumn);
                _qcRowIndexNumberMap.Remove(rowIndex);
                updateHeaderColor |= tableUpdateHeaderColor;
            }

            return rowRemoved;
        }

        /// <summary>
        /// Chooses exactly one QC category from the sample's QC type, checked in order: QC
        /// standard, spike or duplicate spike, dilution, duplicate. Only if none of those match
        /// does it look at failure status, and then only blanks, QC samples and standards get a
        /// row. The row's child table is recorded in the map under the sample's row index, and the
        /// category relations are reordered at the end.
        /// </summary>
        private void AddQcDataTablesAndRows(Header header, Sample sample)
        {
            if (sample.QcData.QcType == QcType.QcStandard)
            {
                // QC standards are split into one parent table per standard index, so the same
                // index selects the table to create, the row to add and the relations builder
                // stored in the map.
                QcStandardsCategory.NewTable(sample.QcData.QcMethodAction.QcStandardIndex, header);
                QcStandardsCategory.AddRow(sample.QcData.QcMethodAction.QcStandardIndex, sample);

                AddToRowIndexNumberMap(sample.SampleRowIndex,
                                       QcStandardsCategory.QcStandardxParentTableList[
                                           sample.QcData.QcMethodAction.QcStandardIndex].QcStdxTableRelationsBuilder);
            }
            else if (sample.QcData.QcType == QcType.Spike || sample.QcData.QcType == QcType.DuplicateSpike)
            {
                QcSpikeCategory.NewTable(header);
                QcSpikeCategory.AddRow(sample);

                AddToRowIndexNumberMap(sample.SampleRowIndex, QcSpikeCategory.QcTable);
            }
            else if (sample.QcData.QcType == QcType.Dilution)
            {
                QcDilutionCategory.NewTable(header);
                QcDilutionCategory.AddRow(sample);

                AddToRowIndexNumberMap(sample.SampleRowIndex, QcDilutionCategory.QcTable);
            }
            else if (sample.QcData.QcType == QcType.Duplicate)
            {
                QcDuplicateCategory.NewTable(header);
                QcDuplicateCategory.AddRow(sample);

                AddToRowIndexNumberMap(sample.SampleRowIndex, QcDuplicateCategory.QcTable);
            }
            else if (sample.QcData.QcStatus == QcInjectedStatus.Failed || QcData.IsQcFailureCalibrationOnly(sample.QcData.QcFailureType))
            {
                if (sample.QcData.QcType == QcType.Blank || sample.QcData.QcType == QcType.QcSample)
                {
                    AddRowForBlankStdSample(sample, header);

                    AddToRowIndexNumberMap(sample.SampleRowIndex, QcBlanksStdsSampleCategory.QcTable);
                }
                else if (sample.QcData.QcType == QcType.Standard)
                {
                    AddRowForBlankStdSample(sample, header);

                    // For a standard, the sample's own row index is mapped only when the failure
                    // is not calibration-only, while a calibration failure additionally maps the
                    // next row index; for a sample at row 7 with both conditions true, keys 7 and
                    // 8 both point at the blanks, standards and samples table.
                    if(!QcData.IsQcFailureCalibrationOnly(sample.QcData.QcFailureType))
                        AddToRowIndexNumberMap(sample.SampleRowIndex, QcBlanksStdsSampleCategory.QcTable);

                    if (QcData.QcCalibrationFailed(sample.QcData.QcFailureType))
                        AddToRowIndexNumberMap(sample.SampleRowIndex + 1, QcBlanksStdsSampleCategory.QcTable);
                }
            }

            SortCategories();
        }

        /// <summary>
        /// A later sample with the same row index replaces the earlier table, so each row index
        /// refers to at most one QC child table.
        /// </summary>
        private void AddToRowIndexNumberMap(int sampleRowIndex, ICategoryChildTable categoryChildTable)
        {
            if (_qcRowIndexNumberMap.ContainsKey(sampleRowIndex))
            {
                _qcRowIndexNumberMap[sampleRowIndex] = categoryChildTable;
            }
            else
            {
                _qcRowIndexNumberMap.Add(sampleRowIndex, categoryChildTable);
            }   
        }

        /// <summary>
        /// NewTable is called before every AddRow; whether it creates anything is left to the
        /// category.
        /// </summary>
        private void AddRowForBlankStdSample(Sample sample, Header header)
        {
            QcBlanksStdsSampleCategory.NewTable(header);
            QcBlanksStdsSampleCategory.AddRow(sample);
        }

        /// <summary>
        /// For each category, tests whether its first relation is currently in QcDataSource. If any
        /// category has gained its relation since the last call, all present relations are removed
        /// and added back in a fixed order: standards, spike, duplicate, dilution, then blanks,
        /// standards and samples. This keeps the relation order in QcDataSource the same regardless
        /// of which QC type arrived first.
        /// </summary>
        private void SortCategories()
        {
            var relations = new List<DataRelation>();
            // A category counts as having a relation only when it has at least one relation and
            // QcDataSource holds a relation with the first one's name; the Count test prevents an
            // index error on an empty list.
            var currentQcCategoriesHaveRelations = new Dictionary<Type, bool>
            {
                {typeof(QcStandardsCategory), QcStandardsCategory.DataRelations.Count > 0 && QcDataSource.Relations.Contains(QcStandardsCategory.DataRelations[0].RelationName)},
                {typeof(QcSpikeCategory), QcSpikeCategory.DataRelations.Count > 0 && QcDataSource.Relations.Contains(QcSpikeCategory.DataRelations[0].RelationName)},
                {typeof(QcDuplicateCategory), QcDuplicateCategory.DataRelations.Count > 0 && QcDataSource.Relations.Contains(QcDuplicateCategory.DataRelations[0].RelationName)},
                {typeof(QcDilutionCategory), QcDilutionCategory.DataRelations.Count > 0 && QcDataSource.Relations.Contains(QcDilutionCategory.DataRelations[0].RelationName)},
                {typeof(QcBlanksStdsSampleCategory), QcBlanksStdsSampleCategory.DataRelations.Count > 0 && QcDataSource.Relations.Contains(QcBlanksStdsSampleCategory.DataRelations[0].RelationName)},
            };

            if (currentQcCategoriesHaveRelations[typeof(QcStandardsCategory)])
                relations.Add(QcStandardsCategory.DataRelations[0]);

            if (currentQcCategoriesHaveRelations[typeof(QcSpikeCategory)])
                relations.Add(QcSpikeCategory.DataRelations[0]);

            if (currentQcCategoriesHaveRelations[typeof(QcDuplicateCategory)])
                relations.Add(QcDuplicateCategory.DataRelations[0]);

            if (currentQcCategoriesHaveRelations[typeof(QcDilutionCategory)])
                relations.Add(QcDilutionCategory.DataRelations[0]);

            if (currentQcCategoriesHaveRelations[typeof(QcBlanksStdsSampleCategory)])
                relations.Add(QcBlanksStdsSampleCategory.DataRelations[0]);

            // Skipping the remove and re-add when nothing new appeared avoids rebuilding the
            // relations collection on every sample.
            if (CategoryRelationsDiffer(currentQcCategoriesHaveRelations))
            {
                foreach (var relation in relations)
                    QcDataSource.Relations.Remove(relation);

                // Only relations that were present are removed and re-added, so a category without
                // a relation in QcDataSource is not added here.
                QcDataSource.Relations.AddRange(relations.ToArray());
            }

            PreviousQcCategoriesHaveRelation = currentQcCategoriesHaveRelations;
        }


        /// <summary>
        /// True only when some category has a relation now that it did not have before; a category
        /// losing its relation does not by itself return true.
        /// </summary>
        private bool CategoryRelationsDiffer(Dictionary<Type, bool> currentQcCategoriesHaveRelations)
        {
            return currentQcCategoriesHaveRelations.Any(pair => pair.Value && !PreviousQcCategoriesHaveRelation[pair.Key]);
        }

        /// <summary>
        /// Compound OR assignment always evaluates its right side, so all four builders get
        /// NewTable called even after the first returns true; newTable is true if any of them
        /// created a table.
        /// </summary>
        private void AddSampleTablesAndRows(Header header, Sample sample, out bool addedCalibrationRow, out bool newTable)
        {
            newTable = IntensitiesTableRelationsBuilder.NewTable(header);
            newTable |= NetIntensitiesTableRelationsBuilder.NewTable(header);
            newTable |= ConcentrationsTableRelationsBuilder.NewTable(header);
            newTable |= UnfactoredConcentrationsTableRelationsBuilder.NewTable(header);

            if (newTable)
            {
                // Only the active builder adds a relation for the new table; the other three
                // builders still receive their tables and rows.
                ActiveTableRelationsBuilder.AddRelation();
            }

            IntensitiesTableRelationsBuilder.AddRow(sample);
            // The calibration-row flag comes only from the intensities builder and is read right
            // after its AddRow.
            addedCalibrationRow = IntensitiesTableRelationsBuilder.AddedCalibrationRow;
            NetIntensitiesTableRelationsBuilder.AddRow(sample);
            ConcentrationsTableRelationsBuilder.AddRow(sample);
            UnfactoredConcentrationsTableRelationsBuilder.AddRow(sample);
        }

        /// <summary>
        /// Headers of all nine builders and categories are sorted first, then the analyte columns
        /// of every table in both data sets.
        /// </summary>
        public void SortTables(SortOrder sortOrder)
        {
            IntensitiesTableRelationsBuilder.SortHeader(sortOrder);
            NetIntensitiesTableRelationsBuilder.SortHeader(sortOrder);
            ConcentrationsTableRelationsBuilder.SortHeader(sortOrder);
            UnfactoredConcentrationsTableRelationsBuilder.SortHeader(sortOrder);
            QcStandardsCategory.SortHeader(sortOrder);
            QcBlanksStdsSampleCategory.SortHeader(sortOrder);
            QcSpikeCategory.SortHeader(sortOrder);
            QcDuplicateCategory.SortHeader(sortOrder);
            QcDilutionCategory.SortHeader(sortOrder);

            SortAllTables(DataSource, sortOrder);
            SortAllTables(QcDataSource, sortOrder);
        }

        /// <summary>
        /// Tells a sample table from another table in the Sample band by whether its first column
        /// is the table id column.
        /// </summary>
        private static bool IsSampleTable(DataTable table)
        {
            return table.Columns[0].ColumnName == SampleReporterDataSource.TableIdColumn;
        }

        /// <summary>
        /// Maps a table's band type to the ordinal of its first analyte column, where column
        /// sorting begins. Band types not listed leave the result at -1, which SortAllTables treats
        /// as a table to skip.
        /// </summary>
        protected int DetermineStartingOrdinal(DataTable table)
        {
            var ordinal = -1;

            switch (ReporterBandHelper.GetBandType(table.TableName))
            {
                case BandType.QcStdData:
                    ordinal = QcStdsTableDefinitions.AnalyteDataColumn;
                    break;
                case BandType.RsdData:
                case BandType.QcRsdData:
                    ordinal = SampleTableDefinitions.RsdAnalyteDataColumn;
                    break;
                case BandType.QcPercentRecoveryData:
                case BandType.QcSdData:
                case BandType.QcStdPercentRecoveryData:
                case BandType.QcPercentDifferenceData:
                    ordinal = QcPercentRecoveryTableDefinitions.AnalyteDataColumn;
                    break;
                case BandType.QcBlankStdCalibration:
                    ordinal = QcBlankStdSampleTableDefinitions.AnalyteDataColumn;
                    break;
                case BandType.QcSpike:
                case BandType.QcDilution:
                case BandType.QcDuplicate:
                    ordinal = QcPairSampleTableDefinitions.AnalyteDataColumn;
                    break;
                case BandType.Sample:
                    ordinal = IsSampleTable(table) ? SampleTableDefinitions.AnalyteDataColumn : SampleTableDefinitions.RsdAnalyteDataColumn;
                    break;
                case BandType.QcCalibration:
                    ordinal = QcCalibrationTableDefinitions.AnalyteDataColumn;
                    break;
            }

            return ordinal;
        }

        /// <summary>
        /// Walks every table in the data set, skipping the root table and tables with no known
        /// starting ordinal. A sort order without a matching case leaves the table unchanged.
        /// </summary>
        private void SortAllTables(DataSet dataSet, SortOrder sortOrder)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                if (table.TableName == SampleReporterDataSource.Root)
                    // don't try sorting the data in the root table.
                    continue;

                var startingOrdinal = DetermineStartingOrdinal(table);

                if (startingOrdinal == -1)
                    continue;

                switch (sortOrder)
                {
                    case SortOrder.AnalyteAscending:
                        SortTable(table, startingOrdinal, new ByAnalyteComparer());
                        break;

                    case SortOrder.MassAscending:
                        SortTable(table, startingOrdinal, new ByMassComparer());
                        break;

                    case SortOrder.Mode:
                        SortTable(table, startingOrdinal, new ByModeComparer());
                        break;

                    case SortOrder.AsDefinedInMethod:
                        SortTable(table, startingOrdinal, new ByAsDefinedInMethodComparer());
                        break;
                }
            }
        }

        /// <summary>
        /// Collects the columns from the starting ordinal to the end, sorts them with the comparer,
        /// and reassigns consecutive ordinals from the starting point. The columns are copied into
        /// a list first, and OrderBy buffers that list before yielding, so moving columns inside
        /// table.Columns during the loop does not disturb the enumeration. For example, with a
        /// start of 3 and sorted order C, A, B, C gets ordinal 3, A 4 and B 5.
        /// </summary>
        private static void SortTable(DataTable table, int startingOrdinal, IComparer<ISortData> comparer)
        {
            var columns = new List<ReporterDataColumn>();

            for (var i = startingOrdinal; i < table.Columns.Count; i++)
            {
                // Every column from the starting ordinal on must be a ReporterDataColumn, or the
                // cast throws InvalidCastException.
                columns.Add((ReporterDataColumn)table.Columns[i]);
            }

            var sortedColumns = columns.OrderBy(c => c as ISortData, comparer);

            foreach (var column in sortedColumns)
            {
                column.SetOrdinal(startingOrdinal++);
            }
        }

        /// <summary>
        /// Returns the name of the QC child table mapped to the row, or an empty string when the
        /// row has none; GetSampleQCDataRow tests the result with IsNullOrEmpty.
        /// </summary>
        public string GrabQcTableName(int rowIndex)
        {
            if (_qcRowIndexNumberMap.ContainsKey(rowIndex))
            {
                return _qcRowIndexNumberMap[rowIndex].TableName;
            }
            return "";
        }

        /// <summary>
        /// Like the other query methods below, routes by table name: names containing
        /// "Concentration" go to the concentrations builder and all others, including net
        /// intensities, go to the intensities builder.
        /// </summary>
        public List<CalibrationDataPoint> GrabCalibrationPoints(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationPoints(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationPoints(sampleIndex, columnCaption);
        }

        public List<CalibrationDataPoint> GrabCalibrationAdjustedPoints(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationAdjustedPoints(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationAdjustedPoints(sampleIndex, columnCaption);
        }

        /// <summary>
        /// The MostRecent variants take no sample index and use only the column caption to select
        /// the analyte.
        /// </summary>
        public List<CalibrationDataPoint> GetMostRecentCalibrationAdjustedPoints(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCalibrationAdjustedPoints(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCalibrationAdjustedPoints(columnCaption);
        }

        public List<CalibrationDataPoint> GrabCalibrationLinePoints(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationLinePoints(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationLinePoints(sampleIndex, columnCaption);
        }

        public double GetMaxConcentrationFromLineCollection(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMaxConcentrationFromLineCollection(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMaxConcentrationFromLineCollection(sampleIndex, columnCaption);
        }

        public double GetMaxIntensityFromLineCollection(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMaxIntensityFromLineCollection(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMaxIntensityFromLineCollection(sampleIndex, columnCaption);
        }

        public double GrabCalibrationSlope(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationSlope(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationSlope(sampleIndex, columnCaption);
        }

        public double GrabMostRecentCalibrationSlope(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCalibrationSlope(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCalibrationSlope(columnCaption);
        }

        public double GetCalibrationMaxIntensity(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationMaxIntensity(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationMaxIntensity(sampleIndex, columnCaption);
        }

        public double GrabCalibrationBlankIntensity(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationBlankIntensity(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationBlankIntensity(sampleIndex, columnCaption);
        }

        public double GrabMostRecentCalibrationBlankIntensity(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCalibrationBlankIntensity(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCalibrationBlankIntensity(columnCaption);
        }

        public double GrabCalibrationIntercept(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationIntercept(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationIntercept(sampleIndex, columnCaption);
        }

        public double GrabMostRecentCalibrationIntercept(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCalibrationIntercept(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCalibrationIntercept(columnCaption);
        }

        public string GetCalibrationAnalyte(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationAnalyte(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationAnalyte(sampleIndex, columnCaption);
        }

        public string GetMostRecentCalibrationAnalyte(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCalibrationAnalyte(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCalibrationAnalyte(columnCaption);
        }

        public string GetCalibrationUnits(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCalibrationUnits(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCalibrationUnits(sampleIndex, columnCaption);
        }

        public string GetMostRecentCalibrationUnits(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCalibrationUnits(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCalibrationUnits(columnCaption);
        }

        public double GetCorrelationCoefficient(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetCorrelationCoefficient(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetCorrelationCoefficient(sampleIndex, columnCaption);
        }

        public double GetMostRecentCorrelationCoefficient(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCorrelationCoefficient(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCorrelationCoefficient(columnCaption);
        }

        public double GetBackgroundEquivalentConcentration(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetBackgroundEquivalentConcentration(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetBackgroundEquivalentConcentration(sampleIndex, columnCaption);
        }

        public double GetMostRecentBackgroundEquivalentConcentration(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentBackgroundEquivalentConcentration(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentBackgroundEquivalentConcentration(columnCaption);
        }

        public double GetDetectionLimit(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetDetectionLimit(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetDetectionLimit(sampleIndex, columnCaption);
        }

        public double GetMostRecentDetectionLimit(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName)
                       ? IntensitiesTableRelationsBuilder.GetMostRecentDetectionLimit(columnCaption)
                       : ConcentrationsTableRelationsBuilder.GetMostRecentDetectionLimit(columnCaption);
        }

        public string GetMeasurementUnits(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMeasurementUnits(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMeasurementUnits(sampleIndex, columnCaption);
        }

        public string GetMostRecentMeasurementUnits(string columnCaption, string tableName)
        {
          return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentMeasurementUnits(columnCaption) :
              ConcentrationsTableRelationsBuilder.GetMostRecentMeasurementUnits(columnCaption);
        }

        public bool GetIsInternalStandard(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetIsInternalStandard(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetIsInternalStandard(sampleIndex, columnCaption);
        }

        /// <summary>
        /// The match is case-sensitive and also catches unfactored concentration tables, which are
        /// served by the concentrations builder; a null name throws.
        /// </summary>
        private bool IsConcentrationTable(string tableName)
        {
            return tableName.Contains("Concentration");
        }

        public bool GetMethodHasInternalStd(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMethodHasInternalStd(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMethodHasInternalStd(sampleIndex, columnCaption);
        }

        public bool GetMostRecentMethodHasInternalStd(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentMethodHasInternalStd(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentMethodHasInternalStd(columnCaption);
        }

        public bool GetIsMethodTypeStdAddition(int sampleIndex, string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetIsMethodTypeStdAddition(sampleIndex, columnCaption) :
                ConcentrationsTableRelationsBuilder.GetIsMethodTypeStdAddition(sampleIndex, columnCaption);
        }

        public bool GetMostRecentIsMethodTypeStdAddition(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentIsMethodTypeStdAddition(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentIsMethodTypeStdAddition(columnCaption);
        }

        public List<CalibrationDataPoint> GetMostRecentCalibrationPoints(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCalibrationPoints(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCalibrationPoints(columnCaption);
        }

        /// <summary>
        /// Fetches the most recent calibrations keyed by caption and picks the first caption, in
        /// the collection's key order, that does not contain the internal standard symbol wrapped
        /// in the unit separators. If every caption is an internal standard, firstCaption stays
        /// empty and that empty caption is passed on. Its points are returned, and the chosen
        /// caption is handed back through the out parameter.
        /// </summary>
        public List<CalibrationDataPoint> GetMostRecentCalibrations(out string firstCaption, string tableName)
        {
            var calibrations = IsConcentrationTable(tableName) ? ConcentrationsTableRelationsBuilder.GetMostRecentCalibrations()
                                   : IntensitiesTableRelationsBuilder.GetMostRecentCalibrations();

            firstCaption = "";
            string internalStandardSymbol = CommonTableDefinitions.UnitSeparatorLeft + QcTableDefinitions.InternalStandardSymbol + CommonTableDefinitions.UnitSeparatorRight;
            foreach (var caption in calibrations.Keys.ToList())
            {
                if (!caption.Contains(internalStandardSymbol))
                {
                    firstCaption = caption;
                    break;
                }
            }

            return GetMostRecentCalibrationPoints(firstCaption, tableName);
        }

        public List<CalibrationDataPoint> GetMostRecentCalibrationLineEndPoints(string columnCaption, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetMostRecentCalibrationLineEndPoints(columnCaption) :
                ConcentrationsTableRelationsBuilder.GetMostRecentCalibrationLineEndPoints(columnCaption);
        }

        /// <summary>
        /// Clears calibration only in the four sample builders; the QC categories are not touched.
        /// </summary>
        public void ClearCalibration()
        {
            IntensitiesTableRelationsBuilder.ClearCalibration();
            NetIntensitiesTableRelationsBuilder.ClearCalibration();
            ConcentrationsTableRelationsBuilder.ClearCalibration();
            UnfactoredConcentrationsTableRelationsBuilder.ClearCalibration();
        }
        
        private Dictionary<string, AnalyteCalibrationInfo> GetAllCalibrationInfo(int sampleIndex, string tableName)
        {
            return !IsConcentrationTable(tableName) ? IntensitiesTableRelationsBuilder.GetAllCalibrationInfo(sampleIndex) :
                ConcentrationsTableRelationsBuilder.GetAllCalibrationInfo(sampleIndex);
        }

        /// <summary>
        /// Returns null rather than an empty list when the routed builder has no calibration info
        /// for the sample index.
        /// </summary>
        public List<string> GetAllCalibrationsCaptionsForTable(int sampleIndex, string tableName)
        {
            var allCalibrationInfo = GetAllCalibrationInfo(sampleIndex, tableName);
            return allCalibrationInfo != null ? allCalibrationInfo.Keys.ToList() : null;
        }

        /// <summary>
        /// Looks up the sample's table index once and applies it to all four builders, so it relies
        /// on their relation lists being in the same order. QC tables are updated even when the
        /// sample table is not found.
        /// </summary>
        public void UpdateSample(Sample sample)
        {
            var sourceTableIndex = GetDatatableIndex(sample.DataTableName);
            
            if (sourceTableIndex >= 0)
            {
                IntensitiesTableRelationsBuilder.UpdateESigColumns(sample, sourceTableIndex);
                NetIntensitiesTableRelationsBuilder.UpdateESigColumns(sample, sourceTableIndex);
                ConcentrationsTableRelationsBuilder.UpdateESigColumns(sample, sourceTableIndex);
                UnfactoredConcentrationsTableRelationsBuilder.UpdateESigColumns(sample, sourceTableIndex);
            }

            UpdateSampleQCTables(sample);
        }

        /// <summary>
        /// QCParentIndex is a string; if it does not parse as an integer, no QC row is updated.
        /// </summary>
        private void UpdateSampleQCTables(Sample sample)
        {
            int sampleParentRowIndex;
            if (int.TryParse(sample.QCParentIndex, out sampleParentRowIndex))
            {
                var qcRow = GetSampleQCDataRow(sampleParentRowIndex);

                if (qcRow != null)
                {
                    // When QC sign-off is enabled the QC reviewer is stored, otherwise the sample
                    // reviewer is stored in the same column.
                    qcRow[QcTableDefinitions.QCReviewedByColumn] = ESSettings.IsQCSignoffEnabled ? sample.QCReviewedBy : sample.ReviewedBy;
                    qcRow[QcTableDefinitions.ApprovalStatusColumn] = sample.ApprovalStatus;

                    // Marks the edited row unchanged so these reviewer and status writes are not
                    // reported as pending changes of the data set.
                    qcRow.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Returns the reviewer recorded in the QC row that belongs to the given sample row.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns>Returns the last signoff user id that signed off on the row of data.</returns>
        public string GetQCSignoffFromSampleRowIndex(int rowIndex)
        {
            string userName = string.Empty;

            var qcRow = GetSampleQCDataRow(rowIndex);
            if (qcRow != null)
            {
                userName = qcRow[QcTableDefinitions.QCReviewedByColumn].ToString();
            }

            return userName;
        }

        /// <summary>
        /// Finds the mapped category's relation whose child table has the mapped name, then scans
        /// that table for the first row whose parent column equals the row index. Returns null when
        /// the row is unmapped, no relation matches or no row matches.
        /// </summary>
        private DataRow GetSampleQCDataRow(int sampleParentRowIndex)
        {
            DataRow foundQcDataRow = null;
            var tableName = GrabQcTableName(sampleParentRowIndex);

            if (!string.IsNullOrEmpty(tableName))
            {
                var relation = _qcRowIndexNumberMap[sampleParentRowIndex].DataRelations
                    .FirstOrDefault(x => x.ChildTable.TableName == tableName);

                if (relation != null)
                {
                    // A linear scan over every row of the child table; Convert.ToInt32 is applied
                    // to each row's parent value until one matches.
                    foundQcDataRow = relation.ChildTable.Rows.Cast<DataRow>().ToList().FirstOrDefault(row => Convert.ToInt32(row[QcTableDefinitions.DataRelationParent]) == sampleParentRowIndex);
                }
            }

            return foundQcDataRow;
        }

        /// <summary>
        /// Returns the position of the relation whose child table has the given name within the
        /// builder's relation list, or -1 when none matches.
        /// </summary>
        private int FindDataTableIndex(SampleTableRelationsBuilder trb, string dataTableName)
        {
            int result = -1;
            var found = trb.DataRelations
                            .Select((v, i) => new { value = v, index = i })
                            .FirstOrDefault(x => x.value.ChildTable.TableName == dataTableName);

            if (found != null)
                result = found.index;

            return result;
        }

        /// <summary>
        /// Checks the builders in fixed order: intensities, net intensities, concentrations,
        /// unfactored concentrations. The first non-negative index wins, so for results -1, 2, 2,
        /// -1 the method returns 2, and -1 means no builder has the table.
        /// </summary>
        public int GetDatatableIndex(string dataTableName)
        {                                    
            var tbResultList = new List<int>();
           
            tbResultList.Add(FindDataTableIndex(IntensitiesTableRelationsBuilder, dataTableName));
            tbResultList.Add(FindDataTableIndex(NetIntensitiesTableRelationsBuilder, dataTableName));
            tbResultList.Add(FindDataTableIndex(ConcentrationsTableRelationsBuilder, dataTableName));
            tbResultList.Add(FindDataTableIndex(UnfactoredConcentrationsTableRelationsBuilder, dataTableName));

            if (tbResultList.All(x => x == -1))
                return -1;

            return tbResultList.First(table => table != -1);                        
        }

        #endregion Methods
    }
}
