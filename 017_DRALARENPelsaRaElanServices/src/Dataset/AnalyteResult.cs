/*
 * Holds one analyte's mass, unit, intensity and standard deviation; RSD is SD as a percent of
 * intensity, and NaN when intensity is zero.
 */
namespace DRALAREN.PelsaRa.ElanServices.Dataset
{
    public class AnalyteResult
    {
        public string Name { get; set; }
        public double Mass { get; set; }
        public string Unit { get; set; }
        public double Intensity { get; set; }
        public double SD { get; set; }
        public double RSD { get { return Intensity != 0 ? SD * 100 / Intensity : double.NaN; } }
    }
}
