namespace DRALAREN.PelsaRa.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using Infragistics.Controls.Charts;

    using SmartTuneResults;

    using Point = SmartTuneResults.Point;

    public partial class SmartTuneChart
    {
        /// <summary>
        /// Bubbles so an ancestor can send the setting; the chosen X value travels as the event's
        /// Source, boxed as a double.
        /// </summary>
        public static readonly RoutedEvent SendDacValueToInstrumentEvent =
                    EventManager.RegisterRoutedEvent("SendDacValueToInstrument", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SmartTuneChart));

        public SmartTuneChart()
        {
            InitializeComponent();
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

        /// <summary>
        /// Acts only on Point items, on interactive graphs, and on a setting that differs from the
        /// current one, and only after the user confirms.
        /// </summary>
        private void Series_OnClick(object sender, DataChartMouseButtonEventArgs e)
        {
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

            // Exact comparison. DacValue starts as NaN, which never equals anything, so until it
            // is set every click opens the dialog.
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

            // DialogResult is a nullable bool; closing the dialog without choosing leaves it null,
            // so nothing is sent.
            if (true == dialog.DialogResult)
            {
                RaiseEvent(new RoutedEventArgs(SendDacValueToInstrumentEvent, point.X));
            }
        }
    }
}
