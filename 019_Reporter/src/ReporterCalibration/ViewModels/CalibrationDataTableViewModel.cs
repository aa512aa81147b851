/*
 * Keeps the rows and the two column headers for a calibration data table. StoreData fills them,
 * either when called directly or, after AttachController, from the controller's live-calibration
 * events through UpdateLiveCalibration. Each rebuild clears and refills the same list, then raises
 * RefreshCalibDataTablesItems so the view reads AllRows again. Header changes are reported through
 * PropertyChanged instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using core = Torsano.Elan.CommandClient;

namespace Reporter.ReporterCalibration.ViewModels
{
    // It's possible that this class knows too much about how the Controller works,
    // but I don't think it's a problem in this instance.

    public class CalibrationDataTableViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Carries no arguments, so listeners only learn that the rows changed and must read
        /// AllRows themselves.
        /// </summary>
        public delegate void UpdatedRowDelegate();

        public event UpdatedRowDelegate RefreshCalibDataTablesItems;


        public void RefreshItemsSource()
        {
            // With no subscribers the event is null, so the check keeps the call from throwing.
            if (RefreshCalibDataTablesItems != null)
            {
                RefreshCalibDataTablesItems();
            }
        }
        private string _concentrationColumnHeader;
        private string _intensityColumnHeader;

        /// <summary>
        /// The same list instance lives as long as the view model, and AllRows hands out that
        /// reference. Binders therefore never see a new collection, which is why the refresh event
        /// exists.
        /// </summary>
        private readonly List<CalibrationDataTableRow> _allRows = new List<CalibrationDataTableRow>();
        
        public CalibrationDataTableViewModel()
        {
            // Starting from empty strings rather than null lets the setters call Equals on the
            // current value without throwing.
            _intensityColumnHeader = "";
            _concentrationColumnHeader = "";
        }

        // This is used by live calibration.
        private ReporterController _reporterController;
        /// <summary>
        /// Set once in AttachController. While false, every live update is ignored.
        /// </summary>
        private bool _parentAttached;

        // Right now this is only called from live calibrations.
        public void AttachController(ReporterController reporterController, bool parentViewAttached)
        {
            _parentAttached = parentViewAttached;
            _reporterController = reporterController;
            // Both controller events go to the same update path, so a finished injection and a
            // cell selection rebuild the table the same way.
            _reporterController.AfterInjectionUpdateLiveCalibration += UpdateLiveCalibration;
            _reporterController.SelectCalibrationCell += SelectedCalibrationCell;
		}

        private void SelectedCalibrationCell(core.IntEventArgs lastColumnIndex)
        {
            UpdateLiveCalibration(lastColumnIndex);
        }

        private void UpdateLiveCalibration(core.IntEventArgs lastAnalyteColumnIndex)
        {

            // Only update if the parent view is visible
            if (false == _parentAttached)
            {
                return;
            }

            List<CalibrationDataPoint> calibrationAdjustedDataPoints;

            // The helper decides whether this column should update and supplies the adjusted
            // points through the out parameter. On false the table keeps its previous rows.
            if (false == CalibrationLiveUpdateHelper.ProceedWithLiveCalibration(
                lastAnalyteColumnIndex.Value, _reporterController,
                _reporterController.GetMostRecentCalibrationAdjustedPoints,
                out calibrationAdjustedDataPoints))
            {
                return;
            }

            // Each lookup is keyed by the controller's selected live column and table type, not by
            // the event's column index.
            var methodHasInternalStd = _reporterController.GetMostRecentMethodHasInternalStd(
                _reporterController.SelectedLiveCalibrationColumn, 
                _reporterController.SelectedTableType.ToString());
            var isStdAdditionMethod = _reporterController.GetMostRecentIsMethodTypeStdAddition(
                _reporterController.SelectedLiveCalibrationColumn,
                _reporterController.SelectedTableType.ToString());
            var blankIntensity = _reporterController.GetMostRecentCalibrationBlankIntensity(
                _reporterController.SelectedLiveCalibrationColumn,
                _reporterController.SelectedTableType.ToString());
            var analyte = _reporterController.GetMostRecentCalibrationAnalyte(
                _reporterController.SelectedLiveCalibrationColumn,
                _reporterController.SelectedTableType.ToString());
            var concUnits = _reporterController.GetMostRecentCalibrationUnits(
                _reporterController.SelectedLiveCalibrationColumn,
                _reporterController.SelectedTableType.ToString());
            var intensityUnits = _reporterController.GetMostRecentMeasurementUnits(
                _reporterController.SelectedLiveCalibrationColumn,
                _reporterController.SelectedTableType.ToString());

            StoreData(methodHasInternalStd, isStdAdditionMethod, 
                calibrationAdjustedDataPoints, 
                blankIntensity, analyte, concUnits, intensityUnits);
        }

        public void StoreData(bool methodContainsInternalStandard, bool isStdAdditionMethod, 
            List<CalibrationDataPoint> calibrationAdjustedDataPoints, double blankIntensity,
            string analtyeName, string concUnits, string intensityUnits)
        {
            // Old rows are dropped first, so the table shows only this calibration.
            _allRows.Clear();

            CreateColumnHeadersText(analtyeName, concUnits, intensityUnits);

            // The blank is only included when this calibration was a fits and blanks
            // (non-standard addition) method type
            if (!isStdAdditionMethod)
            {
                // The blank row has no known concentration, so NaN marks that cell.
                AddRow(methodContainsInternalStandard, CalibrationStrings.CalibTableBlankSampleId, blankIntensity, Double.NaN);
            }
            // We generate Std1, Std2, etc. as the sample ids for data from fits and blank and
            // Std Add0, Std Add1, etc. for data from standard addition methods.

            var sampleIdCounter = isStdAdditionMethod ? 0 : 1;

            // The counter is appended to the prefix. For a fits and blanks method with three
            // points the rows become Blank, then prefix plus 1, 2 and 3. For standard addition
            // with two points they are prefix plus 0 and 1, with no blank row.
            string sampleIdPrefix = isStdAdditionMethod
                ? CalibrationStrings.CalibTableStdAdditionSampleId
                : CalibrationStrings.CalibTableStdSampleId;
             
            // A null list still leaves the blank row for a fits and blanks method, or an empty
            // table for standard addition.
            if (calibrationAdjustedDataPoints != null)
            {
                foreach (var dataPoint in calibrationAdjustedDataPoints)
                {
                    AddRow(methodContainsInternalStandard, 
                        sampleIdPrefix + sampleIdCounter++,
                        dataPoint.Intensity, 
                        dataPoint.Concentration);
                }
            }
            // Raised only after every row is in place, so listeners never see a half-built table.
            RefreshItemsSource();
		}
		private void AddRow(bool methodContainsInternalStandard, string sampleId, double intensity, double concentration)
		{
            AllRows.Add(new CalibrationDataTableRow(
                methodContainsInternalStandard, sampleId, intensity, concentration));
		}


        private void CreateColumnHeadersText(string analyteName, string concentrationUnits, string intensityUnits)
		{
			// Produces the label, a line break, then the analyte and units in parentheses. For
			// analyte Cu with units cps this gives the label, a new line and "Cu (cps)".
			IntensityColumnHeader = CalibrationStrings.IntensityLabel + "\n" + analyteName + " (" + intensityUnits + ")";
			ConcentrationColumnHeader = CalibrationStrings.CalibDataTableConcHeader + "\n" + analyteName + " (" + concentrationUnits + ")";
		}

		public string ConcentrationColumnHeader
		{
			get
			{
				return _concentrationColumnHeader;
			}
			set
			{
				// Setting the same text raises no PropertyChanged, so repeated rebuilds with
				// unchanged headers cause no view updates.
				if (_concentrationColumnHeader.Equals(value))
                    return;
                _concentrationColumnHeader = value;
				NotifyPropertyChanged("ConcentrationColumnHeader");
			}
		}

		public string IntensityColumnHeader
		{
			get
			{
				return _intensityColumnHeader;
			}
			set
			{
				if (_intensityColumnHeader.Equals(value))
                    return;
				_intensityColumnHeader = value;
				NotifyPropertyChanged("IntensityColumnHeader");
			}
		}

		/// <summary>
		/// Returns the live list, not a copy, so changes made through it affect the table directly.
		/// </summary>
		public List<CalibrationDataTableRow> AllRows { get { return _allRows; } }

		private void NotifyPropertyChanged(String info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
    }

}
