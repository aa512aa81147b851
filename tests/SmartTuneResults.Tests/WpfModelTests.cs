/*
 * Checks the results model on types that hold WPF brushes and points, so each fact is a WpfFact.
 * Curve and Result build fixtures, and PropagateToCurves copies a result's status, fit, optimum
 * and DAC index onto its curves. The assertions then read those curves, a saved-and-reloaded
 * model, or the series of a real SmartTuneChart. The chart is built on an STA thread.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Media;
using CommonControls;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.PelsaRa.Views;
using Infragistics.Controls.Charts;
using Xunit;

namespace SmartTuneResults.Tests
{
    /// <summary>
    /// The model's jobs on classes that hold WPF types: saving and loading results, the curves as the view model
    /// propagates them, a stored DAC value and the chart's series built from a graph. Skipped under Mono (see
    /// WpfFactAttribute).
    /// </summary>
    public class WpfModelTests
    {
        /// <summary>
        /// Every result made by Result is a nebulizer optimization on this standard gas.
        /// </summary>
        private static readonly GasDac Standard = new GasDac("Standard", Mode.Std, 0);

        /// <summary>
        /// Each point is (x, 10x), so Curve("Mg", 0.8, 0.9, 1.0) gives (0.8, 8), (0.9, 9), (1.0,
        /// 10).
        /// </summary>
        private static OptimizationResultCurve Curve(string title, params double[] xs)
        {
            var points = new OptimizationCurveCollection();
            foreach (double x in xs)
            {
                points.Add(new Point(x, x * 10));
            }

            // The Guid suffix makes every title unique, so curves share a brush only when a test
            // copies the title on purpose.
            return new OptimizationResultCurve { Title = title + Guid.NewGuid(), Points = points };
        }

        /// <summary>
        /// Graphs are appended in the order given, so index 0 is the first argument.
        /// </summary>
        private static OptimizationResult Result(string status, params Graph[] graphs)
        {
            var result = new OptimizationResult { Optimization = new Optimization(OptimizationNames.SZ_BASIC_NEB, Standard), Status = status, GraphsAndOptimum = new GraphsAndOptimumCollection() };
            foreach (Graph graph in graphs)
            {
                result.GraphsAndOptimum.Graphs.Add(graph);
            }

            return result;
        }

        /// <summary>WPF controls are made on a single-threaded apartment.</summary>
        private static void OnStaThread(Action action)
        {
            // An exception on the worker thread is captured and rethrown after Join, so the test
            // fails on its own thread with the original stack trace.
            ExceptionDispatchInfo failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    failure = ExceptionDispatchInfo.Capture(e);
                }
            });
            // The apartment state must be set before Start, or it can't be changed.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            failure?.Throw();
        }

        [WpfFact]
        public void ResultsAreSavedAndLoadedWithTheirOptimumAndAutolensRange()
        {
            // GetTempFileName creates an empty file; the finally block deletes it whether or not
            // an assert fails.
            string file = Path.GetTempFileName();
            try
            {
                // Autolens at Quantitative mode with DAC 145. The reload below looks it up with a
                // new, equal Optimization.
                var autolens = new Optimization(OptimizationNames.SZ_BASIC_AUTOLENS, new GasDac("Standard", Mode.Quantitative, 145));
                var result = Result("Optimization Succeeded", new Graph { ResultCurves = new ObservableCollection<OptimizationResultCurve> { Curve("In", 6, 7, 8) } });
                result.Optimization = autolens;
                result.GraphsAndOptimum.OptimumValue = 7.5;
                result.GraphsAndOptimum.OptimumRangeLower = 6;
                result.GraphsAndOptimum.OptimumRangeUpper = 9;
                // The result is keyed by the autolens optimization and written to the same file
                // the constructor was given.
                var model = new OptimizationResultsModel(file);
                model.SetOptimizationResult(autolens, result);
                model.Serialize(file);

                // A second model reads the saved file, so the asserts prove the values survived
                // the round trip.
                var loaded = new OptimizationResultsModel(file);
                double lower = 0, upper = 0;
                Assert.Equal(7.5, loaded.GetOptimumValue(new Optimization(OptimizationNames.SZ_BASIC_AUTOLENS, new GasDac("Standard", Mode.Quantitative, 145))));
                // The range comes from OptimumRangeLower and OptimumRangeUpper, written back
                // through the ref arguments as 6 and 9.
                Assert.True(loaded.GetAutolensRange(ref lower, ref upper));
                Assert.Equal(6, lower);
                Assert.Equal(9, upper);
                // An optimization with no saved result reports NaN, not zero.
                Assert.True(double.IsNaN(loaded.GetOptimumValue(new Optimization(OptimizationNames.SZ_BASIC_NEB, Standard))));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [WpfFact]
        public void ASingleCurveIsCadetBlueWithItsFitMarkersAndOptimum()
        {
            var curve = Curve("Mg", 0.8, 0.9, 1.0);
            // OptimumIndex 1 picks Points[1] = (0.9, 9) as the optimum.
            var graph = new Graph { Fit = CurveFit.QuarticFit, OptimumIndex = 1, ResultCurves = new ObservableCollection<OptimizationResultCurve> { curve } };

            Result("Optimization Succeeded", graph).PropagateToCurves();

            // With one curve the brush is CadetBlue. A succeeded result shows markers only
            // (thickness 0) with a quartic trend line. No DAC index means no DAC series.
            Assert.Same(Brushes.CadetBlue, curve.CurveBrush);
            Assert.Equal(TrendLineType.QuarticFit, curve.InfragisticsFit);
            Assert.Equal(0, curve.LineThickness);
            Assert.Equal(MarkerType.Circle, curve.MarkerType);
            Assert.Same(curve.Points[1], Assert.Single(curve.OptimumSeries));
            Assert.Null(curve.CurrentDacValueSeries);
        }

        [WpfFact]
        public void AFailedOptimizationHidesMarkersAndAnOutOfRangeOptimumKeepsTheEarlierSeries()
        {
            var curve = Curve("Mg", 0.8, 0.9);
            var graph = new Graph { OptimumIndex = 0, ResultCurves = new ObservableCollection<OptimizationResultCurve> { curve } };
            var result = Result("Optimization Failed: no signal", graph);

            // The first propagation sets the optimum series to Points[0]. Index 5 is past the two
            // points, so the second propagation leaves that series in place.
            result.PropagateToCurves();
            graph.OptimumIndex = 5;
            result.PropagateToCurves();

            // A "Failed" status gives a plain line of thickness 1 with no markers and no trend
            // line.
            Assert.Equal(MarkerType.None, curve.MarkerType);
            Assert.Equal(TrendLineType.None, curve.InfragisticsFit);
            Assert.Equal(1, curve.LineThickness);
            Assert.Same(curve.Points[0], Assert.Single(curve.OptimumSeries));
        }

        [WpfFact]
        public void SeveralCurvesTakeOnePaletteBrushPerTitleOnEveryGraph()
        {
            var mg = Curve("Mg", 1, 2);
            var inCurve = Curve("In", 1, 2);
            // A different object with mg's title, placed on the second graph.
            var mgAgain = new OptimizationResultCurve { Title = mg.Title, Points = mg.Points };
            var other = Curve("U", 1, 2);
            var first = new Graph { ResultCurves = new ObservableCollection<OptimizationResultCurve> { mg, inCurve } };
            var second = new Graph { ResultCurves = new ObservableCollection<OptimizationResultCurve> { other, mgAgain } };

            Result("Optimization Succeeded", first, second).PropagateToCurves();

            // With several curves the brushes come from ChartPalette: one per title across all
            // graphs, so mgAgain gets mg's brush and other titles get different ones.
            Assert.Contains((SolidColorBrush)mg.CurveBrush, ChartPalette.SolidColorBrushes);
            Assert.NotSame(mg.CurveBrush, inCurve.CurveBrush);
            Assert.NotSame(mg.CurveBrush, other.CurveBrush);
            Assert.Same(mg.CurveBrush, mgAgain.CurveBrush);
        }

        [WpfFact]
        public void AStoredDacValueMarksItsPointOnTheCurves()
        {
            var curve = Curve("In", 5, 6, 7);
            var result = Result("Optimization Succeeded", new Graph { ResultCurves = new ObservableCollection<OptimizationResultCurve> { curve } });
            var data = new OptimizationResultsData();
            data.Results.Add(result);

            // 6.00000001 is close to the point at x = 6, which is Points[1]. The exact value is
            // still kept as DacValue.
            data.SetDacValue(new Optimization(OptimizationNames.SZ_BASIC_NEB, Standard), 6.00000001);
            // The result is found again through the dictionary keyed by its optimization.
            OptimizationResult found = data.ToDictionary[result.Optimization];
            found.PropagateToCurves();

            Graph graph = found.GraphsAndOptimum.Graphs[0];
            Assert.Equal(1, graph.DacValueIndex);
            Assert.Equal(6.00000001, graph.DacValue);
            Assert.Same(curve.Points[1], Assert.Single(curve.CurrentDacValueSeries));
        }

        [WpfFact]
        public void AChartDrawsEachCurveWithItsOptimumAndDacValueOnTheGraphsScaleAndGrid()
        {
            // SmartTuneChart is a WPF control, so it is built on an STA thread.
            OnStaThread(() =>
            {
                var mg = Curve("Mg", 0.8, 0.9, 1.0);
                var inCurve = Curve("In", 0.8, 0.9, 1.0);
                // Liniar maps to the chart's LinearFit. IsLogarithmic and GridOn are expected to
                // reach the Y axis.
                var graph = new Graph { Fit = CurveFit.Liniar, OptimumIndex = 1, DacValueIndex = 2, IsLogarithmic = true, GridOn = false, ResultCurves = new ObservableCollection<OptimizationResultCurve> { mg, inCurve } };
                Result("Optimization Succeeded", graph).PropagateToCurves();

                var chart = new SmartTuneChart { DataContext = graph };

                var series = ((XamDataChart)chart.FindName("SmartTuneResult")).Series;
                // Two curves with three series each: line, optimum point and DAC point. Series 3
                // to 5 therefore belong to the second curve, inCurve.
                Assert.Equal(6, series.Count);
                var line = (ScatterLineSeries)series[3];
                Assert.Same(inCurve.Points, line.ItemsSource);
                Assert.Equal(new[] { "X", "Y" }, new[] { line.XMemberPath, line.YMemberPath });
                Assert.Equal(TrendLineType.LinearFit, line.TrendLineType);
                Assert.Equal(0, line.Thickness);
                Assert.Equal(MarkerType.Circle, line.MarkerType);
                Assert.Same(inCurve.CurveBrush, line.Brush);
                // The optimum series holds Points[1] and the DAC series holds Points[2], matching
                // OptimumIndex 1 and DacValueIndex 2.
                Assert.Same(inCurve.Points[1], series[4].ItemsSource.Cast<Point>().Single());
                Assert.Same(inCurve.Points[2], series[5].ItemsSource.Cast<Point>().Single());
                var yAxis = (NumericYAxis)chart.FindName("ScatterYAxis");
                Assert.True(yAxis.IsLogarithmic);
                // With GridOn false the major grid lines are drawn with a transparent stroke.
                Assert.Equal(Colors.Transparent, ((SolidColorBrush)yAxis.MajorStroke).Color);
            });
        }
    }
}
