/*
 * Pair-sample QC table for dilutions: each row uses the dilution sample name, the dilution percent
 * differences and the Dilution failure flag.
 */
using System.Collections.Generic;

namespace Reporter
{
    public class QcDilution : QcPairSample
    {
        public QcDilution(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
        }

        protected override string SampleId(Sample sample)
        {
            return sample.DilutionSampleName;
        }

        protected override QcFailureType FailureType()
        {
            return QcFailureType.Dilution;
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.DilutionPercentDifferences;
        }

        /// <summary>
        /// Matches QcDilutionCategory's TableName, so rows hang under that category.
        /// </summary>
        protected override string ParentTableName { get { return typeof(QcDilutionCategory).ToString(); } }
    }
}
