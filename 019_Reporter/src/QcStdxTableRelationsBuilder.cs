/*
 * Builds the detail tables of one QC standard: one row per sample, holding QC status, identity,
 * signing and approval fields, link ids and per-analyte concentrations. Two child builders, one
 * for concentration RSD and one for percent recovery, are attached to each detail table. Each
 * AddRow call sets fresh link ids before the base class writes the row, so the row carries them. A
 * new numbered table is used when the concentration header changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Reporter
{ 
    public class QcStdxTableRelationsBuilder : QcMultiTableRelationsBuilder, ICategoryChildTable
    {
        private readonly int _qcStandardIndex;

        public QcStdxTableRelationsBuilder(SampleReporterDataSource dataSource, int qcStandardIndex) : base(dataSource)
        {
            _qcStandardIndex = qcStandardIndex;
            ChildrenTables = new List<TableRelationsBuilderWithoutHeader>
                                 {
                                     new QcStdConcentrationRsdTableBuilder(dataSource, this),
                                     new QcPercentRecoveryTableBuilder(dataSource, this)
                                 };
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.ParentColumn));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.RowIndexNumberColumnName) { DataType = typeof(int)} );
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.QcStatusColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.SampleId));
            table.Columns.Add(new ReporterDataColumn(CommonTableDefinitions.SampleTypeColumnName));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameAcquisitionTime));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameSignedBy));
            // The header switches with the QC sign-off setting; AddRowData makes the same choice
            // for the value, so column and data stay paired.
            table.Columns.Add(new ReporterDataColumn(ESSettings.IsQCSignoffEnabled ? Strings.QCSignoff : Strings.ColumnNameReviewedBy));
            table.Columns.Add(new ReporterDataColumn(Strings.ColumnNameApprovalStatus));
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.TableRowIndexColumnName) { DataType = typeof(int)} );
            table.Columns.Add(new ReporterDataColumn(RsdTableBuilder.Rsd));
            table.Columns.Add(new ReporterDataColumn(QcStdsTableDefinitions.QcStdPercentRecoveryColumn));

            AddAnalyteColumns(table, header);
        }

        public override void AddRow(Sample sample)
        {
            // New ids are set before base.AddRow because AddRowData writes them into the row.
            RsdTableBuilder.RsdId = System.Guid.NewGuid();
            QcPercentRecoveryTableBuilder.PercentRecoveryId = System.Guid.NewGuid();
            base.AddRow(sample);
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.Concentrations;
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            // Concentrations are appended first. The fixed fields are then inserted at position 0
            // in reverse, so the final order is parent id, sample row index, QC status, sample id,
            // type, time, signer, reviewer, approval, row counter, RSD id, recovery id,
            // concentrations, matching AddColumns.
            row.AddRange(ListRowData(sample).Cast<object>().ToList());

            row.Insert(0, QcPercentRecoveryTableBuilder.PercentRecoveryId);
            row.Insert(0, RsdTableBuilder.RsdId);
            // Each row takes the current counter value, and the counter then advances for the next
            // row.
            row.Insert(0, RowCount++);
            row.Insert(0, sample.ApprovalStatus);
            row.Insert(0, ESSettings.IsQCSignoffEnabled ? sample.QCReviewedBy : sample.ReviewedBy);
            row.Insert(0, sample.SignedBy);
            row.Insert(0, sample.AcquisitionTime);
            row.Insert(0, sample.SampleType);
            row.Insert(0, sample.SampleId);
            row.Insert(0, sample.QcStatusText);
            row.Insert(0, sample.SampleRowIndex);
            
            row.Insert(0, QcStdsTableDefinitions.QcStdxParentColumnId); //Parent id

            // Runs after the row values are assembled, using the analyte data column definition.
            UpdateAnalyteQcStatus(sample, QcStdsTableDefinitions.AnalyteDataColumn);
        }
     
        protected override string Caption(HeaderData headerData)
        {
            // Internal standards get a space and the internal-standard symbol, wrapped in the unit
            // separators, appended to the rounded header caption.
            return headerData.ToString(new RoundToPointFiveFormatter()) + (headerData.IsInternalStandard ? " " + CommonTableDefinitions.UnitSeparatorLeft + QcTableDefinitions.InternalStandardSymbol + CommonTableDefinitions.UnitSeparatorRight : "");
        }

        /// <summary>
        /// Only concentration headers are compared, so a header change that leaves concentrations
        /// equal does not start a new table.
        /// </summary>
        protected override bool HeadersEqual(Header latestHeader, Header header)
        {
            return latestHeader.ConcentrationHeaderEquals(header);
        }

        /// <summary>
        /// For standard 3 the name is "Reporter.QcStd3TableRelationsBuilder" followed by the table
        /// count, which keeps successive tables distinct. That name matches no prefix in
        /// ReporterBandHelper and contains no "Parent", so it falls through to QcStdData.
        /// </summary>
        public override string TableName { get { return QcStdxParentTableRelationsBuilder.BuildQcStdTableName(GetType(), _qcStandardIndex) + TableCount; } }
        protected override string DataRelationColumnName { get { return QcTableDefinitions.ParentColumn; } }
        /// <summary>
        /// Built the same way as the parent builder's own TableName, so the two strings are equal
        /// and the relation links.
        /// </summary>
        protected override string ParentTableName { get { return QcStdxParentTableRelationsBuilder.BuildQcStdTableName(typeof(QcStdxParentTableRelationsBuilder), _qcStandardIndex); } }
    }
}
