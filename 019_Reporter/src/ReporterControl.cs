/*
 * Hosts the sample grid, the QC grid and the scatter-line chart of the reporter, and drives a
 * separate calibration view for the sample grid's calibration cells and rows. The constructor
 * wires grid events and loads persisted display settings. AttachController then binds the grids
 * and chart to the controller's data sources, and its two-argument overload also builds the
 * calibration view models. Most handlers dereference the controller without checking, so they need
 * one of the AttachController overloads to have run first. Long operations are bracketed by
 * StartingAction and EndingAction, which set and reset the static ReporterUiLogic state. The
 * review, approve and reject buttons are enabled from the rows currently selected in whichever
 * grid is showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using CommonControls;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinChart;
using Reporter.ReporterCalibration.ViewModels;
using Reporter.ReporterCalibration.Views;

namespace Reporter
{
    public partial class ReporterControl : UserControl
    {
        /// <summary>
        /// Signature of the event this control raises when the sample grid asks to move to the QC
        /// tab; the row index number is passed through unchanged.
        /// </summary>
        public delegate void SwitchToQcTabDelegate(int rowIndexNumber);
        public event SwitchToQcTabDelegate SwitchToQcTab;

        /// <summary>
        /// Null until AttachController runs; some handlers test for null, while many others assume
        /// it is already set.
        /// </summary>
        private ReporterController _reporterController;
        /// <summary>
        /// Assigned only by the two-argument AttachController, so calibration handlers that use it
        /// without a null test need that overload.
        /// </summary>
        private ReporterCalibrationView _reporterCalibrationView;
        /// <summary>
        /// View model for the single-calibration panel, created in the two-argument
        /// AttachController and refilled by UpdateSingleCalibrationViewModel.
        /// </summary>
        private ReporterCalibrationViewModel _reporterSingleCalibrationViewModel;
        /// <summary>
        /// View model for the calibration data table in the single view; built after the single
        /// view model because it needs that model's attach result.
        /// </summary>
        private CalibrationDataTableViewModel _calibrationDataTableViewModel;

        /// <summary>
        /// Backing flag for ShowRsds; it starts false, like the check box.
        /// </summary>
        private bool _showRsds;
        private bool ShowRsds
        {
            get { return _showRsds; }
            set
            {
                // The flag and the sample grid's own setting are written together so the two
                // cannot drift apart.
                _showRsds = value; 
                _sampleGrid.ShowRsds = value; 
            }
        }

        /// <summary>
        /// Reads the persisted settings once in the constructor and writes them again from
        /// SaveSettings.
        /// </summary>
        private readonly ReporterXmlWriter _reporterXmlWriter = new ReporterXmlWriter();
        /// <summary>
        /// Filled by the Read call in the constructor and afterwards changed only in place through
        /// Copy. The reference is never replaced, so any holder of this same object, such as the
        /// grids given it in AttachController, sees new values.
        /// </summary>
        private readonly ReporterPersistenceType _reporterPersistenceType;

        /// <summary>
        /// Character limit handed to the tooltip label renderer built in LinkDataSources.
        /// </summary>
        public static int MaxCharacters
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Column ceiling that IsExportColumnsWithinLimit compares the export width against.
        /// </summary>
        private const int OldExcelMaxColumn = 256;

        /// <summary>
        /// Created in AttachController from the controller and used by every button hover handler.
        /// </summary>
        private ReporterToolTip _toolTip;
        /// <summary>
        /// Rebuilt on every LinkDataSources call from the controller's internal-standard row
        /// indices; UltraChartScaling pushes the X-axis zoom into it.
        /// </summary>
        private GraphXAxisRenderer _graphXAxisRenderer;

        /// <summary>
        /// Sample row and last analyte column remembered from the last calibration-row click, so
        /// the full-size panel can reopen the same calibrations. A value of 0 in both means nothing
        /// is selected.
        /// </summary>
        private int _currentSampleRow;
        private int _currentLastAnalyteColumnIndex;

        /// <summary>
        /// Set by ShowControl when enhanced security and challenging are both on; it decides
        /// whether the signature buttons show and is passed on to the exporter.
        /// </summary>
        private bool _esEnabled;

        #region Constructor

        /// <summary>
        /// Builds the control and subscribes to events. Nothing here needs the controller, so the
        /// control can exist before AttachController is called.
        /// </summary>
        public ReporterControl()
        {
            // Must run first, because it creates the grids, chart and buttons that the
            // subscriptions below use.
            InitializeComponent();

            // Subscribes to a static event, so every ReporterUiLogic state change updates this
            // control's buttons and cursor.
            ReporterUiLogic.StateChanged += StateChanged;

            // Loads the saved settings into the readonly field through the out parameter;
            // AttachController later applies its sort order to the controller.
            _reporterXmlWriter.Read(out _reporterPersistenceType);

            // The sample grid raises the calibration events below; each one is routed to the
            // calibration panel logic in this control.
            _sampleGrid.UltraGrid.MouseDown += UltraGridMouseDown;
            _sampleGrid.UltraGrid.MouseUp += SampleGridMouseUp;
            _sampleGrid.RowSelected += SampleGridRowSelected;
            _sampleGrid.SwitchToQcTab += SampleGridSwitchToQcTab;
            _sampleGrid.UltraGrid.MouseEnterElement += UltraGridMouseEnterElement;
            _sampleGrid.UltraGrid.MouseLeaveElement += UltraGridMouseLeaveElement;
            _sampleGrid.ClickCalibrationCell += ClickCalibrationCell;
            _sampleGrid.ClearCalibrationViewPanel += ClearCalibrationPanel;
            _sampleGrid.RequestCalibrationImage += RequestCalibrationImage;
            _sampleGrid.SelectCalibrationRow += ClickCalibrationRow;
            _sampleGrid.DeSelectFulSizeCalibPanel += DisableFullSizePanelButton;
            _sampleGrid.SelectLiveUpdateAnalyte += SetLiveCalibrationUpdate;
            _sampleGrid.DisableLiveUpdateColumn += DisableLiveUpdateColumn;

            // Both grids share the mouse-down repaint handler, but each has its own mouse-up
            // handler so the context menu opens over the grid that was clicked.
            _qcGrid.UltraGrid.MouseDown += UltraGridMouseDown;
            _qcGrid.UltraGrid.MouseUp += QcGridMouseUp;
            _qcGrid.RowSelected += QCGridRowsSelected;
        }

        #endregion

        // has to get called after the controller is set
        private Bitmap RequestCalibrationImage(int sampleIndex, string columnCaption, string tableName)
        {
            // Internal standards and cells without calibration get no image, and returning null
            // leaves the grid to show the cell without one.
            if (!CellCalibrationAvailable(sampleIndex, columnCaption, tableName)) { return null; }

            // The fitted line comes first. A missing line, or any NaN concentration or intensity
            // in it, also yields null, because those values could not be scaled.
            var calibrationLinePoints = GetCalibrationLinePoints(sampleIndex, columnCaption, tableName);

            if (calibrationLinePoints == null || calibrationLinePoints.Any(dataPoint => double.IsNaN(dataPoint.Intensity) || double.IsNaN(dataPoint.Concentration))) { return null; }
            // The measured points pass through the same null and NaN test before any drawing
            // begins.
            var calibrationPoints = GetCalibrationPoints(sampleIndex, columnCaption, tableName);

            if (calibrationPoints == null || calibrationPoints.Any(dataPoint => double.IsNaN(dataPoint.Intensity) || double.IsNaN(dataPoint.Concentration))) { return null; }

            // Size of the graph
            const int pixelOffsetFromAxes = 4; // Offset so the bitmap maps exactly to the scalars
            // Declared here and filled by the out parameters of
            // CreateCellGraphicAndBitmapFromAxesImage.
            Graphics graphics;
            Bitmap bitmap;

            // The axes background image sets the pixel size of the result.
            var calibrationCellAxesImage = SampleGridImages.CalibrationCellBackground;
            var cellBitmapWidth = calibrationCellAxesImage.Width;
            var cellBitmapHeight = calibrationCellAxesImage.Height;

            // Draws the background into a new bitmap of the same size and opens an anti-aliased
            // Graphics on it.
            CreateCellGraphicAndBitmapFromAxesImage(calibrationCellAxesImage, cellBitmapWidth, cellBitmapHeight, out graphics, out bitmap);

            double intensityScalingFactor, concScalingFactor;
            // The sizes are passed already reduced by the offset, and the callee subtracts it once
            // more. With a 100 by 60 background and a largest concentration of 46, the factor is
            // (96 - 4) / 46 = 2, so a concentration of 46 lands at 46 * 2 + 4 = 96 pixels.
            // Absolute values keep negative maxima from producing negative factors.
            CalculateCellScalingFactorsForMaxCalibValues(cellBitmapWidth - pixelOffsetFromAxes, cellBitmapHeight - pixelOffsetFromAxes, pixelOffsetFromAxes, Math.Abs(SampleCalibrationRow.FindMaxConc(calibrationLinePoints)), Math.Abs(SampleCalibrationRow.FindMaxIntensity(calibrationLinePoints)), out intensityScalingFactor, out concScalingFactor);

            // The background is disposed once the scaled copy exists, since nothing else here uses
            // it afterwards.
            calibrationCellAxesImage.Dispose();

            // The line is drawn before the points, so the points end up on top of it.
            DrawCalibLine(calibrationLinePoints, pixelOffsetFromAxes, concScalingFactor, intensityScalingFactor, graphics);
            DrawCalibPoints(calibrationPoints, pixelOffsetFromAxes, concScalingFactor, intensityScalingFactor, graphics);
            graphics.Dispose();

            // Rotate180FlipX is a vertical mirror, so rows drawn with intensity growing downward
            // end up growing upward, with the origin at the bottom left.
            FlipImageOriginToBottomLeft(bitmap); // Rotate since the axes image, by default, has an origin at the top-left corner.

            return bitmap;
        }

        /// <summary>
        /// Mirrors the whole bitmap top to bottom, the axes background included.
        /// </summary>
        private void FlipImageOriginToBottomLeft(Bitmap bitmap)
        {
            bitmap.RotateFlip(RotateFlipType.Rotate180FlipX); // Rotate since the axes image, by default, has an origin at the top-left corner.
        }

        /// <summary>
        /// Marks each measured point as a filled 4 by 4 pixel circle in the same coordinates as the
        /// line. The point gives the top-left corner of the circle's bounding box, not its centre.
        /// </summary>
        private void DrawCalibPoints(List<CalibrationDataPoint> calibrationDataPoints, int pixelOffsetFromAxes, double concScalingFactor, double intensityScalingFactor, Graphics graphics)
        {
            const int width = 4;
            const int height = 4;
            var pen = new Pen(Color.DodgerBlue, 1);
            var brush = new SolidBrush(Color.DodgerBlue);

            foreach (var dataPoint in calibrationDataPoints)
            {
                // Points carrying the pulse shut-down marker as their intensity are left off the
                // image.
                if (dataPoint.Intensity == AnalyteData.PulseShutDownValue)
                {
                    continue;
                }

                // Concentration is the horizontal pixel, intensity the vertical one, both shifted
                // by the axis offset.
                var x1 = (dataPoint.Concentration * concScalingFactor) + pixelOffsetFromAxes;
                var y1 = (dataPoint.Intensity * intensityScalingFactor) + pixelOffsetFromAxes; // Inverted since the Graph.Origin is located at the bottom left of the graph.
                // A point is drawn only when its top-left corner lies inside the drawable area.
                if (PointsWithinGraphicsSurface(graphics, x1, y1))
                {
                    graphics.DrawEllipse(pen, (float)x1, (float)y1, width, height);
                    graphics.FillEllipse(brush, (float)x1, (float)y1, width, height);
                }
            }
        }

        /// <summary>
        /// Graphics.IsVisible tests against the current clip region, which for a Graphics made from
        /// a bitmap is the bitmap's area unless it has been changed.
        /// </summary>
        private bool PointsWithinGraphicsSurface(Graphics graphics, double x1, double y1)
        {
            return graphics.IsVisible((float)x1, (float)y1);
        }

        /// <summary>
        /// Draws the calibration line from only the first two entries of the list, so the list must
        /// hold at least two points; indexing a shorter list throws.
        /// </summary>
        private void DrawCalibLine(List<CalibrationDataPoint> calibrationLinePoints, int pixelOffsetFromAxes, double concScalingFactor, double intensityScalingFactor, Graphics graphics)
        {
            var pen = new Pen(Color.OrangeRed, 2)
            {
                EndCap = LineCap.Round,
                StartCap = LineCap.Round
            };

            var x1 = (calibrationLinePoints[0].Concentration * concScalingFactor) + pixelOffsetFromAxes;
            var y1 = (calibrationLinePoints[0].Intensity * intensityScalingFactor) + pixelOffsetFromAxes; // Inverted since the Graph.Origin is located at the bottom left of the graph.
            var x2 = (calibrationLinePoints[1].Concentration * concScalingFactor) + pixelOffsetFromAxes;
            var y2 = (calibrationLinePoints[1].Intensity * intensityScalingFactor) + pixelOffsetFromAxes;

            // Only the start point is tested, and an off-surface start skips the line entirely. An
            // end point outside the bitmap is just cut off by drawing.
            if (!PointsWithinGraphicsSurface(graphics, x1, y1))
            {
                return;
            }
            
            // The int casts truncate toward zero, so 12.9 becomes pixel 12.
            graphics.DrawLine(pen, new Point((int)x1, (int)y1), new Point((int)x2, (int)y2));
        }

        /// <summary>
        /// Maps the largest calibration value on each axis onto the remaining pixel span. A maximum
        /// of zero gives a factor of zero, which puts every point at the offset instead of dividing
        /// by zero. For example, a width of 96, an offset of 4 and a largest concentration of 23
        /// give 92 / 23 = 4 pixels per unit.
        /// </summary>
        private static void CalculateCellScalingFactorsForMaxCalibValues(int cellBitmapWidth, int cellBitmapHeight, int pixelOffsetFromAxes, double maxConcRange, double maxIntensityRange, out double intensityScalingFactor, out double concScalingFactor)
        {
            concScalingFactor = maxConcRange == 0 ? 0 : (cellBitmapWidth - pixelOffsetFromAxes) / maxConcRange;
            intensityScalingFactor = maxIntensityRange == 0 ? 0 : (cellBitmapHeight - pixelOffsetFromAxes) / maxIntensityRange;
        }

        /// <summary>
        /// The Bitmap(Image, width, height) constructor draws the source scaled to the given size.
        /// The quality and smoothing settings apply to everything drawn through the returned
        /// Graphics afterwards.
        /// </summary>
        private void CreateCellGraphicAndBitmapFromAxesImage(Bitmap calibrationCellAxesImage, int cellBitmapWidth, int cellBitmapHeight, out Graphics graphics, out Bitmap bitmap)
        {
            bitmap = new Bitmap(calibrationCellAxesImage, cellBitmapWidth, cellBitmapHeight); // To scale the image so it fits all the grid cell size 
            graphics = Graphics.FromImage(bitmap);

            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
        }
    

	    /// <summary>
	    /// Raised by the sample grid to clear the controller's live-update column selection.
	    /// </summary>
	    private void DisableLiveUpdateColumn()
	    {
	        _reporterController.ResetSelectedLiveCalibrationColumn();
	    }

	    /// <summary>
	    /// Stores the caption as the live-update column and raises the display-panel event. It
	    /// returns false when no controller is attached, so the caller can stop at once.
	    /// </summary>
	    private bool SetLiveCalibrationUpdateColumn(int columnIndex, string columnCaption, int lastColumnIndex)
        {
            if (_reporterController == null)
            {
                return false;
            }

            _reporterController.SelectedLiveCalibrationColumn = columnCaption;
            _reporterController.SetEventDisplayCalibrationPanel(lastColumnIndex);
            return true;
        }

        /// <summary>
        /// Handles the selection of a live-update analyte. The table name comes from the
        /// controller's selected table type rather than from the grid.
        /// </summary>
        private void SetLiveCalibrationUpdate(int sampleIndex, int columnindex, string columnCaption, int lastColumnIndex)
        {
            if (!SetLiveCalibrationUpdateColumn(columnindex, columnCaption, lastColumnIndex))
                return;

            // A calibrated cell switches the calibration view to its single-calibration layout.
            if (_reporterController.CellHasCalibration(sampleIndex, columnCaption, _reporterController.SelectedTableType.ToString()))
            {
                _reporterCalibrationView.SetupSingleCalibView(true);
            }

            // This test runs on its own after the one above; an internal standard clears the panel
            // and blanks the print header.
            if (GetIsInternalStandard(sampleIndex, columnCaption, _reporterController.SelectedTableType.ToString()))
            {
                ClearCalibrationPanel();
                _reporterCalibrationView.HeaderView.SetPrintView(null, null);
            }            
        }

        /// <summary>
        /// Handles a click on a calibration row. It remembers the row for the full-size button,
        /// raises the display event, then fills the multi view with every calibration in the row.
        /// </summary>
        private void ClickCalibrationRow(int sampleindex, int lastAnalyteColumnIndex)
        {
            EnableFullSizePanelButton(sampleindex, lastAnalyteColumnIndex);
            _reporterController.SetEventDisplayCalibrationPanel(lastAnalyteColumnIndex);
            OpenAllCalibrations(sampleindex, lastAnalyteColumnIndex);
        }

        /// <summary>
        /// Stores the row and column that MakeCalibrationPanelFullsize will reopen, and shows the
        /// full-size button as enabled.
        /// </summary>
        private void EnableFullSizePanelButton(int sampleindex, int lastAnalyteColumnIndex)
        {
            _currentSampleRow = sampleindex;
            _currentLastAnalyteColumnIndex = lastAnalyteColumnIndex;
            _reporterCalibrationView.HeaderView.SetFullSizeButtonEnableColor(true);
        }

        /// <summary>
        /// Zero in both fields is what ValidateCalibrationRowWasSelected reads as no selection.
        /// </summary>
        private void DisableFullSizePanelButton()
        {
            _currentSampleRow = 0;
            _currentLastAnalyteColumnIndex = 0;
            _reporterCalibrationView.HeaderView.SetFullSizeButtonEnableColor(false);
        }

        /// <summary>
        /// Handles a click on a single calibration cell: it raises the display event with the
        /// cell's column, then fills the single view for that cell.
        /// </summary>
        private void ClickCalibrationCell(int sampleIndex, string columnCaption, int lastColumnIndex, string tableName)
        {
            _reporterController.SetEventDisplayCalibrationPanel(lastColumnIndex);
            OpenCalibrationWindow(sampleIndex, columnCaption, tableName);
        }

        /// <summary>
        /// Both conditions must hold: the cell is not an internal standard, and the controller has
        /// a calibration for it.
        /// </summary>
        private bool CellCalibrationAvailable(int sampleIndex, string columnCaption, string tableName)
        {
            return !_reporterController.GetIsInternalStandard(sampleIndex, columnCaption, tableName)
                   && _reporterController.CellHasCalibration(sampleIndex, columnCaption, tableName);
        }

	    /// <summary>
	    /// Only this lookup rewrites the caption. A literal two-character backslash-n sequence
	    /// becomes a real line break before the controller is asked; every other lookup here passes
	    /// the caption unchanged.
	    /// </summary>
	    private List<CalibrationDataPoint> GetCalibrationPoints(int sampleIndex, string columnCaption, string tableName)
	    {
	        var cleanColumnName = columnCaption;
			if (columnCaption.Contains(@"\n"))
			{
				cleanColumnName = columnCaption.Replace(@"\n", "\n");
			}
	        return _reporterController.GetCalibrationPoints(sampleIndex, cleanColumnName, tableName);
	    }

		/// <summary>
		/// The getters from here on each pass the same sample index, column caption and table name
		/// straight to the controller and return its answer unchanged.
		/// </summary>
		private List<CalibrationDataPoint> GetCalibrationAdjustedPoints(int sampleIndex, string columnCaption, string tableName)
		{
			return _reporterController.GetCalibrationAdjustedPoints(sampleIndex, columnCaption, tableName);
		}

		private List<CalibrationDataPoint> GetCalibrationLinePoints(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetCalibrationLinePoints(sampleIndex, columnCaption, tableName);
        }

        /// <summary>
        /// OpenAllCalibrations halves this value and rounds it up to size each mini view.
        /// </summary>
        private double GetMaxConcentrationFromLineCollection(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetMaxConcentrationFromLineCollection(sampleIndex, columnCaption, tableName);
        }

        /// <summary>
        /// OpenAllCalibrations halves this value without rounding.
        /// </summary>
        private double GetMaxIntensityFromLineCollection(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetMaxIntensityFromLineCollection(sampleIndex, columnCaption, tableName);
        }

        private string GetCalibrationAnalyte(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetCalibrationAnalyte(sampleIndex, columnCaption, tableName);
        }

        private string GetCalibrationUnits(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetCalibrationUnits(sampleIndex, columnCaption, tableName);
        }

        private string GetMeasurementUnits(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetMeasurementUnits(sampleIndex, columnCaption, tableName);
        }

        private double GetCorrelationCoefficient(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetCorrelationCoefficient(sampleIndex, columnCaption, tableName);
        }

        private double GetCalibrationSlope(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetCalibrationSlope(sampleIndex, columnCaption, tableName);
        }

        private double GetCalibrationBlankIntensity(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetCalibrationBlankIntensity(sampleIndex, columnCaption, tableName);
        }

        private double GetCalibrationMaxIntensity(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetCalibrationMaxIntensity(sampleIndex, columnCaption, tableName);
        }

        private double GetCalibrationIntercept(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetCalibrationIntercept(sampleIndex, columnCaption, tableName);
        }

        private double GetBackgroundEquivalentConcentration(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetBackgroundEquivalentConcentration(sampleIndex, columnCaption, tableName);
        }

        private double GetDetectionLimit(int sampleIndex, string columnCaption, string tableName)
        {
            return _reporterController.GetDetectionLimit(sampleIndex, columnCaption, tableName);
        }

	    private bool GetIsInternalStandard(int sampleIndex, string columnCaption, string tableName)
	    {
		    return _reporterController.GetIsInternalStandard(sampleIndex, columnCaption, tableName);
	    }

        private bool GetIsMethodTypeStdAddition(int sampleIndex, string columnCaption, string tableName){
	        return _reporterController.GetIsMethodTypeStdAddition(sampleIndex, columnCaption, tableName);
        }

	    private bool GetMethodHasInternalStd(int sampleIndex, string columnCaption, string tableName)
	    {
		    return _reporterController.GetMethodHasInternalStd(sampleIndex, columnCaption, tableName);
	    }

	    /// <summary>
	    /// Fills the single-calibration panel for one cell. Internal standards only clear the panel
	    /// and the print header and return. For other cells the single view model is stored, the
	    /// view switches to the single layout, and then the data table is refreshed.
	    /// </summary>
	    private void OpenCalibrationWindow(int sampleIndex, string columnCaption, string tableName)
        {
	        if (GetIsInternalStandard(sampleIndex, columnCaption, tableName))
	        {
		        ClearCalibrationPanel();
	            _reporterCalibrationView.HeaderView.SetPrintView(null, null);
                return;
	        }
	        UpdateSingleCalibrationViewModel(sampleIndex, columnCaption, tableName);
	        _reporterCalibrationView.SetupSingleCalibView(true);
	        UpdateCalibrationTableViewModel(sampleIndex, columnCaption, tableName);
        }

	    /// <summary>
	    /// The table view model takes the adjusted points and blank intensity, not the raw points
	    /// and line used by the single view.
	    /// </summary>
	    private void UpdateCalibrationTableViewModel(int sampleIndex, string columnCaption, string tableName)
	    {
		    string concAnalyte;
		    string concUnits;
		    string sampleMeasurementUnits;
		    GetAnalyteAndUnits(sampleIndex, columnCaption, tableName, out concAnalyte, out concUnits, out sampleMeasurementUnits);
		    _calibrationDataTableViewModel.StoreData(
		        GetMethodHasInternalStd(sampleIndex,columnCaption, tableName),
		        GetIsMethodTypeStdAddition(sampleIndex, columnCaption, tableName),
				GetCalibrationAdjustedPoints(sampleIndex, columnCaption, tableName),
				GetCalibrationBlankIntensity(sampleIndex, columnCaption, tableName),
				concAnalyte,
				concUnits,
			    sampleMeasurementUnits);
	    }

	    /// <summary>
	    /// Groups the three text lookups that both the single and the table view models need.
	    /// </summary>
	    private void GetAnalyteAndUnits(int sampleIndex, string columnCaption, string tableName, out string concAnalyte, out string concUnits, out string sampleMeasurementUnits)
	    {
		    concAnalyte = GetCalibrationAnalyte(sampleIndex, columnCaption, tableName);
		    concUnits = GetCalibrationUnits(sampleIndex, columnCaption, tableName);
		    sampleMeasurementUnits = GetMeasurementUnits(sampleIndex, columnCaption, tableName);
	    }

	    /// <summary>
	    /// Refreshes the single view model with points, line, adjusted points, text and fit
	    /// statistics for one cell, then has the view redraw its apparent curves from the new data.
	    /// </summary>
	    private void UpdateSingleCalibrationViewModel(int sampleIndex, string columnCaption, string tableName)
	    {
			string concAnalyte;
			string concUnits;
			string sampleMeasurementUnits;
			GetAnalyteAndUnits(sampleIndex, columnCaption, tableName, out concAnalyte, out concUnits, out sampleMeasurementUnits);
		    _reporterSingleCalibrationViewModel.StoreData(
				GetMethodHasInternalStd(sampleIndex, columnCaption, tableName),
			    GetIsMethodTypeStdAddition(sampleIndex, columnCaption, tableName),
				GetCalibrationPoints(sampleIndex, columnCaption, tableName),
				GetCalibrationLinePoints(sampleIndex, columnCaption, tableName),
				GetCalibrationAdjustedPoints(sampleIndex, columnCaption, tableName),
				concAnalyte,
				concUnits,
				sampleMeasurementUnits,
				GetCorrelationCoefficient(sampleIndex, columnCaption, tableName),
				GetCalibrationSlope(sampleIndex, columnCaption, tableName),
				GetCalibrationIntercept(sampleIndex, columnCaption, tableName),
				GetBackgroundEquivalentConcentration(sampleIndex, columnCaption, tableName),
                GetDetectionLimit(sampleIndex, columnCaption, tableName));

			_reporterCalibrationView.SingleCalibView.UpdateApparentCurves();
		}

        /// <summary>
        /// Fills the multi view with one mini calibration for each calibrated column in the row.
        /// Internal standards are skipped. If the controller returns no captions, the view stays
        /// switched to multi mode with nothing added.
        /// </summary>
        private void OpenAllCalibrations(int sampleIndex, int lastAnalyteColumnIndex)
        {
            _reporterCalibrationView.SetupSingleCalibView(false);

            // The table name used for every lookup below is the name of the selected table type
            // enum value.
            var allCalibrationsCaptions = _reporterController.GetAllCalibrationsCaptionsForTable(sampleIndex, _reporterController.SelectedTableType.ToString());
            if (allCalibrationsCaptions == null) { return; }

            // For each row get column header caption and create mini calibration view model and place into multi view
			foreach (var calibrationCaption in allCalibrationsCaptions)
			{
                //don't add internal standards
                if (GetIsInternalStandard(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()))
                    continue;

			    string concAnalyte;
                string concUnits;
                string sampleMeasurementUnits;
                GetAnalyteAndUnits(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString(), out concAnalyte, out concUnits, out sampleMeasurementUnits);

				var methodHasInternalStd = GetMethodHasInternalStd(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString());
				var reporterCalibrationViewModel = new ReporterCalibrationViewModel(
					methodHasInternalStd,
					GetIsMethodTypeStdAddition(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()),
                    GetCalibrationPoints(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()),
                    GetCalibrationLinePoints(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()),
                    GetCalibrationAdjustedPoints(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()),
                    concAnalyte,
                    concUnits,
                    sampleMeasurementUnits,
                    GetCorrelationCoefficient(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()),
                    GetCalibrationSlope(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()),
                    GetCalibrationIntercept(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()),
                    GetBackgroundEquivalentConcentration(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()),
                    GetDetectionLimit(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()));

                // The mini view gets half the largest concentration, rounded up, and half the
                // largest intensity, not rounded. For example, maxima of 9 and 9 give 5 and 4.5.
                _reporterCalibrationView.AddMutliViewItem(reporterCalibrationViewModel,
					Math.Ceiling(GetMaxConcentrationFromLineCollection(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()) / 2),
					GetMaxIntensityFromLineCollection(sampleIndex, calibrationCaption, _reporterController.SelectedTableType.ToString()) / 2);
            }
        }

        /// <summary>
        /// Shows a hand cursor over cells that react to a click. Sample ID and QC status cells
        /// qualify only when the row's QC status is the failed text; other cells qualify when they
        /// sit in a calibration row and are not internal standards, or when they are the row index
        /// cell of a calibration-curve row.
        /// </summary>
        private void UltraGridMouseEnterElement(object sender, UIElementEventArgs e)
        {
            var cell = (UltraGridCell)e.Element.GetContext(typeof(UltraGridCell));

            if (SampleGridControl.IsCellInSampleBand(cell))
            {
                if (cell.Column.Index == SampleTableDefinitions.SampleIdColumn || cell.Column.Index == SampleTableDefinitions.QcStatusColumn)
                {
                    var qcStatusOfRow = cell.Row.Cells[SampleTableDefinitions.QcStatusColumn].Value.ToString();
                    if (qcStatusOfRow == Strings.QcStatusFailed)
                    {
                        Cursor = Cursors.Hand;
                    }
                }
                else if (!GetIsInternalStandard((int)cell.Row.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value,
                    cell.Column.Header.Caption, cell.Band.Key) 
                        && SampleGridControl.IsCellInCalibrationRow(cell))
                {
                    Cursor = Cursors.Hand;
                }
                else if (SampleGridControl.IsRowCalibrationCurve(cell) && cell.Column.Index == SampleTableDefinitions.RowIndexNumberColumn)
                {
                    Cursor = Cursors.Hand;
                }
            }
        }

        /// <summary>
        /// Leaving any element always restores the arrow, undoing a hand cursor set above.
        /// </summary>
        private void UltraGridMouseLeaveElement(object sender, UIElementEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Passes the sample grid's request on to whoever subscribed; with no subscribers the event
        /// field is null and nothing happens.
        /// </summary>
        private void SampleGridSwitchToQcTab(int rowIndexNumber)
        {
            if (SwitchToQcTab != null)
            {
                SwitchToQcTab(rowIndexNumber);
            }
        }

        /// <summary>
        /// Mirrors the static ReporterUiLogic flags onto the three buttons and the cursor whenever
        /// that state changes.
        /// </summary>
        private void StateChanged()
        {
            ExportButton.Enabled = ReporterUiLogic.EnableExportButton;
            ClearViewButton.Enabled = ReporterUiLogic.EnableClearDataButton;
            AdvancedButton.Enabled = ReporterUiLogic.EnableAdvancedButton;

            Cursor = ReporterUiLogic.WindowCursor;
        }

        /// <summary>
        /// Connects the control to a controller. The order matters: the controller field and its
        /// sort order are set first, then the grids are attached with the shared settings object,
        /// then LinkDataSources binds the data, which needs the controller. The tooltip helper is
        /// created last.
        /// </summary>
        public void AttachController(ReporterController reporterController)
        {
            _reporterController = reporterController;
            _reporterController.CurrentSortOrder = (SortOrder)_reporterPersistenceType.CurrentSortOrder;
            _sampleGrid.AttachController(reporterController, _reporterPersistenceType);
            _qcGrid.AttachController(reporterController, _reporterPersistenceType);

            LinkDataSources();

            _toolTip = new ReporterToolTip(ref _reporterController);
        }

        /// <summary>
        /// Does everything the one-argument overload does, then builds the calibration view models
        /// and hooks the controller's calibration events.
        /// </summary>
        public void AttachController(ReporterController reporterController, ReporterCalibrationView reporterCalibrationView)
        {
            AttachController(reporterController);
            
            _reporterCalibrationView = reporterCalibrationView;

            // The controller's request to go full size is only acted on when
            // ValidateCalibrationRowWasSelected passes.
            reporterController.FullSizeCalibrationPanelEvent += MakeCalibrationPanelFullsize;

            _reporterSingleCalibrationViewModel = new ReporterCalibrationViewModel();
	        bool parentViewAttached;
	        // The single view model has to attach first, since it yields parentViewAttached, which the
	        // table view model needs.
	        _reporterSingleCalibrationViewModel.AttachController(reporterController, out parentViewAttached);
			// Raises the display event with 0 as the column before the view becomes visible.
			_reporterController.SetEventDisplayCalibrationPanel(0); // Set initial blank state
            _reporterCalibrationView.SetupSingleCalibView(true); // Transition to summary panel
            _reporterCalibrationView.DataContext = _reporterSingleCalibrationViewModel;

			// Needs the parentViewAttached flag produced above, and is then handed to the single
			// view so its table shows this model.
			_calibrationDataTableViewModel = new CalibrationDataTableViewModel();
            _calibrationDataTableViewModel.AttachController(reporterController, parentViewAttached);
			_reporterCalibrationView.SingleCalibView.SetCalibTableModelView(_calibrationDataTableViewModel);

            _reporterCalibrationView.AttachController(reporterController);
            // Starts from an empty panel, which also resets the full-size button and the
            // live-update column.
            ClearCalibrationPanel();
            _reporterController.CollapseViewEvent += CollapseViewEvent;
            _reporterController.UnCollapseViewEvent += UnCollapseViewEvent;

            // After an injection adds a new table, the apparent curves in the single view are
            // hidden.
            _reporterController.AfterInjectionAddedNewTable += ReporterControllerAfterInjectionAddedNewTable;
        }

        private void ReporterControllerAfterInjectionAddedNewTable()
        {
            if (_reporterCalibrationView != null)
            {
                _reporterCalibrationView.SingleCalibView.HideApparentCurves();
            }
        }

        /// <summary>
        /// Opens every calibration of the remembered row and asks the controller to make the parent
        /// window full size. Without a remembered row it does nothing.
        /// </summary>
        private void MakeCalibrationPanelFullsize()
        {
            if (!ValidateCalibrationRowWasSelected()) return;
            OpenAllCalibrations(_currentSampleRow, _currentLastAnalyteColumnIndex);
            _reporterController.SetParentCalibrationWindowFullsize();
        }

        /// <summary>
        /// A stored row of 0 counts as no selection, and the column must be at or beyond the first
        /// analyte data column.
        /// </summary>
        private bool ValidateCalibrationRowWasSelected()
        {
            return _currentSampleRow != 0 && _currentLastAnalyteColumnIndex >= SampleTableDefinitions.AnalyteDataColumn;
        }

        private void UnCollapseViewEvent()
        {
            _reporterCalibrationView.SetupSingleCalibView(true);
        }

        private void CollapseViewEvent()
        {
            _reporterCalibrationView.ClearView();
        }

        public void ClearCalibrationView()
        {
            ClearCalibrationPanel();
        }

        /// <summary>
        /// Binds both grids and both chart series to the controller's current sources, and
        /// registers the label renderers. The LabelHash keys must match the angle-bracket names in
        /// the chart's format strings, such as SAMPLE_LABEL on the X axes and TOOLTIP_LABEL on the
        /// tooltips. Clear calls this again so the controls pick up whatever sources the controller
        /// exposes after it is cleared.
        /// </summary>
        private void LinkDataSources()
        {
            _sampleGrid.UltraGrid.DataSource = _reporterController.GridDataSource;
            _qcGrid.UltraGrid.DataSource = _reporterController.QcDataSource;

            _ultraChart.ScatterLineChart.LineData.DataSource = _reporterController.GraphLineSource.Data;
            _ultraChart.ScatterLineChart.ScatterData.DataSource = _reporterController.GraphScatterDataSource;

            _graphXAxisRenderer = new GraphXAxisRenderer(_reporterController.InternalStandardsLineRowIndices, _reporterController.InternalStandardsScatterRowIndicesMap);
            _ultraChart.LabelHash = new Hashtable
            {
                {"TOOLTIP_LABEL", new TooltipLabelRenderer(_reporterController.GraphLineSource.Tooltip, MaxCharacters)},
                {"SAMPLE_LABEL", _graphXAxisRenderer},
                {"LEGEND_LABEL", new LegendRenderer()}
            };

            // Set here rather than in the designer settings, next to the LEGEND_LABEL renderer it
            // depends on.
            _ultraChart.Legend.FormatString = "<LEGEND_LABEL>";
        }

        /// <summary>
        /// Shows or hides the part named by the type and sets the enabled state of the whole
        /// control. Each call recomputes whether the signature buttons are visible; the graph
        /// always hides them.
        /// </summary>
        public void ShowControl(SampleReporterControlType sampleReporterControlType, bool enable)
        {
            Enabled = enable;

            _esEnabled = false;
            if (_reporterController != null)
            {
                // Without a controller the flag stays false, so the signature buttons are hidden.
                _esEnabled = _reporterController.EnhancedSecurity && ESSettings.IsChallengingEnabled;
            }
            _addReview.Visible = _esEnabled;
            _addApprove.Visible = _esEnabled;
            _addReject.Visible = _esEnabled;

            switch (sampleReporterControlType)
            {
                case SampleReporterControlType.SampleGrids:
                    _showRsdsCheckBox.Visible = enable;
                    _sampleGrid.UltraGrid.Visible = enable;
                    _addReview.Text = Strings.Review;
                    // Recomputes which signature buttons are enabled from the rows already
                    // selected in the grid that is being shown.
                    if (_esEnabled)
                    {
                        SampleGridRowSelected();
                    }
                    break;

                case SampleReporterControlType.Graph:
                    // The chart appears only when it is enabled and holds more than one scatter
                    // row.
                    _ultraChart.Visible = enable && GraphIsPlottable();

                    _addReview.Visible = false;
                    _addApprove.Visible = false;
                    _addReject.Visible = false;
                    break;

                case SampleReporterControlType.Qc:

                    _qcGrid.UltraGrid.Visible = enable;
                    // The review button caption switches to QC signoff when that setting is on;
                    // ReviewButtonMouseHover picks its tooltip from this caption.
                    _addReview.Text = ESSettings.IsQCSignoffEnabled? Strings.QCSignoff : Strings.Review;
                    if (_esEnabled)
                    {
                        QCGridRowsSelected();
                    }
                    break;
            }
        }

        /// <summary>
        /// Needs at least two scatter rows. A single row, or an empty table, leaves the chart
        /// hidden.
        /// </summary>
        private bool GraphIsPlottable()
        {
            return _reporterController.GraphScatterDataSource.Rows.Count > 1;
        }

        /// <summary>
        /// After each chart update, while neither grid is visible and the control is enabled, chart
        /// visibility is re-evaluated against the current scatter row count.
        /// </summary>
        void UltraChartUpdated(object sender, EventArgs e)
        {
            var sampleVisable = _sampleGrid.UltraGrid.Visible;
            var qcVisable = _qcGrid.UltraGrid.Visible;

            if (!(sampleVisable || qcVisable))
            {
                if (Enabled)
                {
                    _ultraChart.Visible = GraphIsPlottable();
                }
            }
        }

        /// <summary>
        /// Does nothing without a controller. The finally block returns the UI state to idle even
        /// if the switch throws.
        /// </summary>
        public void SetTableType(SampleReporterTableType tableType)
        {
            if (_reporterController != null)
            {
                try
                {
                    StartingAction(ReporterUiLogic.States.SwitchingGrids);
                    SwitchTables(tableType);
                }
                finally
                {
                    EndingAction();
                }
            }
        }

        /// <summary>
        /// The sample grid is taken offline while the grid layout and the controller's selected
        /// table change, and put back online after. Unlike SetTableType, this sets no UI state.
        /// </summary>
        public void SwitchTables(SampleReporterTableType tableType)
        {
            _sampleGrid.TakeDataSourceOffline();
            _sampleGrid.SwitchTables(tableType);
            _reporterController.SelectTableType(tableType);
            _sampleGrid.PutDataSourceOnline();

            // GC.Collect with no arguments forces a blocking collection of all generations after
            // the swap.
            GC.Collect();
        }

        /// <summary>
        /// Prepends the more-than-256-columns warning, with a blank line, when the export would be
        /// too wide; otherwise the text comes back unchanged.
        /// </summary>
        private string AppendColumnLimitWarning(string origMsgText)
        {
            if (!IsExportColumnsWithinLimit())
            {
                return Strings.ExportMoreThan256Columns + "\n\n" + origMsgText;
            }
            return origMsgText;
        }

        #region GUI event handlers

        /// <summary>
        /// Clears only after the user answers Yes.
        /// </summary>
        private void ClearViewButtonClick(object sender, EventArgs e)
        {
            var result = MessageBox.Show(Strings.ClearviewQuestion, Strings.ClearviewCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes) { Clear(); }
        }

        /// <summary>
        /// The controller is cleared first, then both grids are reset and rebound, the X axis zoom
        /// and scroll are put back, and the calibration panel is emptied.
        /// </summary>
        private void Clear()
        {
            _reporterController.ClearReporter();
            _sampleGrid.ResetGrid();
            _qcGrid.ResetGrid();
            LinkDataSources();

            _ultraChart.Axis.X.ScrollScale.Scale = 1;
            _ultraChart.Axis.X.ScrollScale.Scroll = 0;
            ClearCalibrationPanel();
        }

        /// <summary>
        /// Every step tests its target for null, so this can run before the calibration view, view
        /// model or controller exist, as it does from the two-argument AttachController.
        /// </summary>
        private void ClearCalibrationPanel()
        {
            if (_reporterCalibrationView != null)
            {
                _reporterCalibrationView.ClearView();
                DisableFullSizePanelButton();
            }
            if (_reporterSingleCalibrationViewModel != null)
            {
                _reporterSingleCalibrationViewModel.ClearData();
            }
            if (_reporterController != null)
            {
                _reporterController.ResetSelectedLiveCalibrationColumn();
            }
        }

        /// <summary>
        /// The export width is the widest intensities table minus the columns the sample grid
        /// hides.
        /// </summary>
        private int GetNumExportedColumns()
        {
            return GetMaxColumnsFromIntensitiesTables() - _sampleGrid.GetHiddenUiColumnCount();
        }

        /// <summary>
        /// Finds the largest column count among tables whose name contains the full type name of
        /// IntensitiesTableRelationsBuilder. With tables of 40 and 70 columns it returns 70; with
        /// no such table it returns 0.
        /// </summary>
        private int GetMaxColumnsFromIntensitiesTables()
        {
            const int nonIntensityTableInitialNumberOfColumns = 0;
            var numberOfColumnsFromLargestIntensitiesTable = nonIntensityTableInitialNumberOfColumns;

            var intensityColumnCounts =
                _reporterController.GridDataSource.Tables.Cast<DataTable>()
                    .Where(table => table.TableName.Contains(typeof (IntensitiesTableRelationsBuilder).ToString()))
                    .Select(table => table.Columns.Count);

            foreach (var intensityColumns in intensityColumnCounts)
            {
                if (intensityColumns > numberOfColumnsFromLargestIntensitiesTable)
                {
                    numberOfColumnsFromLargestIntensitiesTable = intensityColumns;
                }
            }

            return numberOfColumnsFromLargestIntensitiesTable;
        }

        /// <summary>
        /// Flips the stored flag rather than reading the box's Checked value. The two start equal
        /// and change together on each event, so they stay in step.
        /// </summary>
        private void ShowRsdsCheckedChanged(object sender, EventArgs e)
        {
            ShowRSDs(!ShowRsds);
        }

        /// <summary>
        /// Stores the flag and then reloads every sample grid row so the RSD display is redrawn,
        /// inside a state bracket.
        /// </summary>
        private void ShowRSDs(bool show)
        {
            ShowRsds = show;
            try
            {
                StartingAction(ReporterUiLogic.States.ShowingRsds);
                _sampleGrid.UltraGrid.Rows.Refresh(RefreshRow.ReloadData, true);
            }
            finally
            {
                EndingAction();
            }
        }

        /// <summary>
        /// The confirmation text carries the column warning when the export would be too wide.
        /// </summary>
        private void ExportButtonClick(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(AppendColumnLimitWarning(Strings.ExportQuestion), Strings.PelsaRaCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
            {
                Export();
            }
        }

        /// <summary>
        /// An empty file name means the dialog was cancelled, and nothing happens. A non-empty
        /// string from the exporter is shown as an error, and an empty one means success.
        /// </summary>
        private void Export()
        {
            var filename = GetFilenameFromDialog();
            if (string.IsNullOrEmpty(filename)) { return; }
            var returnValue = ExportReporterData(filename);
            if (!string.IsNullOrEmpty(returnValue))
            {
                MessageBox.Show(returnValue, Strings.ExportErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(Strings.ExportSuccessful, Strings.PelsaRaCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The exporter is given the grids, the chart, the RSD flag, the QC column widths and the
        /// signature flag as they are now. The finally block resets the UI state even if ExportData
        /// throws.
        /// </summary>
        private string ExportReporterData(string filename)
        {
            string returnValue;
            try
            {
                StartingAction(ReporterUiLogic.States.Exporting);
                var exporter = new ReporterExporter(_reporterController, this, _sampleGrid.UltraGrid, _qcGrid.UltraGrid, _ultraChart, ShowRsds, _qcGrid.QcColumnWidths, _esEnabled);
                returnValue = exporter.ExportData(filename);
            }
            finally
            {
                EndingAction();
            }
            return returnValue;
        }

        /// <summary>
        /// Sets the global state before telling the sample grid an action is starting.
        /// </summary>
        private void StartingAction(ReporterUiLogic.States state)
        {
            ReporterUiLogic.State = state;
            _sampleGrid.StartingAction();
        }

        /// <summary>
        /// Reads the state before resetting it to Idle, so the sample grid learns which action has
        /// just ended.
        /// </summary>
        private void EndingAction()
        {
            var state = ReporterUiLogic.State;
            ReporterUiLogic.State = ReporterUiLogic.States.Idle;
            _sampleGrid.EndingAction(state);
        }

        /// <summary>
        /// Column allowance added to the export count: 2 when the acquisition date and time column
        /// is displayed, 3 otherwise.
        /// </summary>
        private int UnhiddenColumnsWhenExported
        {
            get
            {
                if (_reporterPersistenceType.DisplayAcquisitionDateTime)
                {
                    return 2;
                }
                return 3;
            }
        }

        /// <summary>
        /// For example, 250 exported columns plus 3 gives 253, which is within 256; 254 plus 3
        /// gives 257, which is not.
        /// </summary>
        public bool IsExportColumnsWithinLimit()
        {
            return GetNumExportedColumns() + UnhiddenColumnsWhenExported <= OldExcelMaxColumn;
        }

        /// <summary>
        /// Tells the dialog whether the export fits the column limit, and returns an empty string
        /// on cancel or on an empty name.
        /// </summary>
        private string GetFilenameFromDialog()
        {   
            var saveFileDialog = new ExportSaveFileDialog(IsExportColumnsWithinLimit());
            return ((saveFileDialog.ShowDialog() == DialogResult.OK) && !string.IsNullOrEmpty(saveFileDialog.FileName)) ? saveFileDialog.FileName : "";
        }

        /// <summary>
        /// Copies each zoom change onto the matching secondary axis so both sides stay aligned.
        /// X-axis zoom also reaches the sample label renderer; any other axis is treated as Y.
        /// </summary>
        private void UltraChartScaling(object sender, ChartScrollScaleEventArgs e)
        {
            if (e.AxisNumber == Infragistics.UltraChart.Shared.Styles.AxisNumber.X_Axis)
            {
                _graphXAxisRenderer.Scaling = e.NewValue;
                _ultraChart.Axis.X2.ScrollScale.Scale = e.NewValue;
            }
            else
                _ultraChart.Axis.Y2.ScrollScale.Scale = e.NewValue;
        }

        /// <summary>
        /// Copies scrolling onto the secondary axis the same way as zooming.
        /// </summary>
        private void UltraChartScrolling(object sender, ChartScrollScaleEventArgs e)
        {
            if (e.AxisNumber == Infragistics.UltraChart.Shared.Styles.AxisNumber.X_Axis)
                _ultraChart.Axis.X2.ScrollScale.Scroll = e.NewValue;
            else
                _ultraChart.Axis.Y2.ScrollScale.Scroll = e.NewValue;
        }

        /// <summary>
        /// Repaints the whole control on any mouse press in either grid.
        /// </summary>
        void UltraGridMouseDown(object sender, MouseEventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Builds a signature record from the standard sample columns of a row. The row's position
        /// in its band becomes the short sample index, and the row index number cell becomes the QC
        /// parent index.
        /// </summary>
        private SampleDataModel GetSampleFromRow(UltraGridRow row, string qcTableName)
        {
            return new SampleDataModel
            {
                SampleId = row.Cells[SampleTableDefinitions.SampleIdColumn].Value.ToString(),
                DatasetFileName = row.Cells[SampleTableDefinitions.DatasetFileNameColumn].Value.ToString(),
                MethodFileName = row.Cells[SampleTableDefinitions.MethodFileNameColumn].Value.ToString(),
                SignedBy = row.Cells[SampleTableDefinitions.SignedByColumn].Value.ToString(),
                ReviewedBy = ((row.Cells[SampleTableDefinitions.ReviewedByColumn].Value.ToString()) == "") ? "" : row.Cells[SampleTableDefinitions.ReviewedByColumn].Value.ToString(),
                ApprovalStatus = row.Cells[SampleTableDefinitions.ApprovalStatusColumn].Value.ToString(),
                DataTableName = row.Band.Key,
                SampleIndex = (short)row.Index,
                QCParentIndex = row.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value.ToString()
            };            
        }

        /// <summary>
        /// Gathers the selected sample grid rows as signature records, leaving out RSD rows.
        /// </summary>
        private List<SampleDataModel> GetSelectedRows()
        {
            var sampleRows = new List<SampleDataModel>();
            foreach (UltraGridRow row in _sampleGrid.UltraGrid.Selected.Rows)
            {
                if (SampleGridControl.IsRsdRow(row))
                {
                    continue;
                }
                sampleRows.Add(GetSampleFromRow(row,""));
            }
            return sampleRows;
        }

        /// <summary>
        /// Finds the sample rows that own the selected QC rows. Only the first top-level row's
        /// child bands are searched. A sample row matches when its row index number equals a QC
        /// row's relation parent value, and the search stops at the first band that yields any
        /// match. Each result carries the QC row's QC-reviewed text.
        /// </summary>
        private List<SampleDataModel> GetQCParentDataModelInfo(List<UltraGridRow> selectedQCRows )
        {
            var sampleList = new List<SampleDataModel>();
            var foundMatch = false;
            if(_sampleGrid.UltraGrid.Rows.Count > 0)
            {
                var row = _sampleGrid.UltraGrid.Rows[0];
                if (row.ChildBands != null)
                {
                    foreach (UltraGridChildBand subRows in row.ChildBands)
                    {
                        if (subRows.Rows != null)
                        {
                            // The join compares the two cell values with object equality, so boxed
                            // numbers of the same type match by value.
                            var qcInfo = from sampleRow in subRows.Rows
                                         join qcRow in selectedQCRows
                                            on sampleRow.Cells[SampleTableDefinitions.RowIndexNumberColumn].Value equals qcRow.Cells[QcTableDefinitions.DataRelationParent].Value
                                            select new { sampleRow, qcRow.Band.Key, QCReviewedBy = (qcRow.Cells[QcTableDefinitions.QCReviewedByColumn].Text)};

                            foreach (var info in qcInfo)
                            {
                                var sample = GetSampleFromRow(info.sampleRow, info.Key);
                                sample.QCReviewedBy = info.QCReviewedBy;
                                sampleList.Add(sample);
                            }
                            if (qcInfo.Count() > 0) // if (qc data model has been successfully updated)
                            {
                                foundMatch = true;
                            }
                        }
                        if (foundMatch) { break; }
                    }
                }                
            }
            return sampleList;
        }

        /// <summary>
        /// With no QC rows selected the list is empty, which QCGridRowsSelected turns into disabled
        /// buttons.
        /// </summary>
        private List<SampleDataModel> GetSelectedQCRows()
        {
            var selectedQcRows = new List<SampleDataModel>();
            if (_qcGrid.NumberOfSelectedRows > 0)
            {
                var sampleRows = new List<UltraGridRow>();
                foreach (UltraGridRow qcRow in _qcGrid.UltraGrid.Selected.Rows)
                {
                    sampleRows.Add(qcRow);   
                }
                selectedQcRows = GetQCParentDataModelInfo(sampleRows);
            }
            return selectedQcRows;
        }

        /// <summary>
        /// The first flag drives review, and the second drives approve and reject together.
        /// </summary>
        private void SetESButtons(bool esButtonsEnabled, bool approvedRejectEnabled)
        {
            _addReview.Enabled = esButtonsEnabled;
            _addApprove.Enabled = approvedRejectEnabled;
            _addReject.Enabled = approvedRejectEnabled;
        }

        /// <summary>
        /// Recomputes the signature buttons for the QC grid selection. Review needs at least one
        /// mapped sample and every one of them signed.
        /// </summary>
        private void QCGridRowsSelected()
        {
            var qcRows = GetSelectedQCRows();
            // The single ampersand evaluates both sides, but an empty list already makes the count
            // test false.
            var allSigned = qcRows.Count > 0 & qcRows.All(sample => !string.IsNullOrEmpty(sample.SignedBy) );
            var allReviewed = allSigned && qcRows.All(sample => !string.IsNullOrEmpty(sample.ReviewedBy));

            // With no rows, the approve and reject value falls back to allSigned, which is then
            // false. Otherwise approve and reject need every row to have both a review and a QC
            // review; signing is not checked for them here.
            SetESButtons(allSigned, qcRows.Count == 0  ? allSigned : qcRows.All(sample => !string.IsNullOrEmpty(sample.ReviewedBy) && !string.IsNullOrEmpty(sample.QCReviewedBy)) ? true : false);
        }

        /// <summary>
        /// Recomputes the signature buttons for the sample grid selection. Review needs at least
        /// one non-RSD row, no calibration row selected and every row signed. Approve and reject
        /// also need every row reviewed and, for rows that have QC, a QC signoff. For example, two
        /// signed and reviewed rows where one has QC without signoff enable review but not approve
        /// or reject.
        /// </summary>
        private void SampleGridRowSelected()
        {
            var sampleRows = GetSelectedRows();
            // This query is deferred, so the controller is asked again each time Count or All runs
            // over it.
            var qcRowsInSample = from sampleRow in sampleRows
                                 where _reporterController.SampleHasQC(Convert.ToInt32(sampleRow.QCParentIndex))
                                 select new  {QCReviewedBy =  _reporterController.GetQCSignoffFromSampleRow(Convert.ToInt32(sampleRow.QCParentIndex))};
            var allSigned = sampleRows.Count > 0 && _sampleGrid.IsCalibRowSelected == false && sampleRows.All(sample => !string.IsNullOrEmpty(sample.SignedBy));
            var allReviewed = allSigned && sampleRows.All(sample => !string.IsNullOrEmpty(sample.ReviewedBy));
            if (qcRowsInSample.Count() > 0)
            { 
                allReviewed = allReviewed && qcRowsInSample.All(sample => !string.IsNullOrEmpty(sample.QCReviewedBy));
            }
            SetESButtons(allSigned, allReviewed);
        }

        /// <summary>
        /// Opens the sort menu over the sample grid; ShowContextMenu reacts only to the right
        /// button.
        /// </summary>
        void SampleGridMouseUp(object sender, MouseEventArgs e)
        {
            ShowContextMenu(e, _sampleGrid.UltraGrid);
        }

        void QcGridMouseUp(object sender, MouseEventArgs e)
        {
            ShowContextMenu(e, _qcGrid.UltraGrid);
        }

        /// <summary>
        /// Opens the sort menu at the pointer position on a right-button release. The mode entry is
        /// hidden for non-cell instruments.
        /// </summary>
        private void ShowContextMenu(MouseEventArgs e, UltraGrid ultraGrid)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (_reporterController.IsNonCellInstrument)
                {
                    modeToolStripMenuItem.Visible = false;
                }
                contextMenuStrip1.Show(ultraGrid, e.X, e.Y);
            }
        }

        /// <summary>
        /// Each sort menu item sends its order to ApplyNewSettings, which keeps every other
        /// setting.
        /// </summary>
        private void AnalyteAscendingClick(object sender, EventArgs e)
        {
            ApplyNewSettings(SortOrder.AnalyteAscending);
        }

        private void MassAscendingClick(object sender, EventArgs e)
        {
            ApplyNewSettings(SortOrder.MassAscending);
        }

        private void ModeClick(object sender, EventArgs e)
        {
            ApplyNewSettings(SortOrder.Mode);
        }

        private void AsDefinedInMethodClick(object sender, EventArgs e)
        {
            ApplyNewSettings(SortOrder.AsDefinedInMethod);
        }

        /// <summary>
        /// Adds review signatures for the grid being shown; when the QC grid is visible its
        /// selection replaces the sample one. The QC signoff call is used only when that setting is
        /// on and the QC grid is showing. The controller's updated flag is cleared before the call,
        /// and if it reads true afterwards, all three buttons are enabled.
        /// </summary>
        private void _addReview_Click(object sender, EventArgs e)
        {
            if ((_qcGrid.UltraGrid.Visible || _sampleGrid.UltraGrid.Visible))
            {
                var selectedSamples = GetSelectedRows();
                if (_qcGrid.UltraGrid.Visible)
                {
                    selectedSamples = GetSelectedQCRows(); 
                }
                if(_reporterController != null)
                { 
                    _reporterController.IsReporterUpdated = false;
                    if (ESSettings.IsQCSignoffEnabled && _qcGrid.UltraGrid.Visible)
                    {
                        _reporterController.AddQCReviewSignatures(new ESignatureArgs(selectedSamples));
                    }
                    else
                    {
                        _reporterController.AddReviewSignatures(new ESignatureArgs(selectedSamples));
                    }
                    if (_reporterController.IsReporterUpdated)
                    {
                        SetESButtons(true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Approves the QC selection when the QC grid is visible, otherwise the sample selection.
        /// With no controller attached, nothing happens.
        /// </summary>
        private void _addApprove_Click(object sender, EventArgs e)
        {
            if (_qcGrid.UltraGrid.Visible)
            {
                _reporterController?.AddApproveSignatures(new ESignatureArgs(GetSelectedQCRows()));
                return;
            }
            if (_sampleGrid.UltraGrid.Visible)
            {
                _reporterController?.AddApproveSignatures(new ESignatureArgs(GetSelectedRows()));
            }
        }

        /// <summary>
        /// Same choice of grid as approval, but records rejection signatures.
        /// </summary>
        private void _addReject_Click(object sender, EventArgs e)
        {
            if (_qcGrid.UltraGrid.Visible)
            {
                _reporterController?.AddRejectSignatures(new ESignatureArgs(GetSelectedQCRows()));
                return;

            }
            if (_sampleGrid.UltraGrid.Visible)
            {
                _reporterController?.AddRejectSignatures(new ESignatureArgs(GetSelectedRows()));
            }
        }

        /// <summary>
        /// Clears all four sort checks and then checks the one matching the order. A value outside
        /// the four known orders leaves none checked.
        /// </summary>
        private void ToggleSortSelections(int sortOrder)
        {
            modeToolStripMenuItem.Checked = false;
            massAscendingToolStripMenuItem.Checked = false;
            asDefinedInMethodToolStripMenuItem.Checked = false;
            analyteAscendingToolStripMenuItem.Checked = false;
            switch ((SortOrder)sortOrder)
            {
                case SortOrder.AnalyteAscending:
                    analyteAscendingToolStripMenuItem.Checked = true;
                    break;
                case SortOrder.MassAscending:
                    massAscendingToolStripMenuItem.Checked = true;
                    break;
                case SortOrder.Mode:
                    modeToolStripMenuItem.Checked = true;
                    break;
                case SortOrder.AsDefinedInMethod:
                    asDefinedInMethodToolStripMenuItem.Checked = true;
                    break;
            }
        }

        #endregion

        #region Advanced button 

        /// <summary>
        /// Both the button and the menu entry open the same dialog.
        /// </summary>
        private void AdvancedButtonClick(object sender, EventArgs e)
        {
            DisplayAdvancedDialog();
        }

        private void AdvancedToolStripMenuItemClick(object sender, EventArgs e)
        {
            DisplayAdvancedDialog();
        }

        /// <summary>
        /// Opens the settings dialog on the current settings. Cancel keeps everything; any other
        /// result builds a complete new settings object from the dialog's values.
        /// </summary>
        private void DisplayAdvancedDialog()
        {
            var advancedDialog = new AdvancedDialog(_reporterPersistenceType, _reporterController);
            if (advancedDialog.ShowDialog(_sampleGrid.UltraGrid) == DialogResult.Cancel) { return; }
            ApplyNewSettings(new ReporterPersistenceType
            {
                ConcentrationDecimalPlaces = advancedDialog.ConcentrationDecimalPlaces,
                NetIntensityDecimalPlaces = advancedDialog.NetIntensityDecimalPlaces,
                IntensityDecimalPlaces = advancedDialog.IntensityDecimalPlaces,
                RsdDecimalPlaces = advancedDialog.RsdDecimalPlaces,
                SdDecimalPlaces = advancedDialog.SdDecimalPlaces,
                PercentRecoveryDecimalPlaces = advancedDialog.PercentRecoveryDecimalPlaces,
                DisplayAcquisitionDateTime = advancedDialog.DisplayAcquisitionDateTime,
				DisplayQcColumn = advancedDialog.DisplayQcColumn,
				DisplayReprocessedColumn = advancedDialog.DisplayReprocessedColumn,
                CurrentSortOrder = advancedDialog.CurrentSortOrder,
                DisplaySignedBy = advancedDialog.DisplaySignedBy,
                DisplayReviewedBy = advancedDialog.DisplayReviewedBy,
                DisplayApprovedBy = advancedDialog.DisplayApprovedBy,
            });
        }

        /// <summary>
        /// Copies every current setting but replaces the sort order. Properties not listed here
        /// take whatever a new ReporterPersistenceType sets by default, so this list must follow
        /// that type's properties.
        /// </summary>
        private void ApplyNewSettings(SortOrder currentSortOrder)
        {
	        ApplyNewSettings(new ReporterPersistenceType
	        {
		        ConcentrationDecimalPlaces = _reporterPersistenceType.ConcentrationDecimalPlaces,
		        IntensityDecimalPlaces = _reporterPersistenceType.IntensityDecimalPlaces,
		        NetIntensityDecimalPlaces = _reporterPersistenceType.NetIntensityDecimalPlaces,
		        RsdDecimalPlaces = _reporterPersistenceType.RsdDecimalPlaces,
		        SdDecimalPlaces = _reporterPersistenceType.SdDecimalPlaces,
		        PercentRecoveryDecimalPlaces = _reporterPersistenceType.PercentRecoveryDecimalPlaces,
		        DisplayAcquisitionDateTime = _reporterPersistenceType.DisplayAcquisitionDateTime,
				DisplayQcColumn = _reporterPersistenceType.DisplayQcColumn,
				DisplayReprocessedColumn = _reporterPersistenceType.DisplayReprocessedColumn,
                DisplaySignedBy = _reporterPersistenceType.DisplaySignedBy,
                DisplayReviewedBy = _reporterPersistenceType.DisplayReviewedBy,
                DisplayApprovedBy = _reporterPersistenceType.DisplayApprovedBy,
		        CurrentSortOrder = (int)currentSortOrder
	        });
        }

        /// <summary>
        /// Applies and saves a full settings object, then re-sorts the data. The sort order must be
        /// compared before SaveSettings overwrites the current object; a change clears both grids'
        /// column widths. The finally block ends the state bracket and forces a QC grid update even
        /// if sorting throws.
        /// </summary>
        private void ApplyNewSettings(ReporterPersistenceType newPersistenceType)
        {
	        try
	        {
		        if (_reporterPersistenceType.CurrentSortOrder != newPersistenceType.CurrentSortOrder)
		        {
			        _sampleGrid.ClearColumnWidths();
			        _qcGrid.ClearColumnWidths();
		        }
		        SaveSettings(newPersistenceType);
		        ToggleSortSelections(_reporterPersistenceType.CurrentSortOrder);
				StartingAction(ReporterUiLogic.States.ApplyNewSettings);
				_sampleGrid.TakeDataSourceOffline();
				_reporterController.SortReporter((SortOrder)_reporterPersistenceType.CurrentSortOrder);
				_sampleGrid.PutDataSourceOnline();
	        }
	        finally
	        {
		        EndingAction();
                _qcGrid.ForceUpdate();
	        }
        }

        /// <summary>
        /// Copies the new values into the existing settings object, then persists it.
        /// </summary>
        private void SaveSettings(ReporterPersistenceType newPersistenceType)
        {
            _reporterPersistenceType.Copy(newPersistenceType);
            _reporterXmlWriter.Write(_reporterPersistenceType);
        }

        #endregion

        /// <summary>
        /// Sets the chart titles and palette once the chart loads, and loads the scroll bar image
        /// from the program directory. The Bitmap constructor throws if that file cannot be loaded.
        /// </summary>
        private void UltraChartLoad(object sender, EventArgs e)
        {
            _ultraChart.TitleBottom.Text = Strings.RowIndexNumber;
            _ultraChart.TitleLeft.Text = Strings.PercentRecovery;
            _ultraChart.ColorModel.CustomPalette = Palette.Colors.ToArray();

            _ultraChart.ScrollBarImage = new Bitmap(PelsaraRegistry.GetProgramDirectory() + @"Bitmaps\ScrollBar.bmp");
        }

        /// <summary>
        /// Enter and Escape are reported as handled, so they never reach the child controls or the
        /// form's default and cancel buttons. keyData includes modifiers, so combinations such as
        /// Shift+Enter fall through to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {       
            switch (keyData)
            {
                case Keys.Enter:
                    return true;
                case Keys.Escape:
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        #region button tooltips

        private void AdvancedButtonMouseHover(object sender, EventArgs e)
        {
            // Each hover handler uses the tooltip helper created in AttachController.
            _toolTip.Display(AdvancedButton, Strings.ScreenTipAdvancedButton);
        }

        private void ExportButtonMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(ExportButton, Strings.ScreenTipExportButton);
        }

        private void ClearViewButtonMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(ClearViewButton, Strings.ScreenTipClearButton);
        }

        private void ShowRsdsCheckBoxMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_showRsdsCheckBox, Strings.ScreenTipShowRsdsCheckBox);
        }

        #endregion

        #region GraphFormatter

        /// <summary>
        /// Formats the chart's scene graph only once a controller is attached, telling the
        /// formatter whether the line source has exactly one valid point.
        /// </summary>
        void FillSceneGraph(object sender, FillSceneGraphEventArgs e)
        {
            if(_reporterController != null)
                GraphFormatter.Format(e, _reporterController.GraphLineSource.HasOneValidPoint());
        }

        #endregion GraphFormatter

        /// <summary>
        /// Moves the QC grid to the given row index.
        /// </summary>
        public void GoToRowIndex(int rowIndex)
        {
	        _qcGrid.GoToRowIndex(rowIndex);
        }

        /// <summary>
        /// Chooses the tooltip from the caption ShowControl gave the button, so QC signoff and
        /// plain review each get their own text.
        /// </summary>
        private void ReviewButtonMouseHover(object sender, EventArgs e)
        {
          if (_addReview.Text == Strings.QCSignoff) 
            { 
                _toolTip.Display(_addReview, Strings.ScreenTipQCReviewButton);
            }
            else
            {
                _toolTip.Display(_addReview, Strings.ScreenTipReviewButton);
            }
        }

        private void ApproveButtonMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_addApprove, Strings.ScreenTipApproveButton);
        }

        private void RejectButtonMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_addReject, Strings.ScreenTipRejectButton);
        }
    }
}
