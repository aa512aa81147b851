/*
 * Calibration QC row for slopes: per-analyte slope values plus the slope failure flag, tested both
 * on the whole sample and on each analyte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reporter
{
	public class QcCalibrationSlope : QcCalibration
	{
		public static Guid SlopeId =  Guid.NewGuid();

		public QcCalibrationSlope(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
		{
		}

		protected override List<double> ListRowData(Sample sample)
		{
			return sample.Slope.Values.ToList();
		}

		protected override string SampleId => Strings.Slope;

		protected override Guid CalibrationId => SlopeId;

		protected override bool HasQcFailed(Sample sample)
		{
			return (sample.QcData.QcFailureType & QcFailureType.Slope) == QcFailureType.Slope;
		}

		protected override bool HasFailedQc(Sample sample, int j)
		{
			// j indexes AnalyteFailedQc; that analyte's cell is failed when its mask contains the
			// slope flag.
			return (sample.AnalyteFailedQc[j] & QcFailureType.Slope) == QcFailureType.Slope;
		}

		protected override string DataRelationColumnName => QcCalibrationTableDefinitions.SlopeColumnName;
	}
}
