/*
 * Holds one calibration point as a concentration and intensity pair; the parameterless constructor
 * marks both values as unset by giving them NaN.
 */
using System;

namespace Reporter
{
    public class CalibrationDataPoint
    {
        public CalibrationDataPoint()
        {
            Concentration = Double.NaN;
            Intensity = Double.NaN;
        }

        public CalibrationDataPoint(double concentration, double intensity)
        {
            Concentration = concentration;
            Intensity = intensity;
        }

        public double Concentration { get; set; }
        public double Intensity { get; set; }
    }
}
