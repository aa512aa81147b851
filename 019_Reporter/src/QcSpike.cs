/*
 * Supplies the spike rows of the QC report: the spike sample name as id, the spike percent
 * recoveries as row data, and pass or fail results read from failure flags. Duplicate spikes are
 * judged on the percent difference flag instead of percent recovery. The percent difference child
 * table is enabled only while such a sample is being added.
 */
using System.Collections.Generic;

namespace Reporter
{
    public class QcSpike : QcPairSample
    {
        public QcSpike(SampleReporterDataSource dataSource)
            : base(dataSource)
        {
        }

        /// <summary>
        /// The child is enabled for this one row and disabled again afterwards, so a following
        /// ordinary spike adds no percent difference row.
        /// </summary>
        public override void AddRow(Sample sample)
        {
            if (sample.QcData.QcType == QcType.DuplicateSpike)
            {
                EnablePercentDifferenceChild(true);
            }

            base.AddRow(sample);

            EnablePercentDifferenceChild(false);
        }


        private void EnablePercentDifferenceChild(bool enable)
        {
            foreach (TableRelationsBuilderWithoutHeader child in ChildrenTables)
            {
                if (child is QcSpikePercentDifferenceTableBuilder)
                {
                    child.Enabled = enable;
                }
            }
        }

        protected override string SampleId(Sample sample)
        {
            return sample.SpikeSampleName;
        }

        protected override QcFailureType FailureType()
        {
            return QcFailureType.SpikePercentRecovery;
        }

        /// <summary>
        /// Masks the sample's failure flags with the one flag that applies to its QC type. Example:
        /// a duplicate spike with both SpikePercentRecovery and SpikePercentDifference set is
        /// Failed, because the difference flag is present; with only SpikePercentRecovery set it is
        /// Passed.
        /// </summary>
        protected override string SpecificQcTypeFailure(Sample sample)
        {
            if (sample.QcData.QcType == QcType.DuplicateSpike)
            {
                // only one of the two failure types is added
                var duplicateSpikeFailureType = sample.QcData.QcFailureType & QcFailureType.SpikePercentDifference;
                if (duplicateSpikeFailureType != QcFailureType.SpikePercentDifference)
                    return Strings.QcStatusPassed;
                else
                    return Strings.QcStatusFailed;

            }
            else
            {
                var specificQcTypeFailure = sample.QcData.QcFailureType & FailureType();
                if (specificQcTypeFailure != FailureType())
                    return Strings.QcStatusPassed;
                else
                    return Strings.QcStatusFailed;
            }
            
        }


        /// <summary>
        /// Tests analyte j's flags against the same flag that SpecificQcTypeFailure uses for this
        /// QC type.
        /// </summary>
        protected override bool HasFailedQc(Sample sample, int j)
        {
            if (sample.QcData.QcType == QcType.DuplicateSpike)
            {
                return (sample.AnalyteFailedQc[j] & QcFailureType.SpikePercentDifference) ==
                       QcFailureType.SpikePercentDifference;
            }
            else
            {
                return (sample.AnalyteFailedQc[j] & FailureType()) == FailureType();
            }

        }

        /// <summary>
        /// Unlike HasFailedQc, this never marks a duplicate spike row as failed, even when its
        /// percent difference flag is set.
        /// </summary>
        protected override bool HasRowFailedQc(Sample sample, int j)
        {
            if (sample.QcData.QcType == QcType.DuplicateSpike)
                return false;

            return (sample.AnalyteFailedQc[j] & FailureType()) == FailureType();
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.SpikePercentRecoveries;
        }

        protected override string ParentTableName
        {
            get { return typeof (QcSpikeCategory).ToString(); }
        }
    }
}
