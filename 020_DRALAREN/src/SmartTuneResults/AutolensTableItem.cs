// ReSharper disable CheckNamespace
namespace SmartTuneResults
// ReSharper restore CheckNamespace
{
    using System.Windows;

    /// <summary>
    /// One row of the autolens results table. OptimizationResult shows that table only when it
    /// holds at least one row.
    /// </summary>
    public class AutolensTableItem
    {
        public string Analyte { get; set; }

        public string Mass { get; set; }

        public int NumberOfPoints { get; set; }

        public double DacValue { get; set; }

        public double MaximumIntensity { get; set; }
    }
}
