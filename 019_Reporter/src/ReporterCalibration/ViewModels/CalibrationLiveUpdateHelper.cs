/*
 * Decides whether live calibration can run and fetches its points. If the controller has no live
 * column selected, one is found through GetMostRecentCalibrationPoints and written back to the
 * controller. The caller's delegate is then asked for points for that column and the selected
 * table type. ProceedWithLiveCalibration is the entry point and returns true only when a non-empty
 * point list comes back.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Reporter.Formatting;
using Torsano.Elan.CommandClient;

namespace Reporter.ReporterCalibration.ViewModels
{
    public static class CalibrationLiveUpdateHelper
    {
        public delegate List<CalibrationDataPoint> GetCalibrationDataPointsDelegate(string columnCaption, string tableName);

        /// <summary>
        /// The caption starts empty so it is set on every path, including a null controller; after
        /// the call it holds whatever column the controller reports. The result is true only for a
        /// non-null, non-empty point list.
        /// </summary>
        public static bool FindFirstNonInternalStdColumnWithCalib(out string selectedLiveCalibColumnCaption, ReporterController reporterController)
        {
            selectedLiveCalibColumnCaption = "";
            if (reporterController == null)
            {
                return false;
            }
            var calibrationPoints = reporterController.GetMostRecentCalibrationPoints(out selectedLiveCalibColumnCaption, reporterController.SelectedTableType.ToString());
            if (calibrationPoints == null || calibrationPoints.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This returns false if the conditions for Live Calibration to proceed are not met:
        /// A column must already be selected, or one with calibration points must be found.
        ///</summary>
        public static bool SelectedIndexValid(int lastAnalyteColumnIndex, ReporterController reporterController)
        {
            // The outcome rests only on the controller's live column; lastAnalyteColumnIndex does
            // not affect it.
            if (!IsLiveColumnInitialized(reporterController))
            {
                return false;
            }
            return true;
        }

        private static bool IsLiveColumnInitialized(ReporterController reporterController)
        {
            // An already selected caption is kept as is; only an empty or null one starts the
            // search.
            var selectedLiveCalibrationColumnCaption = reporterController.SelectedLiveCalibrationColumn;
            if (string.IsNullOrEmpty(selectedLiveCalibrationColumnCaption))
            {
                if (!FindFirstNonInternalStdColumnWithCalib(out selectedLiveCalibrationColumnCaption, reporterController))
                {
                    return false;
                }
                // Stores the found column on the controller, so later calls skip the search.
                reporterController.SelectedLiveCalibrationColumn = selectedLiveCalibrationColumnCaption;
            }
            return true;
        }

        /// <summary>
        /// Dereferences the list directly, so callers must check for null first, as
        /// ProceedWithLiveCalibration does.
        /// </summary>
        public static bool NoCalibrationPoints(List<CalibrationDataPoint> calibrationDataPoints)
        {
            return calibrationDataPoints.Count == 0;
        }

        public static bool ProceedWithLiveCalibration(int lastAnalyteColumnIndex,
            ReporterController reporterController, GetCalibrationDataPointsDelegate  getCalibrationDataPointsDelegate, 
            out List<CalibrationDataPoint> dataPoints)
        {
            dataPoints = null;
            // The column must be resolved first because the delegate receives the controller's
            // selected caption, which may be set only by this check.
            if (!SelectedIndexValid(lastAnalyteColumnIndex, reporterController))
            {
                return false;
            }
            dataPoints = getCalibrationDataPointsDelegate(reporterController.SelectedLiveCalibrationColumn,
                reporterController.SelectedTableType.ToString());
            if(dataPoints == null)
            {
                return false;
            }
            // dataPoints can be a non-null empty list even when this returns false.
            return !NoCalibrationPoints(dataPoints);
        }
    }
}
