/*
 * Draws one smart tune graph in a scatter chart and lets the user pick a new DAC value by clicking
 * a data point. When the DataContext becomes a Graph, ShowGraph rebuilds every series from that
 * graph's curves. A click on a point of an interactive graph opens a confirmation dialog. On OK
 * the chart raises the bubbling SendDacValueToInstrument event carrying the chosen X value.
 */
namespace DRALAREN.PelsaRa.Views
{
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;

    using Infragistics.Controls.Charts;

    using SmartTuneResults;

    using Point = SmartTuneResults.Point;

    public partial class SmartTuneChart
    {
        /// <summary>
        /// Bubbles, so a parent element can handle it for every chart it contains. The new DAC
        /// value travels as the event's Source.
        /// </summary>
        public static readonly RoutedEvent SendDacValueToInstrumentEvent =
                    EventManager.RegisterRoutedEvent("SendDacValueToInstrument", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SmartTuneChart));

        public SmartTuneChart()
        {
            InitializeComponent();
            // The result view's list gives each chart its Graph; the series are built from it then.
            DataContextChanged += (sender, e) => ShowGraph(e.NewValue as Graph);
        }

        /// <summary>
        /// A line per result curve with the fit, thickness, markers and brush that Graph.PropagateToCurves gave
        /// it, and the curve's optimum and current DAC value points; the Y scale and the grid as the graph has
        /// them.
        /// </summary>
        private void ShowGraph(Graph graph)
        {
            // Clearing first keeps series from an earlier graph from piling up. A null context
            // leaves the chart empty.
            SmartTuneResult.Series.Clear();
            if (graph == null)
            {
                return;
            }

            foreach (var curve in graph.ResultCurves)
            {
                var line = AddSeries(new ScatterLineSeries { Thickness = curve.LineThickness }, curve, curve.Points, curve.Title, curve.MarkerType);
                // Binds the trend line to the curve's InfragisticsFit property, which FitPath
                // names, instead of copying the value once.
                line.SetBinding(ScatterBase.TrendLineTypeProperty, new Binding(graph.FitPath) { Source = curve });
                // These two series hold at most one point each: the point picked by the graph's
                // optimum index and DAC value index.
                AddSeries(new ScatterSeries(), curve, curve.OptimumSeries, Strings.OptimalValue, MarkerType.Triangle);
                AddSeries(new ScatterSeries(), curve, curve.CurrentDacValueSeries, Strings.DacValue, MarkerType.Diamond);
            }

            ScatterYAxis.IsLogarithmic = graph.IsLogarithmic;
            // Both axes share one major-stroke brush derived from GridOn.
            ScatterXAxis.MajorStroke = ScatterYAxis.MajorStroke = (Brush)new BoolToBrushStrokeConverter().Convert(graph.GridOn, typeof(Brush), null, null);
        }

        private ScatterBase AddSeries(ScatterBase series, OptimizationResultCurve curve, IEnumerable points, string title, MarkerType markerType)
        {
            series.ItemsSource = points;
            // The member paths come from the curve and name the X and Y properties of each point.
            series.XMemberPath = curve.XPath;
            series.YMemberPath = curve.YPath;
            series.XAxis = ScatterXAxis;
            series.YAxis = ScatterYAxis;
            series.Title = title;
            series.MarkerType = markerType;
            series.Brush = curve.CurveBrush;
            SmartTuneResult.Series.Add(series);
            return series;
        }

        public event RoutedEventHandler SendDacValueToInstrument
        {
            add
            {
                AddHandler(SendDacValueToInstrumentEvent, value);
            }

            remove
            {
                RemoveHandler(SendDacValueToInstrumentEvent, value);
            }
        }

        private void Series_OnClick(object sender, DataChartMouseButtonEventArgs e)
        {
            // This is an exact type check, so only Point items lead to a DAC change and clicks on
            // anything else are ignored.
            if (e.Item == null || e.Item.GetType() != typeof(Point))
            {
                return;
            }

            var point = (Point)e.Item;
            if (point == null)
            {
                return;
            }

            var dataChart = (XamDataChart)sender;
            if (dataChart == null)
            {
                return;
            }

            var graph = (Graph) dataChart.DataContext;
            if (!graph.IsInteractive)
            {
                return;
            }

            // Clicking the point already at the current DAC value does nothing. The compare is
            // exact, and a NaN DacValue never matches.
            if (graph.DacValue == point.X)
            {
                return;
            }

            var dialog = new DacInteractiveChange
            {
                currentDacValue = { Text = graph.DacValue.ToString() },
                selectedDacValue = { Text = point.X.ToString() },
                Owner = Window.GetWindow(this),
            };
            dialog.ShowDialog();

            // DialogResult is a nullable bool, so only an explicit OK raises the event; cancelling
            // or closing does not.
            if (true == dialog.DialogResult)
            {
                RaiseEvent(new RoutedEventArgs(SendDacValueToInstrumentEvent, point.X));
            }
        }
    }
}
