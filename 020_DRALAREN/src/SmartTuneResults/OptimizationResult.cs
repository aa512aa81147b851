// ReSharper disable CheckNamespace
namespace SmartTuneResults
// ReSharper restore CheckNamespace
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Xml.Serialization;

    using DRALAREN.PelsaRa.Utility;

    /// <summary>
    /// Holds everything stored for one optimization run: status, text, graphs, torch position,
    /// tables and XY data. It also computes view-only visibilities from these values.
    /// </summary>
    public class OptimizationResult
    {
        /// <summary>
        /// The target area's radius in the units of TorchX and TorchY. It bounds TargetAvailable
        /// and scales CalculatedMargin.
        /// </summary>
        private const int TORCH_AREA_RADIUS = 3;

        public Optimization Optimization { get; set; }

        public string Status { get; set; }

        public string ResultText { get; set; }

        public string SentToFileName { get; set; }

        public string DatasetFileTimestamp { get; set; }

        public GraphsAndOptimumCollection GraphsAndOptimum { get; set; }

        public double TorchX { get; set; }

        public double TorchY { get; set; }

        public double TorchIntensity { get; set; }

        public OptimizationResult()
        {
            TorchX = 0;
            TorchY = 0;
            XYData = new XYData();
        }

        /// <summary>
        /// Needs GraphsAndOptimum and Status set, since both are dereferenced. Each graph gets its
        /// marker flag before its curves are filled, so the flag reaches them.
        /// </summary>
        public void PropagateToCurves()
        {
            var optimzationFailedText = DRALAREN.PelsaRa.Strings.OptimizationFailed;
            foreach (var graph in GraphsAndOptimum.Graphs)
            {
                // because of help instructions, we can't have reliance on tooltips, so we want the markers to always show when optimization is successful,
                // but hide then on an 'optimization failure'
                graph.ShowMarkers = !Status.Contains(optimzationFailedText);
                graph.PropagateToCurves();
            }
        }

        /// <summary>
        /// Shown only for SZ_XY_SIMPLEX_OPTIMIZATION with the torch inside the radius. For example,
        /// (3, 0) lies exactly on the edge and is shown, while (3, 1) is about 3.16 away and
        /// hidden.
        /// </summary>
        [XmlIgnore]
        public Visibility TargetAvailable => Optimization != null && OptimizationNames.SZ_XY_SIMPLEX_OPTIMIZATION == Optimization.Id && Math.Sqrt(TorchX * TorchX + TorchY * TorchY) <= TORCH_AREA_RADIUS ? Visibility.Visible : Visibility.Hidden;

        /// <summary>
        /// Maps the torch onto the target image at 100 per radius around 145. So (0, 0) gives
        /// margins 145, 145, and (3, 3) gives 245 left and 45 top; Y is subtracted so a larger Y
        /// moves up.
        /// </summary>
        [XmlIgnore]
        public Thickness CalculatedMargin => new Thickness(145 + TorchX / TORCH_AREA_RADIUS * 100, 145 - (TorchY / TORCH_AREA_RADIUS * 100), 0, 0);

        public AutolensTable TableAutolens { get; set; }

        public MassCalTable TableMassCal { get; set; }

        public DualDetectorCalibrationTable TableDualDetectorCalibration { get; set; }

        /// <summary>
        /// A table is shown only when it exists and has at least one row.
        /// </summary>
        [XmlIgnore]
        public Visibility TableAutolensAvailable => TableAutolens != null && TableAutolens.Count != 0 ? Visibility.Visible : Visibility.Hidden;

        [XmlIgnore]
        public Visibility TableMassCalAvailable => TableMassCal != null && TableMassCal.Count != 0 ? Visibility.Visible : Visibility.Hidden;

        [XmlIgnore]
        public Visibility TableDualDetectorCalibrationAvailable => TableDualDetectorCalibration != null && TableDualDetectorCalibration.Count != 0 ? Visibility.Visible : Visibility.Hidden;

        public XYData XYData { get; set; }

        [XmlIgnore]
        public Visibility XYPlotAvailable => Optimization != null && OptimizationNames.SZ_XY_LINEAR_OPTIMIZATION == Optimization.Id ? Visibility.Visible : Visibility.Hidden;

        /// <summary>
        /// Every curve of a graph writes the same graph's DacValueIndex. The last curve's result is
        /// the one kept: its matching index, or -1 when it has no point at that X.
        /// </summary>
        public void SetDacValueIndex(double dacValue)
        {
            if (GraphsAndOptimum == null)
            {
                return;
            }

            foreach (var graph in GraphsAndOptimum.Graphs.Where(graph => graph.ResultCurves != null && graph.ResultCurves.Count != 0))
            {
                foreach (var resultCurve in graph.ResultCurves)
                {
                    graph.DacValueIndex = resultCurve.CalculateIndex(dacValue);
                    graph.DacValue = dacValue;
                }
            }
        }

        /// <summary>
        /// IsLogarithmic and GridOn are not serialized, so these choices are not written into the
        /// results file.
        /// </summary>
        public void SetYAxisLogarithmicScale(bool isLogarithmic)
        {
            if (GraphsAndOptimum == null || GraphsAndOptimum.Graphs == null || GraphsAndOptimum.Graphs.Count == 0)
            {
                return;
            }

            foreach (var graph in GraphsAndOptimum.Graphs)
            {
                graph.IsLogarithmic = isLogarithmic;
            }
        }

        public void SetGrid(bool isOn)
        {
            if (GraphsAndOptimum == null || GraphsAndOptimum.Graphs == null || GraphsAndOptimum.Graphs.Count == 0)
            {
                return;
            }

            foreach (var graph in GraphsAndOptimum.Graphs)
            {
                graph.GridOn = isOn;
            }
        }
    }
}
