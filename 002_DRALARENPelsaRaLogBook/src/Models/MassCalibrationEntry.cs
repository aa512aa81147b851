namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// One mass of the mass calibration recorded with a performance check.
    /// </summary>
    public class MassCalibrationEntry
    {
        public double Mass { get; set; }

        public double MeasuredMass { get; set; }

        public double MeasuredPeakWidth { get; set; }

        public double MassCalDacValue { get; set; }

        public double ResolutionDacValue { get; set; }

        public double? CustomResolution { get; set; }
    }
}
