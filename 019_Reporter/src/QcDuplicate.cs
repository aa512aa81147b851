/*
 * Pair-sample QC table for duplicates: each row uses the duplicate sample name, the duplicate
 * percent differences and the Duplicate failure flag.
 */
using System.Collections.Generic;

namespace Reporter
{
    public class QcDuplicate : QcPairSample
    {
        public QcDuplicate(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
        }

        protected override string SampleId(Sample sample)
        {
            return sample.DuplicateSampleName;
        }

        protected override QcFailureType FailureType()
        {
            return QcFailureType.Duplicate;
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.DuplicatePercentDifferences;
        }

        /// <summary>
        /// Matches QcDuplicateCategory's TableName, so rows hang under that category.
        /// </summary>
        protected override string ParentTableName { get { return typeof(QcDuplicateCategory).ToString(); } }
    }
}
