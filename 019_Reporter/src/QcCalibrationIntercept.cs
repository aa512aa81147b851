/*
 * Calibration QC row for intercepts. It is built like the slope and correlation coefficient rows
 * but reads its own values, failure flag and relation column.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporter
{
	public class QcCalibrationIntercept : QcCalibration
	{
		public static Guid InterceptId = Guid.NewGuid();

		public QcCalibrationIntercept(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
		{
		}

		protected override List<double> ListRowData(Sample sample)
		{
			// ToList copies the intercept values, in their enumeration order, into a new list, so
			// changes to the result leave the sample's intercepts untouched.
			return sample.Intercept.Values.ToList();
		}

		protected override string SampleId => Strings.Intercept;
		protected override Guid CalibrationId => InterceptId;

		protected override bool HasQcFailed(Sample sample)
		{
			return (sample.QcData.QcFailureType & QcFailureType.Intercept) == QcFailureType.Intercept;
		}

		protected override bool HasFailedQc(Sample sample, int j)
		{
			return (sample.AnalyteFailedQc[j] & QcFailureType.Intercept) == QcFailureType.Intercept;
		}

		protected override string DataRelationColumnName => QcCalibrationTableDefinitions.InterceptColumnName;
	}
}
