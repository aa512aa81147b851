// ReSharper disable CheckNamespace
namespace SmartTuneResults
// ReSharper restore CheckNamespace
{
    using System;

    /// <summary>
    /// The graphs of one result, with the optimum value and its range. Both range ends start as
    /// NaN, while OptimumValue starts at 0.
    /// </summary>
    public class GraphsAndOptimumCollection
    {
        public GraphsAndOptimumCollection()
        {
            Graphs = new System.Collections.ObjectModel.ObservableCollection<Graph>();
            OptimumRangeLower = Double.NaN;
            OptimumRangeUpper = Double.NaN;
        }

        public System.Collections.ObjectModel.ObservableCollection<Graph> Graphs { get; set; }
        public double OptimumValue { get; set; }
        public double OptimumRangeLower { get; set; }
        public double OptimumRangeUpper { get; set; }
    }

    /// <summary>
    /// The points of one curve; the chart reads their X and Y through the curve's member paths.
    /// </summary>
    public class OptimizationCurveCollection : System.Collections.ObjectModel.ObservableCollection<Point>
    {
        public OptimizationCurveCollection() { }
    }

    public class CurvesCollection : System.Collections.ObjectModel.ObservableCollection<OptimizationResultCurve>
    {
        public CurvesCollection() { }
    }

    /// <summary>
    /// Each table may be null or empty, and OptimizationResult hides the matching table in both
    /// cases.
    /// </summary>
    public class AutolensTable : System.Collections.ObjectModel.ObservableCollection<AutolensTableItem>
    {
        public AutolensTable() { }
    }

    public class MassCalTable : System.Collections.ObjectModel.ObservableCollection<MassCalTableItem>
    {
        public MassCalTable() { }
    }

    public class DualDetectorCalibrationTable : System.Collections.ObjectModel.ObservableCollection<DualDetectorCalibrationTableItem>
    {
        public DualDetectorCalibrationTable() { }
    }

    /// <summary>
    /// Backing data for the XY plot. OptimizationResult creates it empty and shows the plot only
    /// for SZ_XY_LINEAR_OPTIMIZATION.
    /// </summary>
    public class XYData : System.Collections.ObjectModel.ObservableCollection<Point3D>
    {
        public XYData() { }
    }
}
