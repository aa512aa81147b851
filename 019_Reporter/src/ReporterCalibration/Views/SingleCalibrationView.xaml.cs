/*
 * Code-behind for a calibration chart and data table that works both as a standalone view and as a
 * compact item in multi mode. The constructor wires zoom and shutdown events and pre-creates
 * thirty hidden line series for apparent curves. UpdateApparentCurves fills them from the
 * ReporterCalibrationViewModel in DataContext. PrepareViewAsMultiItem shrinks the chart, relabels
 * the axes and removes zooming. After AttachController, the controller's tooltip event switches
 * tooltips on the zoom bars and reset button on or off.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Infragistics;
using Infragistics.Controls.Charts;
using Reporter.Formatting.ReporterCalibration;
using Reporter.ReporterCalibration.ViewModels;
using Torsano.Elan.CommandClient;

namespace Reporter.ReporterCalibration.Views
{
    /// <summary>
    /// Interaction logic for SingleCalibrationView.xaml
    /// </summary>
    public partial class SingleCalibrationView : UserControl
    {
        /// <summary>
        /// Holds the fixed pool of curve series; UpdateApparentCurves indexes into it by point
        /// number.
        /// </summary>
        private readonly List<ScatterLineSeries> _apparentLineSeries = new List<ScatterLineSeries>();
        private ReporterController _reporterController;
        private readonly ToolTip _resetZoomBtnToolTip;
        private readonly ToolTip _zoombarToolTip;

        public SingleCalibrationView()
        {
            InitializeComponent();
            CalibrationChart.ActualWindowRectChanged += CalibrationChartActualWindowRectChanged;
            // Runs the handler once by hand so the reset button's enabled state matches the
            // initial window rect before any zoom happens.
            CalibrationChartActualWindowRectChanged(CalibrationChart, new RectChangedEventArgs(Rect.Empty, CalibrationChart.ActualWindowRect));
            var shutdownToVisibleConverter = (ShutdownToVisibleConverter)CalibrationChart.Resources["ShutdownToVisibility"];
            // The shutdown converter from the chart resources reports when a shutdown value
            // becomes visible, and the Y axis is rescaled in response.
            shutdownToVisibleConverter.ShutdownBecameVisible += AdjustAxisOnShutdownVisibilityChange;
            CreateApparentCurvePlaceholders();
            _resetZoomBtnToolTip = new ToolTip {Content = CalibrationStrings.ZoomResetButtonToolTip};
            _zoombarToolTip = new ToolTip {Content = CalibrationStrings.ZoomBarsToolTip};
        }

        private void CreateApparentCurvePlaceholders()
        {
            // GetNumberApparentCurvePoints must not exceed this count, because
            // UpdateApparentCurves indexes the list without a bounds check.
            const int maxApparentCurvePoints = 30;
            for (var i = 0; i < maxApparentCurvePoints; i++)
            {
                var scatterLineSeries = new ScatterLineSeries()
                {
                    XAxis = XAxis,
                    YAxis = YAxis,
                    XMemberPath = "Concentration",
                    YMemberPath = "Intensity",
                    Brush = new SolidColorBrush(Colors.LightBlue),
                    MarkerType = MarkerType.None,
                    Thickness = 2,
                    Visibility = Visibility.Collapsed
                };
                CalibrationChart.Series.Add(scatterLineSeries);
                _apparentLineSeries.Add(scatterLineSeries);
            }
        }

        private void AdjustAxisOnShutdownVisibilityChange(bool becameVisible, double intensityValue)
        {
            if (becameVisible)
            {
                // Leaves 5% headroom above the shutdown intensity; a value of 1000 sets the
                // maximum to 1050.
                YAxis.MaximumValue = intensityValue + intensityValue * .05;
            }
            else
            {
                // Clearing the local value, rather than setting a number, returns the axis maximum
                // to the chart's own scaling.
                YAxis.ClearValue(NumericAxisBase.MaximumValueProperty);
            }
        }

        private void CalibrationChartActualWindowRectChanged(object sender, RectChangedEventArgs e)
        {
            // Enabled only while the window rect is narrower or shorter than 1, the chart's full
            // unzoomed extent, so the button is active only while zoomed in.
            ResetZoombars.IsEnabled = ((e.NewRect.Width < 1) || (e.NewRect.Height < 1));
        }

        private void OnResetZoom(object sender, RoutedEventArgs e)
        {
            CalibrationChart.ResetZoom();
        }

        #region for Multi Mode Only
        public void PrepareViewAsMultiItem(double concentrationAxisInterval, double intensityAxisInterval)
        {
            AdjustChartAxes(concentrationAxisInterval, intensityAxisInterval);
            
            AdjustChartElements();

            CollapseZoomElements();

            // Nested views get their own multi-mode layout after the chart has been adjusted.
            CalibrationDataTableView.PrepareViewAsMultiItem();
            CalibStats.PrepareViewAsMultiItem();
        }

        private void AdjustChartElements()
        {
            CalibrationChart.Height = 200;
            LabelAnalyteUncorrectedSeparator.Visibility = Visibility.Collapsed;
            LabelAnalyteUncorrectedText.Visibility = Visibility.Collapsed;
        }

        private void CollapseZoomElements()
        {
            CollapseResetZoom();
            HideZoomBars();
        }

        private void AdjustChartAxes(double concentrationAxisInterval, double intensityAxisInterval)
        {
            AdjustAxisIntervals(concentrationAxisInterval, intensityAxisInterval);

            AdjustXAxisLabel();

            ChangeIntensityAxisLabel();
        }

        private void ChangeIntensityAxisLabel()
        {
            // The path resolves against the label's DataContext, so the axis caption follows the
            // bound MeasurementUnits value.
            var intensityBinding = new Binding("MeasurementUnits");
            IntensityLabel.SetBinding(ContentProperty, intensityBinding);
            IntensityLabel.Padding = new Thickness(0);
            SetMultiviewYAxisToScientificNotation();
        }

        private void SetMultiviewYAxisToScientificNotation()
        {
            // With no path, the binding passes each whole axis label item to
            // AxisScientificConverter.
            var axisLabelBinding = new Binding {Converter = new AxisScientificConverter()};
            var axisLabelTemplate = new DataTemplate();
            var axisLabelFactory = new FrameworkElementFactory(typeof(TextBlock));
            axisLabelFactory.SetBinding(TextBlock.TextProperty, axisLabelBinding);
            axisLabelFactory.SetValue(MarginProperty, new Thickness(0, 0, 4, 4));
            axisLabelFactory.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            axisLabelFactory.SetValue(TextBlock.FontSizeProperty, 10.0);
            axisLabelFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Center);
            axisLabelTemplate.VisualTree = axisLabelFactory;
            YAxis.Label = axisLabelTemplate;
        }

        private void HideZoomBars()
        {
            CalibrationChart.HorizontalZoomable = false;
            CalibrationChart.HorizontalZoombarVisibility = Visibility.Collapsed;
            CalibrationChart.VerticalZoomable = false;
            CalibrationChart.VerticalZoombarVisibility = Visibility.Collapsed;
        }

        private void CollapseResetZoom()
        {
            ResetZoombars.Visibility = Visibility.Collapsed;
        }

        private void AdjustXAxisLabel()
        {
            XAxisLabelSettings.Extent = 20;
            LabelUnits.Visibility = Visibility.Collapsed;
            LabelUnitsForMulti.Visibility = Visibility.Visible;
        }

        private void AdjustAxisIntervals(double concentrationAxisInterval, double intensityAxisInterval)
        {
            // Either interval being zero keeps both axes on their existing intervals; (0, 500)
            // changes neither.
            if (0 == concentrationAxisInterval || 0 == intensityAxisInterval)
            {
                return;
            }
            XAxis.Interval = concentrationAxisInterval;
            YAxis.Interval = intensityAxisInterval;
        }
        #endregion
        
        #region for single method/single tab or multi mode
        public void SetCalibTableModelView(CalibrationDataTableViewModel calibrationDataTableViewModel)
        {
            CalibrationDataTableView.DataContext = calibrationDataTableViewModel;
            // Rows come from AllRows; the view model's refresh event only redraws the grid and
            // does not replace the source.
            CalibrationDataTableView.DataGrid.ItemsSource = calibrationDataTableViewModel.AllRows;
            calibrationDataTableViewModel.RefreshCalibDataTablesItems += CalibrationDataTableViewModelRefreshCalibDataTablesItems;  
        }

        /// <summary>
        /// Refresh the calibration data table whenever an unknown value is requested since it may come in late due to SWM.
        /// </summary>
        private void CalibrationDataTableViewModelRefreshCalibDataTablesItems()
        {
            // Items.Refresh re-reads every row's properties, so values that changed after binding
            // show up in the grid.
            CalibrationDataTableView.DataGrid.Items.Refresh();
        }

        public void UpdateApparentCurves()
        {
            // Hiding first collapses curves left from an earlier update; if five were shown and
            // now three are needed, series 3 and 4 stay hidden.
            HideApparentCurves();
            var reporterCalibrationViewModel = DataContext as ReporterCalibrationViewModel;
            if (null == reporterCalibrationViewModel)
            {
                return;
            }
            for (var i = 0; i < reporterCalibrationViewModel.GetNumberApparentCurvePoints(); i++)
            {
                _apparentLineSeries[i].ItemsSource = reporterCalibrationViewModel.GetApparentCurvePoints(i);
                _apparentLineSeries[i].Visibility = Visibility.Visible;
                // Replaces the placeholders' light blue with the brush actually used by the
                // calibration points, so the curves match them.
                _apparentLineSeries[i].Brush = CalibrationPointScatterSeries.ActualBrush;
            }
        }

        public void HideApparentCurves()
        {
            foreach (var s in CalibrationChart.Series)
            {
                // Matching on the type name collapses and unbinds every series in the chart whose
                // type name contains ScatterLineSeries, not only the pooled placeholders.
                if (s.GetType().Name.Contains("ScatterLineSeries"))
                {
                    s.Visibility = Visibility.Collapsed;
                    s.ItemsSource = null;
                }
            }
        }
        #endregion

        public void ClearView()
        {
            // Resets zoom before hiding, so a reused view does not open zoomed in.
            CalibrationChart.ResetZoom();
            Visibility = Visibility.Collapsed;
            HideApparentCurves();
        }

        public void AttachController(ReporterController reporterController)
        {
            _reporterController = reporterController;
            // The tooltip handler touches the chart's zoom bars, so tooltips follow the
            // controller's setting only after this call.
            _reporterController.SetToolTipEvent += ReporterControllerSetToolTipEvent;
        }

        void ReporterControllerSetToolTipEvent(BoolEventArgs eventArgs)
        {
            if (eventArgs.Value)
            {
                // The same two ToolTip instances from the constructor are reused each time
                // tooltips are switched on. Setting null removes them.
                CalibrationChart.HorizontalZoombar.ToolTip = _zoombarToolTip;
                CalibrationChart.VerticalZoombar.ToolTip = _zoombarToolTip;
                ResetZoombars.ToolTip = _resetZoomBtnToolTip;
            }
            else
            {
                CalibrationChart.HorizontalZoombar.ToolTip = null;
                CalibrationChart.VerticalZoombar.ToolTip = null;
                ResetZoombars.ToolTip = null;
            }
        }
    }
}
