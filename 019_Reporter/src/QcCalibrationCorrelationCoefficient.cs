/*
 * Calibration QC row for correlation coefficients. It gives the base QcCalibration the per-analyte
 * values, the row label, the row key and the failure flag to test.
 */
using System;
using System.Collections.Generic;

namespace Reporter
{
	public class QcCalibrationCorrelationCoefficient : QcCalibration
	{
		/// <summary>
		/// Static, so every instance shares it; QcBlankStdSample.AddRow replaces it before each
		/// sample.
		/// </summary>
		public static Guid CorrelationCoefficientId = Guid.NewGuid();

		public QcCalibrationCorrelationCoefficient(SampleReporterDataSource dataSource, TableBuilder parentTable) : base(dataSource, parentTable)
		{
		}

		protected override List<double> ListRowData(Sample sample)
		{
			return sample.CorrelationCoefficient;
		}

		protected override string SampleId => Strings.CorrelationCoefficient;

		protected override Guid CalibrationId => CorrelationCoefficientId;

		protected override bool HasQcFailed(Sample sample)
		{
			// True when the sample-wide failure mask has the correlation-coefficient flag set,
			// whatever other flags are also set.
			return (sample.QcData.QcFailureType & QcFailureType.CorrelationCoefficient) == QcFailureType.CorrelationCoefficient;
		}

		protected override bool HasFailedQc(Sample sample, int j)
		{
			return (sample.AnalyteFailedQc[j] & QcFailureType.CorrelationCoefficient) == QcFailureType.CorrelationCoefficient;
		}

		protected override string DataRelationColumnName => QcCalibrationTableDefinitions.CorrelationCoefficientColumnName;
	}
}
