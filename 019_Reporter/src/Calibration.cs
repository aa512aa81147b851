

namespace Reporter
{
    /// <summary>
    /// Reporter calibration table.
    /// </summary>
    public class Calibration : QcBlankStdSample
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="qcBlanksStdsSample"/>
        public Calibration(QcBlanksStdsSample qcBlanksStdsSample) : base (qcBlanksStdsSample) { }

        /// <summary>
        /// Override to add tables and data only if it's a Calibration QC result.
        /// </summary>
        /// <param name="header"/>
        /// <returns></returns>
        public override bool NewTable(Header header) 
        {
            // Headers whose QC failure type is not a calibration failure produce no table here,
            // and false is returned.
            if (!QcData.QcCalibrationFailed(header.QcData.QcFailureType))
            {
                return false;
            } 
                return QcBlanksStdsSample.NewTable(header);

        }

        /// <summary>
        /// Add a new row only if it's a Calibration QC result
        /// </summary>
        /// <param name="sample"/>
        public override void AddRow(Sample sample)
        {
            // Only samples with a calibration QC failure are added; all others are silently
            // skipped.
            if (!QcData.QcCalibrationFailed(sample.QcData.QcFailureType))
            {
                return;
            }
            base.AddRow(sample);

            // The slope, intercept and correlation child tables are switched on only around the
            // shared builder call, so other QC tables that share QcBlanksStdsSample do not emit
            // them.
            EnableOnlyQcCalibrationChildren(true); 
            QcBlanksStdsSample.AddRow(sample);
            // Must run after the call above, leaving those child tables disabled for the other
            // users of the shared builder.
            EnableOnlyQcCalibrationChildren(false);
        }

        /// <summary>
        /// Toggles only the calibration-specific child tables; every other child table keeps its
        /// current Enabled state.
        /// </summary>
        void EnableOnlyQcCalibrationChildren(bool enable)
        {
            foreach (TableRelationsBuilderWithoutHeader childTable in QcBlanksStdsSample.ChildrenTables)
            {
                if (childTable is QcCalibrationSlope || childTable is QcCalibrationIntercept || childTable is QcCalibrationCorrelationCoefficient)
                {
                    childTable.Enabled = enable;
                }
            }
        }


   
        public override int IndexOfRowRemovedFromFirstTable(out bool headerColorChanged, int rowColumnIndex)
        {
            // The same enable-call-disable bracket as in AddRow, so that row removal also reaches
            // the calibration child tables.
            EnableOnlyQcCalibrationChildren(true);
            int indexRemoved = QcBlanksStdsSample.IndexOfRowRemovedFromFirstTable(out headerColorChanged, rowColumnIndex);
            EnableOnlyQcCalibrationChildren(false);
            return indexRemoved;
        }
    }
}
