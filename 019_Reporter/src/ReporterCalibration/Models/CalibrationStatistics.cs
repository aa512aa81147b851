/*
 * Holds the results of a calibration fit: units, correlation, slope, intercept, background
 * equivalent concentration and detection limit. The constructor sets each string to empty and each
 * number to zero, and MethodHasInternalStandard starts as false. LineEquation formats the fitted
 * slope and intercept as an equation for display.
 */
using Reporter.Formatting.ReporterCalibration;
using System;

namespace Reporter.ReporterCalibration.Models
{
	public class CalibrationStatistics
	{
		public CalibrationStatistics()
		{
			this.CalibrationAnalyte = "";
			this.CalibrationUnits = "";
			this.MeasurementUnits = "";
			this.CorrelationCoefficient = 0.0;
			this.Slope = 0.0;
			this.Intercept = 0.0;
			this.BackgroundEquivalentConcentration = 0.0;
			this.DetectionLimit = 0.0;
		}

		public string CalibrationAnalyte { get; set; }
		public string CalibrationUnits { get; set; }
		public string MeasurementUnits { get; set; }
		public double CorrelationCoefficient { get; set; }
		public double Slope { get; set; }
		public double Intercept { get; set; }
		public double BackgroundEquivalentConcentration { get; set; }
		public double DetectionLimit { get; set; }
		public bool MethodHasInternalStandard { get; set; }

        public string LineEquation
        {
            get
            {
		        // Uses whole numbers unless the method has an internal standard and both |slope|
		        // and |intercept| are below 10. For example, slope 2.5 and intercept -0.1234 with
		        // an internal standard give "y = 2.500x - 0.123", while slope 1500.4 and intercept
		        // 20 give "y = 1500x + 20". The sign is written separately, and an intercept of
		        // zero shows "+".
		        return String.Format((!this.MethodHasInternalStandard || (Math.Abs(this.Slope) >= 10.0) || (Math.Abs(this.Intercept) >= 10.0)) ? "y = {0:F0}x {1} {2:F0}" : "y = {0:F3}x {1} {2:F3}", this.Slope, (this.Intercept >= 0) ? "+" : "-", Math.Abs(this.Intercept));
            }
        }
	}
}
