/*
 * Supplies the slope version of the QC calibration row for the QcCalibration base. It reads values
 * from the sample's Slope.Values and tests only the Slope bit of the sample-level and per-analyte
 * QC failure flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporter
{
    public class QcCalibrationSlope : QcCalibration
    {
        /// <summary>
        /// Set once per process by NewGuid; compare it only with ids from the same run.
        /// </summary>
        public static Guid SlopeId = Guid.NewGuid();

        public QcCalibrationSlope(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        {
        }

        protected override List<double> ListRowData(Sample sample)
        {
            return sample.Slope.Values.ToList();
        }

        protected override string SampleId
        {
            get
            {
                return Strings.Slope;
            }
        }

        protected override Guid CalibrationId
        {
            get { return SlopeId; }
        }

        protected override bool HasQcFailed(Sample sample)
        {
            // Example: Slope|Intercept gives true, and Intercept alone gives false.
            return (sample.QcData.QcFailureType & QcFailureType.Slope) == QcFailureType.Slope;
        }

        protected override bool HasFailedQc(Sample sample, int j)
        {
            return (sample.AnalyteFailedQc[j] & QcFailureType.Slope) == QcFailureType.Slope;
        }

        protected override string DataRelationColumnName
        {
            get { return QcCalibrationTableDefinitions.SlopeColumnName; }
        }
    }
}
