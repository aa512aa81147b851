using System.Collections.Generic;

namespace Reporter
{
    /// <summary>
    /// Class to store the information that will be used to build calibrartion charts for a particular analyte.
    /// </summary>
    public class AnalyteCalibrationInfo
    {
        /// <summary>
        /// A list of data points that will be used to make the scatter series for a calibration chart.
        /// </summary>
        public List<CalibrationDataPoint> DataPoints;
        
        /// <summary>
        /// A list of data points that will be used to make the "Adjusted" scatter series of a calibration chart.
        /// </summary>
        public List<CalibrationDataPoint> AdjustedDataPoints;

        /// <summary>
        /// A list of data points that will be used to make the line series for a calibration chart.
        /// </summary>
        public List<CalibrationDataPoint> LinePoints;

        /// <summary>
        /// The maximum concentration that the line is set to 
        /// </summary>
        public double LinePointsMaxConcentration;

        /// <summary>
        /// The maximum intensity that the line is set to
        /// </summary>
        public double LinePointsMaxIntensity;

        /// <summary>
        /// What the maximum intensity for the calibration chart should be. 
        /// </summary>
        public double CalibrationMaxIntensity;

        /// <summary>
        /// The analyte calibration slope.
        /// </summary>
        public double Slope;

        /// <summary>
        /// The line fields that follow carry no documentation; they hold the fitted values and
        /// labels shown with the chart.
        /// </summary>
        public double Intercept;
        public double BlankIntensity;
        public string ConcentrationUnits;
        public string MeasurementUnits;
        public string AnalyteName;
        public double CorrelationCoeffcient;
        public double BackgroundEquivalentConcentration;
        public double DetectionLimit;

        /// <summary>
        /// Specifies whether to use the internal standard solver
        /// </summary>
        public bool IsInternalStd;

        /// <summary>
        /// These two flags are separate from IsInternalStd, which selects the solver; they describe
        /// the method's configuration.
        /// </summary>
        public bool IsMethodCalibTypeStdAddition;
        public bool IsMethodContainingInternalStandard;

    }
}
