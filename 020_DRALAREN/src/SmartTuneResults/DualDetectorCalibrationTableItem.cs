// ReSharper disable CheckNamespace
namespace SmartTuneResults
// ReSharper restore CheckNamespace
{
    using System.Windows;

    /// <summary>
    /// One row of the dual detector calibration table. Apart from Points, every value is kept as
    /// text, so its format is whatever the stored string holds.
    /// </summary>
    public class DualDetectorCalibrationTableItem
    {
        public string Analyte { get; set; }

        public string Mass { get; set; }

        public int Points { get; set; }

        public string Coefficient { get; set; }

        public string Gain { get; set; }

        public string NMax { get; set; }

        public string ConvFactor { get; set; }
    }
}
