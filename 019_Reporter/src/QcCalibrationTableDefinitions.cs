/*
 * Names the calibration slope, intercept and correlation coefficient columns, and fixes the index
 * of the analyte data column in the calibration table.
 */
namespace Reporter
{
    public class QcCalibrationTableDefinitions
    {
        public static readonly string CalibrationColumnName = "CalibrationColumn";
        public static readonly string SlopeColumnName = "CalibrationSlope";
        public static readonly string InterceptColumnName = "CalibrationIntercept";
        public static readonly string CorrelationCoefficientColumnName = "CalibrationCorrelationCoefficient";

        public static readonly int AnalyteDataColumn = 9;        
    }
}
