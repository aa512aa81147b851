/*
 * Wraps the shared QC/blank/standard table for QC samples. The three QC-only child builders are
 * enabled just while a row is added or removed through the wrapped table and then disabled again.
 */
using Common.Properties;

namespace Reporter
{
    public class QcSample : QcBlankStdSample
    {
        public QcSample(QcBlanksStdsSample qcBlanksStdsSample) : base(qcBlanksStdsSample)
        {
        }

        public override void AddRow(Sample sample)
        {
            base.AddRow(sample);
            // The base call refreshes the static builder IDs before the enabled QC children
            // receive the forwarded row.
            EnableOnlyQcSampleChildren(true);
            QcBlanksStdsSample.AddRow(sample);
            EnableOnlyQcSampleChildren(false);
        }

        private void EnableOnlyQcSampleChildren(bool enable)
        {
            // The foreach casts each child to TableRelationsBuilderWithoutHeader, so a child of
            // another type throws InvalidCastException.
            foreach (TableRelationsBuilderWithoutHeader childTable in QcBlanksStdsSample.ChildrenTables)
            {
                if (childTable is QcSamplePercentRecoveryTableBuilder || childTable is QcSampleConcentrationRsdTableBuilder ||
                    childTable is QcConcentrationSdTableBuilder)
                {
                    childTable.Enabled = enable;
                }
            }
        }

        public override int IndexOfRowRemovedFromFirstTable(out bool headerColorChanged, int rowColumnIndex)
        {
            // The QC children are enabled during removal as well, so they take part in the removal
            // the same way they do when rows are added.
            EnableOnlyQcSampleChildren(true);
            int indexOfRowRemovedFromFirstTable = QcBlanksStdsSample.IndexOfRowRemovedFromFirstTable(out headerColorChanged, rowColumnIndex);
            EnableOnlyQcSampleChildren(false);
            return indexOfRowRemovedFromFirstTable;
        }
    }
}
