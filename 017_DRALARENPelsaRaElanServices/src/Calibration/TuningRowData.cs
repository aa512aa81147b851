namespace DRALAREN.PelsaRa.ElanServices.Calibration
{
    /// <summary>
    /// Analyte, MassCalDacValue and MassCalDacValuePrev are the only fields that
    /// TuningDataData.CompareTo examines. A change to any other field leaves two tunings comparing
    /// as equal.
    /// </summary>
    public class TuningRowData
    {
        //
        // Summary:
        //     Gets or sets the Analyte property.
        public string Analyte { get; set; }
        //
        // Summary:
        //     Gets or sets the Mass property.
        public double Mass { get; set; }
        //
        // Summary:
        //     Gets or sets the MassCalDacValue property.
        public long MassCalDacValue { get; set; }
        //
        // Summary:
        //     Gets or sets the MassCalDacValuePrev property.
        public long MassCalDacValuePrev { get; set; }
        //
        // Summary:
        //     Gets or sets the ResAdjustDacValue property.
        public long ResAdjustDacValue { get; set; }
        //
        // Summary:
        //     Gets or sets the PeakWidth property.
        public double PeakWidth { get; set; }
        //
        // Summary:
        //     Gets or sets the IntenSumMax property.
        public double IntenSumMax { get; set; }
        //
        // Summary:
        //     Gets or sets the FlagIndicator property.
        public char FlagIndicator { get; set; }
        //
        // Summary:
        //     Gets or sets the FlagWidth property.
        public double FlagWidth { get; set; }
    }
}
