/*
 * Builds the category table that groups QC samples, standards and blanks under one label, and
 * routes each header or sample to the matching child table before the base class handles it. The
 * constructor creates one shared QcBlanksStdsSample, subscribes to its table events and wraps it
 * in three child tables. NewTable and AddRow pick the child from the QC type and then defer to the
 * base. Add or remove notices from the shared table are passed on through this class's own event.
 */
using System.Collections.Generic;
using System.Data;

namespace Reporter
{
    public class QcBlanksStdsSampleCategory : QcCategory
    {
        private readonly QcBlanksStdsSample _qcBlanksStdsSample;
        private readonly QcSample _qcSample;
        private readonly Standard _standard;
        private readonly QcBlank _qcBlank;

        public QcBlanksStdsSampleCategory(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
            _qcBlanksStdsSample = new QcBlanksStdsSample(dataSource);
            _qcBlanksStdsSample.RemovedTable += QcRemovedTable;
            _qcBlanksStdsSample.AddingOrRemovingTable += QcBlanksStdsSampleOnAddingOrRemovingTable;
            _qcSample = new QcSample(_qcBlanksStdsSample);
            _standard = new Standard(_qcBlanksStdsSample);
            _qcBlank = new QcBlank(_qcBlanksStdsSample);
        }

        public event TableRelationsBuilder.AddingOrRemovingTableDelegate AddingOrRemovingTable;

        /// <summary>
        /// Re-raises the shared table's notice; the null check skips the call when nothing is
        /// subscribed.
        /// </summary>
        private void QcBlanksStdsSampleOnAddingOrRemovingTable()
        {
            if (AddingOrRemovingTable != null)
            {
                AddingOrRemovingTable();
            }
        }

        protected override void AddColumns(DataTable table, Header header)
        {
            table.Columns.Add(new ReporterDataColumn(SampleReporterDataSource.TableIdColumn));
            table.Columns.Add(new ReporterDataColumn(QcTableDefinitions.ParentColumn));
            table.Columns.Add(new ReporterDataColumn(Strings.QcBlankStdSample));
        }

        protected override void AddRowData(List<object> row, Sample sample)
        {
            // Inserting at index 0 in reverse order leaves the row as table id, parent Guid,
            // label, which matches the column order set in AddColumns.
            row.Insert(0, Strings.QcBlankStdSample);
            row.Insert(0, QcBlankStdSampleTableDefinitions.ParentColumnId);
            row.Insert(0, SampleReporterDataSource.TableId);
        }

        public override bool NewTable(Header header)
        {
            SetQcChildTable(header.QcData.QcType);
            return base.NewTable(header);
        }

        public override void AddRow(Sample sample)
        {
            SetQcChildTable(sample.QcData.QcType);
            base.AddRow(sample);
        }

        private void SetQcChildTable(QcType qcType)
        {
            switch (qcType)
            {
                case QcType.QcSample:
                    QcTable = _qcSample;
                    break;
                case QcType.Standard:
                    QcTable = _standard;
                    break;
                case QcType.Blank:
                    QcTable = _qcBlank;
                    break;
            }
        }
    }
}
