/*
 * Holds one calibration curve for binding: the measured, line and adjusted point lists plus a
 * CalibrationStatistics snapshot, with display strings computed from them on every read. Data
 * comes in through StoreData, either from the constructor, from ClearData's reset, or from
 * UpdateLiveCalibration once AttachController has hooked the controller's injection and
 * cell-selection events. Every change replaces the lists and statistics as a whole and then raises
 * one PropertyChanged with an empty name, so computed properties such as ShutdownPoints,
 * LineEquation and the apparent curves are re-read by the bindings without each needing its own
 * notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Reporter.Formatting.ReporterCalibration;
using Reporter.ReporterCalibration.Models;
using core = Torsano.Elan.CommandClient;

namespace Reporter.ReporterCalibration.ViewModels
{
    /// <summary>
    /// One calibration curve as the calibration panel shows it: the standards' points, the fitted
    /// line, the apparent curves and the statistics. The single view is bound to one instance that
    /// follows the live calibration and the clicked cells; each multi-view tile gets its own.
    /// </summary>
    public class ReporterCalibrationViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// One shared empty list stands in for missing data, so the point fields are never null and
        /// Count and Where can be called without checks.
        /// </summary>
        private static readonly List<CalibrationDataPoint> NoPoints = new List<CalibrationDataPoint>();

        /// <summary>
        /// Set only by AttachController; instances built straight from data never touch it.
        /// </summary>
        private ReporterController _reporterController;
        private CalibrationStatistics _statistics = new CalibrationStatistics();
        /// <summary>
        /// Measured and adjusted points are paired by index in ApparentCurves, so both lists are
        /// expected in the same standard order.
        /// </summary>
        private List<CalibrationDataPoint> _calibrationPoints = NoPoints;
        private List<CalibrationDataPoint> _calibrationLinePoints = NoPoints;
        private List<CalibrationDataPoint> _calibrationAdjustedPoints = NoPoints;

        /// <summary>
        /// Starts with no points, so HasCurve is false and the statistic strings are empty until
        /// data is stored.
        /// </summary>
        public ReporterCalibrationViewModel()
        {
        }

        public ReporterCalibrationViewModel(bool methodHasInternalStd, bool isStdAdditionMethod,
            List<CalibrationDataPoint> calibrationPoints, List<CalibrationDataPoint> calibrationLinePoints,
            List<CalibrationDataPoint> calibrationAdjustedPoints, string analyteName, string concentrationUnits,
            string measurementUnits, double correlationCoefficient, double slope, double intercept,
            double backgroundEquivalentConcentration, double detectionLimit)
        {
            // No handler can be subscribed yet, so the notification raised inside StoreData
            // reaches nobody here.
            StoreData(methodHasInternalStd, isStdAdditionMethod, calibrationPoints, calibrationLinePoints,
                calibrationAdjustedPoints, analyteName, concentrationUnits, measurementUnits, correlationCoefficient,
                slope, intercept, backgroundEquivalentConcentration, detectionLimit);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The standards' points as measured.</summary>
        public List<CalibrationDataPoint> CalibrationPoints { get { return _calibrationPoints; } }

        /// <summary>The two end points of the fitted line.</summary>
        public List<CalibrationDataPoint> CalibrationLinePoints { get { return _calibrationLinePoints; } }

        /// <summary>The measured points whose intensity is a detector shutdown marker.</summary>
        public List<CalibrationDataPoint> ShutdownPoints
        {
            // Builds a new list on every read by filtering the measured points through the
            // shutdown test.
            get { return _calibrationPoints.Where(p => HelperValueInShutdown.ValueInShutdown(p.Intensity)).ToList(); }
        }

        /// <summary>The highest shutdown intensity among the points, NaN when none is in shutdown.</summary>
        public double ShutdownIntensity
        {
            // The empty case is checked first because Max on an empty sequence throws
            // InvalidOperationException.
            get { return ShutdownPoints.Count == 0 ? double.NaN : ShutdownPoints.Max(p => p.Intensity); }
        }

        public bool MethodHasInternalStandard { get { return _statistics.MethodHasInternalStandard; } }

        public string AnalyteName { get { return _statistics.CalibrationAnalyte; } }

        public string ConcentrationUnits { get { return _statistics.CalibrationUnits; } }

        public string MeasurementUnits { get { return _statistics.MeasurementUnits; } }

        /// <summary>
        /// Hidden whenever there are no measured points, whatever the statistics hold.
        /// </summary>
        public string LineEquation { get { return HasCurve ? _statistics.LineEquation : ""; } }

        public string CorrelationCoefficient
        {
            // Four decimals in the current culture, so 0.99876 becomes "0.9988", or "0,9988" where
            // a comma is the decimal separator.
            get { return HasCurve ? _statistics.CorrelationCoefficient.ToString("F4", CultureInfo.CurrentCulture) : ""; }
        }

        public string BackgroundEquivalentConcentration
        {
            get { return HasCurve ? Scientific(_statistics.BackgroundEquivalentConcentration) : ""; }
        }

        public string DetectionLimit
        {
            get { return HasCurve ? Scientific(_statistics.DetectionLimit) : ""; }
        }

        /// <summary>
        /// Only the measured points decide this; line or adjusted points alone do not count as a
        /// curve.
        /// </summary>
        private bool HasCurve { get { return _calibrationPoints.Count > 0; } }

        /// <summary>
        /// The single view follows the live calibration: after each injection and each selected
        /// calibration cell it shows the most recent calibration of the selected column, as the
        /// calibration table does. The out value tells the table that its parent view is attached.
        /// </summary>
        public void AttachController(ReporterController reporterController, out bool parentViewAttached)
        {
            // Both events feed the same handler, so an injection and a clicked cell refresh the
            // view in the same way.
            _reporterController = reporterController;
            _reporterController.AfterInjectionUpdateLiveCalibration += UpdateLiveCalibration;
            _reporterController.SelectCalibrationCell += UpdateLiveCalibration;
            parentViewAttached = true;
        }

        /// <summary>
        /// The event argument carries the column index that the helper checks before anything is
        /// read.
        /// </summary>
        private void UpdateLiveCalibration(core.IntEventArgs lastAnalyteColumnIndex)
        {
            List<CalibrationDataPoint> calibrationPoints;
            // When the helper declines, nothing is stored and the view keeps showing its previous
            // curve.
            if (!CalibrationLiveUpdateHelper.ProceedWithLiveCalibration(lastAnalyteColumnIndex.Value, _reporterController,
                _reporterController.GetMostRecentCalibrationPoints, out calibrationPoints))
            {
                return;
            }

            // Column and table are read once, so every getter below queries the same calibration.
            var column = _reporterController.SelectedLiveCalibrationColumn;
            var table = _reporterController.SelectedTableType.ToString();
            StoreData(_reporterController.GetMostRecentMethodHasInternalStd(column, table),
                _reporterController.GetMostRecentIsMethodTypeStdAddition(column, table),
                calibrationPoints,
                _reporterController.GetMostRecentCalibrationLineEndPoints(column, table),
                _reporterController.GetMostRecentCalibrationAdjustedPoints(column, table),
                _reporterController.GetMostRecentCalibrationAnalyte(column, table),
                _reporterController.GetMostRecentCalibrationUnits(column, table),
                _reporterController.GetMostRecentMeasurementUnits(column, table),
                _reporterController.GetMostRecentCorrelationCoefficient(column, table),
                _reporterController.GetMostRecentCalibrationSlope(column, table),
                _reporterController.GetMostRecentCalibrationIntercept(column, table),
                _reporterController.GetMostRecentBackgroundEquivalentConcentration(column, table),
                _reporterController.GetMostRecentDetectionLimit(column, table));
        }

        /// <summary>
        /// Replaces the whole state in one step and notifies once, so bindings never see lists from
        /// one calibration mixed with statistics from another.
        /// </summary>
        public void StoreData(bool methodHasInternalStd, bool isStdAdditionMethod,
            List<CalibrationDataPoint> calibrationPoints, List<CalibrationDataPoint> calibrationLinePoints,
            List<CalibrationDataPoint> calibrationAdjustedPoints, string analyteName, string concentrationUnits,
            string measurementUnits, double correlationCoefficient, double slope, double intercept,
            double backgroundEquivalentConcentration, double detectionLimit)
        {
            // Null lists fall back to the shared empty list, which keeps the never-null rule of
            // the fields.
            _calibrationPoints = calibrationPoints ?? NoPoints;
            _calibrationLinePoints = calibrationLinePoints ?? NoPoints;
            _calibrationAdjustedPoints = calibrationAdjustedPoints ?? NoPoints;
            // A fresh statistics object is built rather than updating the old one; null text
            // becomes an empty string.
            _statistics = new CalibrationStatistics
            {
                MethodHasInternalStandard = methodHasInternalStd,
                CalibrationAnalyte = analyteName ?? "",
                CalibrationUnits = concentrationUnits ?? "",
                MeasurementUnits = measurementUnits ?? "",
                CorrelationCoefficient = correlationCoefficient,
                Slope = slope,
                Intercept = intercept,
                BackgroundEquivalentConcentration = backgroundEquivalentConcentration,
                DetectionLimit = detectionLimit
            };
            NotifyAllChanged();
        }

        /// <summary>
        /// Brings the instance back to its constructed empty state; HasCurve turns false, so the
        /// statistic strings show as empty.
        /// </summary>
        public void ClearData()
        {
            _calibrationPoints = NoPoints;
            _calibrationLinePoints = NoPoints;
            _calibrationAdjustedPoints = NoPoints;
            _statistics = new CalibrationStatistics();
            NotifyAllChanged();
        }

        /// <summary>
        /// With an internal standard, each standard whose adjusted point differs from the measured
        /// one has an apparent curve: the segment from the measured (apparent) point to its
        /// internal-standard corrected point. Without one there are none.
        /// </summary>
        public int GetNumberApparentCurvePoints()
        {
            return ApparentCurves().Count;
        }

        public List<CalibrationDataPoint> GetApparentCurvePoints(int index)
        {
            return ApparentCurves()[index];
        }

        /// <summary>
        /// Rebuilt on each call, so GetNumberApparentCurvePoints and GetApparentCurvePoints each
        /// run this loop and an index past the count throws ArgumentOutOfRangeException.
        /// </summary>
        private List<List<CalibrationDataPoint>> ApparentCurves()
        {
            var curves = new List<List<CalibrationDataPoint>>();
            if (!MethodHasInternalStandard)
            {
                return curves;
            }

            // Only indexes present in both lists are paired: 5 measured and 3 adjusted points give
            // at most 3 curves.
            var count = Math.Min(_calibrationPoints.Count, _calibrationAdjustedPoints.Count);
            for (var i = 0; i < count; i++)
            {
                var measured = _calibrationPoints[i];
                var adjusted = _calibrationAdjustedPoints[i];
                // A pair is skipped when either intensity is NaN, the measured intensity is a
                // shutdown value, or both points coincide; with measured (1, 1000) and adjusted
                // (1, 950) one curve is added, with adjusted (1, 1000) none.
                if (double.IsNaN(measured.Intensity) || double.IsNaN(adjusted.Intensity)
                    || HelperValueInShutdown.ValueInShutdown(measured.Intensity)
                    || (measured.Intensity == adjusted.Intensity && measured.Concentration == adjusted.Concentration))
                {
                    continue;
                }

                // New point objects are made so the curve lists share no instances with the stored
                // point lists.
                curves.Add(new List<CalibrationDataPoint>
                {
                    new CalibrationDataPoint(measured.Concentration, measured.Intensity),
                    new CalibrationDataPoint(adjusted.Concentration, adjusted.Intensity)
                });
            }

            return curves;
        }

        /// <summary>
        /// A new formatter is created per call; it is used for the background equivalent
        /// concentration and the detection limit.
        /// </summary>
        private static string Scientific(double value)
        {
            return string.Format(new CalibViewScientificDisplayFormatter(), "{0}", value);
        }

        /// <summary>
        /// One notification for all properties replaces a separate event per property, which the
        /// many computed getters would otherwise need.
        /// </summary>
        private void NotifyAllChanged()
        {
            if (PropertyChanged != null)
            {
                // An empty name tells the bindings that every property changed.
                PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
            }
        }
    }
}
