/*
 * Carries the raw intensity, sample ID and sample row index shown in a tooltip.
 */
namespace Reporter
{
    public class GraphToolTipData
    {
        public double Intensity { get; set; }
        public string SampleId { get; set; }
        public int SampleRowIndex { get; set; }
    }
}
