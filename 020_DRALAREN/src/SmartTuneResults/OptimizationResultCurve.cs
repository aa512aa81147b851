// ReSharper disable CheckNamespace
namespace SmartTuneResults
// ReSharper restore CheckNamespace
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Xml.Serialization;

    using Infragistics.Controls.Charts;

    using DRALAREN.PelsaRa.Utility;

    /// <summary>
    /// One plotted line of a graph. Only Title and Points are serialized; PropagateToCurves fills
    /// the rest for the chart.
    /// </summary>
    public class OptimizationResultCurve
    {
        public string Title { get; set; }

        public OptimizationCurveCollection Points { get; set; }

        public void PropagateToCurves(CurveFit fit, Brush curveBrush, bool showMarkers, int optimumIndex, int currentDacValueIndex, double threshold)
        {
            InfragisticsFit = Graph.CalculateInfragisticsFit(fit);
            LineThickness = Graph.CalculateLineThickness(fit);

            MarkerType = CalculateMarkerType(showMarkers);

            // An out-of-range index, such as the default -1, leaves any earlier series in place
            // rather than clearing it. The same holds for the current DAC point below.
            if (optimumIndex >= 0 && optimumIndex < Points.Count)
            {
                OptimumSeries = new OptimizationCurveCollection { Points[optimumIndex] };
            }

            if (currentDacValueIndex >= 0 && currentDacValueIndex < Points.Count)
            {
                CurrentDacValueSeries = new OptimizationCurveCollection { Points[currentDacValueIndex] };
            }

            Threshold = threshold;

            CurveBrush = curveBrush;
        }

        private static MarkerType CalculateMarkerType(bool showMarkers)
        {
            // Markers are circles, or none when the graph hides them.
            return showMarkers ? MarkerType.Circle : MarkerType.None;
        }

        [XmlIgnore]
        public MarkerType MarkerType { get; set; }

        [XmlIgnore]
        public TrendLineType InfragisticsFit { get; set; }

        [XmlIgnore]
        public double LineThickness { get; set; }

        [XmlIgnore]
        public Brush CurveBrush { get; set; }

        /// <summary>
        /// The chart series use these member paths to read X and Y from each point.
        /// </summary>
        [Localizable(false)]
        [XmlIgnore]
        public string XPath => "X";

        [Localizable(false)]
        [XmlIgnore]
        public string YPath => "Y";

        [XmlIgnore]
        public OptimizationCurveCollection OptimumSeries { get; set; }

        [XmlIgnore]
        public OptimizationCurveCollection CurrentDacValueSeries { get; set; }

        [XmlIgnore]
        public double Threshold { get; set; }

        /// <summary>
        /// Returns the first point whose X is within 1e-7 of the value, so 5.00000005 matches X =
        /// 5. Returns -1 when no point is that close.
        /// </summary>
        public int CalculateIndex(double dacValue)
        {
            for (var i = 0; i < Points.Count; ++i)
            {
                if (Math.Abs(dacValue - Points[i].X) < 1e-7)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
