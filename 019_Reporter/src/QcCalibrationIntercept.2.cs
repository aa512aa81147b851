/*
 * Supplies the intercept version of the QC calibration row for the QcCalibration base. Row values
 * come from the sample's Intercept.Values, and both the sample-level and per-analyte failure
 * checks test only the Intercept bit of QcFailureType.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporter
{
    public class QcCalibrationIntercept : QcCalibration
    {
        public static Guid InterceptId = Guid.NewGuid();

        public QcCalibrationIntercept(SampleReporterDataSource dataSource, TableBuilder parentTable)
            : base(dataSource, parentTable)
        {
        }

        protected override List<double> ListRowData(Sample sample)
        {
            // ToList copies the Values into a new list in the collection's enumeration order.
            return sample.Intercept.Values.ToList();
        }

        protected override string SampleId
        {
            get
            {
                return Strings.Intercept;
            }
        }

        protected override Guid CalibrationId
        {
            get
            {
                return InterceptId;
            }
        }

        protected override bool HasQcFailed(Sample sample)
        {
            return (sample.QcData.QcFailureType & QcFailureType.Intercept) == QcFailureType.Intercept;
        }

        protected override bool HasFailedQc(Sample sample, int j)
        {
            // j indexes AnalyteFailedQc, so the result holds for one analyte. An analyte flagged
            // for both Intercept and Slope still gives true here.
            return (sample.AnalyteFailedQc[j] & QcFailureType.Intercept) == QcFailureType.Intercept;
        }

        protected override string DataRelationColumnName
        {
            get { return QcCalibrationTableDefinitions.InterceptColumnName; }
        }
    }
}
