/*
 * Beyond the calibration panel and the Advanced dialog, these tests check the marking of
 * pulse-shutdown points, the short scientific format of the calibration view and the width and
 * decimal rules of the grid formatters. The calibration tests inject a blank and a standard whose
 * measured Cu points differ from the internal-standard-adjusted ones, which gives the view model
 * apparent curves to count. The settings test writes Reporter.xml in the working directory and
 * leaves that file as it found it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Reporter;
using Reporter.Formatting.ReporterCalibration;
using Reporter.ReporterCalibration.ViewModels;
using Xunit;

namespace Reporter.Tests
{
    /// <summary>
    /// The screens' logic that Mono loads: the calibration panel's view model as ReporterControl feeds
    /// it from the controller's calibration queries, the Advanced dialog's settings, and the number
    /// rules of the grids and the calibration view. ReporterControl itself (WPF-typed fields) does not
    /// load here.
    /// </summary>
    public class ScreenJobTests
    {
        private const string Table = "Intensities";

        /// <summary>A blank and the last standard of an internal-standard method; the standard's Cu points are adjusted by the internal standard.</summary>
        private static string InjectCalibration(ReporterController controller)
        {
            // Starts null and is set only after both samples are in, when the Cu column exists.
            string caption = null;
            foreach (var isBlank in new[] { true, false })
            {
                // Blank raw 300 gives a net of 200 through Host.Analyte, the same as
                // BlankIntensity; the standard's 10100 gives a net of 10000.
                var cu = Host.Analyte("Cu", 63, isBlank ? 300 : 10100);
                cu.Slope = 1000;
                cu.Intercept = 50;
                cu.CorrelationCoefficient = 0.9995;
                cu.BlankIntensity = 200;
                cu.CalibrationAnalyteName = "Cu";
                cu.CalibrationUnits = "ppb";
                // Measured points (0, 60) and (10, 9000) differ from the adjusted (0, 50) and (10,
                // 10050), so both points have an apparent curve.
                cu.CalibrationPoints = new List<CalibrationDataPoint> { new CalibrationDataPoint(0, 60), new CalibrationDataPoint(10, 9000) };
                cu.CalibrationAdjustedPoints = new List<CalibrationDataPoint> { new CalibrationDataPoint(0, 50), new CalibrationDataPoint(10, 10050) };
                cu.CalibrationLinePoints = new List<CalibrationDataPoint> { new CalibrationDataPoint(0, 50), new CalibrationDataPoint(10, 10050) };
                var internalStandard = Host.Analyte("In", 115, 40000, order: 1);
                internalStandard.IsInternalStandard = true;
                internalStandard.InternalStandardIntensity = 40000;
                var sample = Host.Sample(isBlank ? "Blank" : "Std 1", "Metals.mth", cu, internalStandard);
                sample.IsBlank = isBlank;
                sample.IsCalibrationStandard = !isBlank;
                sample.IsLastCalibrationStandard = !isBlank;
                sample.IsMethodContainingInternalStandard = true;
                controller.InjectData(sample);
            }
            caption = Host.Caption(controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder1"], "Cu 63");
            return caption;
        }

        [Fact]
        public void CalibrationPanelShowsTheLiveCalibrationThenTheClickedCellAndTheFullSizeTiles()
        {
            using (var host = new Host())
            {
                var controller = host.Controller;
                var cu = InjectCalibration(controller);
                var tableName = controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder1"].TableName;

                // ReporterControl.AttachController: the single view model follows the live calibration.
                var single = new ReporterCalibrationViewModel();
                bool parentAttached;
                // The view model is attached before the panel event is raised, and the asserts
                // below read the live calibration it then holds.
                single.AttachController(controller, out parentAttached);
                controller.SetEventDisplayCalibrationPanel(0);
                Assert.True(parentAttached);
                Assert.Equal(cu, controller.SelectedLiveCalibrationColumn);
                Assert.Equal("Cu", single.AnalyteName);
                Assert.Equal("ppb", single.ConcentrationUnits);
                // The equation is built from slope 1000 and intercept 50, and the correlation is
                // shown as text.
                Assert.Equal("y = 1000x + 50", single.LineEquation);
                Assert.Equal("0.9995", single.CorrelationCoefficient);
                Assert.Equal(2, single.CalibrationPoints.Count);

                // A click on the standard's cell (row 2): the cell's calibration queries, as UpdateSingleCalibrationViewModel passes them.
                single.StoreData(controller.GetMethodHasInternalStd(2, cu, tableName), controller.GetIsMethodTypeStdAddition(2, cu, tableName),
                    controller.GetCalibrationPoints(2, cu, tableName), controller.GetCalibrationLinePoints(2, cu, tableName),
                    controller.GetCalibrationAdjustedPoints(2, cu, tableName), controller.GetCalibrationAnalyte(2, cu, tableName),
                    controller.GetCalibrationUnits(2, cu, tableName), controller.GetMeasurementUnits(2, cu, tableName),
                    controller.GetCorrelationCoefficient(2, cu, tableName), controller.GetCalibrationSlope(2, cu, tableName),
                    controller.GetCalibrationIntercept(2, cu, tableName), controller.GetBackgroundEquivalentConcentration(2, cu, tableName),
                    controller.GetDetectionLimit(2, cu, tableName));
                Assert.True(single.MethodHasInternalStandard);
                Assert.Equal(controller.GetMeasurementUnits(2, cu, tableName), single.MeasurementUnits);
                // Each standard moved by the internal standard has an apparent curve: measured point to adjusted point.
                Assert.Equal(2, single.GetNumberApparentCurvePoints());
                // Index 1 is the second standard: its apparent curve runs from the measured 9000
                // to the adjusted 10050.
                Assert.Equal(new[] { 9000.0, 10050.0 }, single.GetApparentCurvePoints(1).Select(p => p.Intensity));
                // No point sits at AnalyteData.PulseShutDownValue, so the shutdown intensity is
                // NaN.
                Assert.True(double.IsNaN(single.ShutdownIntensity));

                // Full size: one tile a calibrated analyte of the row, internal standards left out (OpenAllCalibrations).
                var tiles = controller.GetAllCalibrationsCaptionsForTable(2, tableName)
                    .Where(c => !controller.GetIsInternalStandard(2, c, tableName))
                    .Select(c => new ReporterCalibrationViewModel(controller.GetMethodHasInternalStd(2, c, tableName), controller.GetIsMethodTypeStdAddition(2, c, tableName),
                        controller.GetCalibrationPoints(2, c, tableName), controller.GetCalibrationLinePoints(2, c, tableName),
                        controller.GetCalibrationAdjustedPoints(2, c, tableName), controller.GetCalibrationAnalyte(2, c, tableName),
                        controller.GetCalibrationUnits(2, c, tableName), controller.GetMeasurementUnits(2, c, tableName),
                        controller.GetCorrelationCoefficient(2, c, tableName), controller.GetCalibrationSlope(2, c, tableName),
                        controller.GetCalibrationIntercept(2, c, tableName), controller.GetBackgroundEquivalentConcentration(2, c, tableName),
                        controller.GetDetectionLimit(2, c, tableName)))
                    .ToList();
                Assert.Equal(new[] { "Cu" }, tiles.Select(t => t.AnalyteName));

                // Clear: the panel is emptied.
                single.ClearData();
                Assert.Equal("", single.LineEquation);
                Assert.Equal(0, single.GetNumberApparentCurvePoints());
            }
        }

        [Fact]
        public void ShutdownPointsAreMarkedAndGetNoApparentCurve()
        {
            var shutdown = AnalyteData.PulseShutDownValue;
            // The second measured point is the pulse-shutdown value, while its adjusted point is
            // an ordinary 9000.
            var points = new List<CalibrationDataPoint> { new CalibrationDataPoint(0, 50), new CalibrationDataPoint(10, shutdown) };
            var adjusted = new List<CalibrationDataPoint> { new CalibrationDataPoint(0, 40), new CalibrationDataPoint(10, 9000) };
            var model = new ReporterCalibrationViewModel(true, false, points, points, adjusted, "Pb", "ppb", "cps", 0.99, 900, 40, 0.001, 0.0002);

            Assert.Equal(shutdown, model.ShutdownIntensity);
            Assert.Single(model.ShutdownPoints);
            // Only the first point, (0, 50) to (0, 40), has an apparent curve; the shutdown point
            // gets none.
            Assert.Equal(1, model.GetNumberApparentCurvePoints());
            // 0.001 shows as "1.0e-3": one decimal in the mantissa and no zero padding in the
            // exponent.
            Assert.Equal("1.0e-3", model.BackgroundEquivalentConcentration);
        }

        [Fact]
        public void CalibrationViewNumbersUseShortScientificNotation()
        {
            var formatter = new CalibViewScientificDisplayFormatter();
            // 12345 rounds to the one-decimal mantissa 1.2 with exponent 4; 5 still gets e0, while
            // zero is a plain "0" and a non-numeric argument formats to an empty string.
            Assert.Equal("1.2e4", string.Format(formatter, "{0}", 12345.0));
            Assert.Equal("2.5e-4", string.Format(formatter, "{0}", 0.00025));
            Assert.Equal("5.0e0", string.Format(formatter, "{0}", 5.0));
            Assert.Equal("0", string.Format(formatter, "{0}", 0.0));
            Assert.Equal("", string.Format(formatter, "{0}", "text"));
        }

        [Fact]
        public void GridCellsAreFormattedByWidthAndDecimals()
        {
            // ReporterControl.MaxCharacters is 10.
            var grid = new GridFormatter(10, 3);
            // With width 10 and 3 decimals, 12.3456 shows as 12.346 within the width; 123456789 at
            // 3 decimals would need 13 characters and 0.0001 would show as 0.000, and both get
            // scientific format. double.MaxValue gets the quoted literal "S".
            Assert.Equal("0.000", grid.GetFormat(12.3456));
            Assert.Equal("0.000E+0", grid.GetFormat(123456789.0));
            Assert.Equal("0.000E+0", grid.GetFormat(0.0001));
            Assert.Equal("\"S\"", grid.GetFormat(double.MaxValue));
            // The RSD formatter gives a percent pattern for a value that the plain formatter shows
            // in scientific notation.
            Assert.Equal("0.000%", new RsdGridFormatter(10, 3).GetFormat(123456789.0));
        }

        [Fact]
        public void AdvancedDialogShowsTheSettingsAndTheAppliedOnesAreSavedInReporterXml()
        {
            var settingsFile = "Reporter.xml";
            // Keeps the bytes of any existing Reporter.xml, or null when there is none, so the
            // finally block can put the working directory back as it was.
            var saved = File.Exists(settingsFile) ? File.ReadAllBytes(settingsFile) : null;
            try
            {
                using (var host = new Host())
                {
                    var settings = new ReporterPersistenceType { CurrentSortOrder = (int)SortOrder.MassAscending, ConcentrationDecimalPlaces = 4, RsdDecimalPlaces = 1, DisplayQcColumn = true };
                    using (var dialog = new AdvancedDialog(settings, host.Controller))
                    {
                        // The dialog shows the settings it was given.
                        Assert.Equal((int)SortOrder.MassAscending, dialog.CurrentSortOrder);
                        Assert.Equal(4, dialog.ConcentrationDecimalPlaces);
                        Assert.Equal(1, dialog.RsdDecimalPlaces);
                        Assert.True(dialog.DisplayQcColumn);

                        // ReporterControl.DisplayAdvancedDialog, then SaveSettings.
                        var applied = new ReporterPersistenceType
                        {
                            ConcentrationDecimalPlaces = dialog.ConcentrationDecimalPlaces,
                            RsdDecimalPlaces = dialog.RsdDecimalPlaces,
                            DisplayQcColumn = dialog.DisplayQcColumn,
                            CurrentSortOrder = dialog.CurrentSortOrder,
                        };
                        Assert.True(new ReporterXmlWriter().Write(applied));
                    }

                    ReporterPersistenceType read;
                    // A fresh writer reads the file back; sort order, concentration decimals and
                    // the QC column flag survive the round trip.
                    new ReporterXmlWriter().Read(out read);
                    Assert.Equal((int)SortOrder.MassAscending, read.CurrentSortOrder);
                    Assert.Equal(4, read.ConcentrationDecimalPlaces);
                    Assert.True(read.DisplayQcColumn);
                }
            }
            finally
            {
                // Deletes the file the test created when none was there before; otherwise writes
                // back the saved bytes.
                if (saved == null)
                {
                    File.Delete(settingsFile);
                }
                else
                {
                    File.WriteAllBytes(settingsFile, saved);
                }
            }
        }
    }
}
