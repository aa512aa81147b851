/*
 * Sends each standard sample to two outputs: the standards table through QcBlanksStdsSample and a
 * calibration table through its own Calibration instance. NewTable tries both and reports whether
 * either one started a table. Samples and headers whose QC failure is calibration-only skip the
 * standards table but still reach the calibration table.
 */
namespace Reporter
{
    public class Standard : QcBlankStdSample
    {
        private readonly Calibration _calibration;

        public Standard(QcBlanksStdsSample qcBlanksStdsSample)
            : base(qcBlanksStdsSample)
        {
            _calibration = new Calibration(qcBlanksStdsSample);
        }

        public override bool NewTable(Header header)
        {
            bool tableAdded = GenerateStandardTable(header);
            // |= on bools does not short-circuit, so the calibration table is generated even when
            // the standard table was already added.
            tableAdded |= GenerateCalibrationTable(header);
            return tableAdded;
        }

        private bool GenerateCalibrationTable(Header header)
        {
            return _calibration.NewTable(header);
        }

        private bool GenerateStandardTable(Header header)
        {
            if (QcData.IsQcFailureCalibrationOnly(header.QcData.QcFailureType))
            {
                return false;
            }
            return QcBlanksStdsSample.NewTable(header);
        }

        public override void AddRow(Sample sample)
        {
            AddStandardRow(sample);
            // standard calibration values turned off, restore them.
            QcFailureType flags = sample.QcData.RemoveFlag(QcFailureType.StandardRsd);
            AddCalibrationRow(sample);
            sample.QcData.SetQcFailureType(flags);
        }

        private void AddCalibrationRow(Sample sample)
        {
            _calibration.AddRow(sample);
        }

        private void AddStandardRow(Sample sample)
        {
            if (QcData.IsQcFailureCalibrationOnly(sample.QcData.QcFailureType))
            {
                return;
            }
            // The base row and the QcBlanksStdsSample row are both added, in that order.
            base.AddRow(sample);
            QcBlanksStdsSample.AddRow(sample);
        }
    }
}
