/*
 * Code-behind for the statistics chart view: it keeps the Fit button enabled only while the chart
 * is zoomed in on either axis, lets that button reset the zoom, and puts the same tooltip on both
 * zoom bars.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Charts;
using DRALAREN.PelsaRa.LogBook.Models.Selection;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Utility;
using System.Windows.Media.Effects;
using System.Windows.Markup;
using DRALAREN.PelsaRa.LogBook.Properties;

namespace DRALAREN.PelsaRa.LogBook.Views
{
    /// <summary>
    /// Interaction logic for LogBookStatisticsView.xaml
    /// </summary>
    public partial class LogBookStatisticsView : System.Windows.Controls.UserControl
    {
        #region Methods

        public LogBookStatisticsView()
        {
            InitializeComponent();

            logBookChart.ActualWindowRectChanged += new Infragistics.RectChangedEventHandler(logBookChart_ActualWindowRectChanged);

            // Calls the handler once by hand with the current window so the button already has the
            // right state before the chart raises its first change.
            logBookChart_ActualWindowRectChanged(
                logBookChart,
                new Infragistics.RectChangedEventArgs(
                    System.Windows.Rect.Empty,
                    logBookChart.ActualWindowRect));

            // Add ToolTips to reset zoomed graph 
            this.logBookChart.VerticalZoombar.ToolTip = DRALAREN.PelsaRa.LogBook.Properties.Resources.TooltipZoomGraph;
            this.logBookChart.HorizontalZoombar.ToolTip = DRALAREN.PelsaRa.LogBook.Properties.Resources.TooltipZoomGraph;
        }

        private void logBookChart_ActualWindowRectChanged(object sender, Infragistics.RectChangedEventArgs e)
        {
            // The chart's window rect is relative, with 1.0 spanning a whole axis; a width of 0.5
            // means zoomed in horizontally and enables Fit, while the full 1 by 1 view disables
            // it.
            FitButton.IsEnabled = (e.NewRect.Width < 1.0 || e.NewRect.Height < 1.0);
        }

        private void OnFitChart(object sender, RoutedEventArgs e)
        {
            logBookChart.ResetZoom();
        }
        #endregion //Methods
    }
}
