/*
 * Handles QC-sample rows. While it forwards an added or removed row to the shared
 * QcBlanksStdsSample, it turns on the percent-recovery, concentration RSD and concentration SD
 * child tables. It turns them off again afterwards, so those children take part only for QC
 * samples.
 */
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
			EnableOnlyQcSampleChildren(true);
			QcBlanksStdsSample.AddRow(sample);
			EnableOnlyQcSampleChildren(false);
		}

		private void EnableOnlyQcSampleChildren(bool enable)
		{
			foreach (TableRelationsBuilderWithoutHeader child in QcBlanksStdsSample.ChildrenTables)
			{
				if ((child is QcSamplePercentRecoveryTableBuilder) ||
					(child is QcSampleConcentrationRsdTableBuilder) ||
					(child is QcConcentrationSdTableBuilder)
					)
				{
					child.Enabled = enable;
				}
			}
		}

		public override int IndexOfRowRemovedFromFirstTable(out bool headerColorChanged, int rowColumnIndex)
		{
			EnableOnlyQcSampleChildren(true);
			int idx = QcBlanksStdsSample.IndexOfRowRemovedFromFirstTable(out headerColorChanged, rowColumnIndex);
			EnableOnlyQcSampleChildren(false);
			return idx;
		}
	}
}
