/*
 * Supplies the correlation-coefficient version of the QC calibration row through overrides that
 * the QcCalibration base can call. They provide the row values, the label, the row id, the
 * relation column name, and failure tests for the CorrelationCoefficient bit of QcFailureType.
 */
using System;
using System.Collections.Generic;

namespace Reporter
{
    public class QcCalibrationCorrelationCoefficient : QcCalibration
    {
        /// <summary>
        /// NewGuid runs once, when the type is initialized, so this id changes between runs and
        /// only matches ids from the same process.
        /// </summary>
        public static Guid CorrelationCoefficientId = Guid.NewGuid();

        public QcCalibrationCorrelationCoefficient(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        {
        }

        protected override List<double> ListRowData(Sample sample)
        {
            // Hands back the sample's own list rather than a new copy.
            return sample.CorrelationCoefficient;
        }

        protected override string SampleId
        {
            get
            {
                return Strings.CorrelationCoefficient;
            }
        }

        protected override Guid CalibrationId
        {
            get { return CorrelationCoefficientId; }
        }

        protected override bool HasQcFailed(Sample sample)
        {
            // True only when the CorrelationCoefficient bit is set; any other failure bits are
            // ignored.
            return (sample.QcData.QcFailureType & QcFailureType.CorrelationCoefficient) == QcFailureType.CorrelationCoefficient;
        }

        protected override bool HasFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & QcFailureType.CorrelationCoefficient) == QcFailureType.CorrelationCoefficient;
        }

        protected override string DataRelationColumnName
        {
            get { return QcCalibrationTableDefinitions.CorrelationCoefficientColumnName; }
        }
    }
}
