// ReSharper disable CheckNamespace
namespace SmartTuneResults
// ReSharper restore CheckNamespace
{
    using System.Windows;

    /// <summary>
    /// One row of the mass calibration table. OptimizationResult shows that table only when it
    /// holds rows, and CustomRes is the only value kept as text.
    /// </summary>
    public class MassCalTableItem
    {
        public string Analyte { get; set; }

        public double ExactMass { get; set; }

        public double MeasMass { get; set; }

        public double MassDAC { get; set; }

        public double ResDAC { get; set; }

        public double MeasPeakWidth { get; set; }

        public string CustomRes { get; set; }
    }
}
