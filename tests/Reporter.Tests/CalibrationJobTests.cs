/*
 * Checks the controller's calibration queries on two methods injected into one controller, one
 * with an internal standard and one without. InjectCalibration feeds each method a blank and then
 * a last calibration standard, and the controller adds a calibration curve row after the standard.
 * Each method's table therefore gets three rows, while the row index numbers run on across both
 * tables. The queries find a cell by row index, column caption and table name; after
 * ClearCalibration the second method is injected again.
 */
using System.Collections.Generic;
using System.Linq;
using Reporter;
using Xunit;

namespace Reporter.Tests
{
    public class CalibrationJobTests
    {
        /// <summary>A blank and the last calibration standard of a method, each carrying the method's calibration.</summary>
        private static void InjectCalibration(ReporterController controller, string method, bool withInternalStandard, double blankNet, double blankSd)
        {
            // The blank is injected before the standard, which gives the row order blank,
            // standard, calibration row that the row indices below rely on.
            foreach (var isBlank in new[] { true, false })
            {
                // Host.Analyte sets NetIntensity to raw minus 100, so the blank's raw value of
                // blankNet + 100 gives a net intensity equal to blankNet, matching BlankIntensity
                // below; the standard's 10100 gives a net of 10000.
                var analytes = new List<AnalyteData> { Host.Analyte("Cu", 63, isBlank ? blankNet + 100 : 10100) };
                analytes[0].NetIntensitySD = isBlank ? blankSd : 50;
                analytes[0].Slope = 1000;
                analytes[0].Intercept = 50;
                analytes[0].CorrelationCoefficient = 0.9995;
                analytes[0].BlankIntensity = blankNet;
                analytes[0].CalibrationAnalyteName = "Cu";
                analytes[0].CalibrationUnits = "ppb";
                analytes[0].CalibrationPoints = new List<CalibrationDataPoint> { new CalibrationDataPoint(0, 50), new CalibrationDataPoint(10, 10050) };
                // Adjusted and line points are the same list as the measured points, so the curve
                // carries no internal-standard adjustment even when an internal standard is added.
                analytes[0].CalibrationAdjustedPoints = analytes[0].CalibrationPoints;
                analytes[0].CalibrationLinePoints = analytes[0].CalibrationPoints;
                if (withInternalStandard)
                {
                    // order: 1 places the internal standard's column after Cu.
                    var internalStandard = Host.Analyte("In", 115, 40000, order: 1);
                    internalStandard.IsInternalStandard = true;
                    internalStandard.InternalStandardIntensity = 40000;
                    analytes.Add(internalStandard);
                }
                var sample = Host.Sample(isBlank ? "Blank" : "Std 1", method, analytes.ToArray());
                sample.IsBlank = isBlank;
                sample.IsCalibrationStandard = !isBlank;
                sample.IsLastCalibrationStandard = !isBlank;
                sample.IsMethodContainingInternalStandard = withInternalStandard;
                controller.InjectData(sample);
            }
        }

        [Fact]
        public void CalibrationQueriesWithAndWithoutInternalStandard()
        {
            using (var host = new Host())
            {
                var controller = host.Controller;
                // With slope 1000, blank net 200 and blank SD 4 give BEC 0.2 and detection limit 3
                // x 4 / 1000 = 0.012; for the second method, 500 and 10 give 0.5 and 0.03.
                InjectCalibration(controller, "WithIs.mth", true, 200, 4);
                InjectCalibration(controller, "NoIs.mth", false, 500, 10);

                // Rows: blank 1, standard 2, its calibration row 3; then 4, 5 and 6 for the second method.
                var withIs = controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder1"];
                var noIs = controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder2"];
                Assert.Equal(new object[] { 1, 2, 3 }, withIs.Rows.Cast<System.Data.DataRow>().Select(r => r[SampleTableDefinitions.RowIndexNumberColumn]));
                Assert.Equal("Calibration Curve", withIs.Rows[2][SampleTableDefinitions.SampleIdColumn]);

                string cu = Host.Caption(withIs, "Cu 63");
                Assert.Equal(1000, controller.GetCalibrationSlope(2, cu, withIs.TableName));
                Assert.Equal(50, controller.GetCalibrationIntercept(2, cu, withIs.TableName));
                Assert.Equal(0.9995, controller.GetCorrelationCoefficient(2, cu, withIs.TableName));
                // BEC = blank net intensity / slope, detection limit = 3 x blank SD / slope.
                Assert.Equal(0.2, controller.GetBackgroundEquivalentConcentration(2, cu, withIs.TableName), 9);
                Assert.Equal(0.012, controller.GetDetectionLimit(2, cu, withIs.TableName), 9);
                Assert.Equal(new[] { 0.0, 10.0 }, controller.GetCalibrationPoints(2, cu, withIs.TableName).Select(p => p.Concentration));
                Assert.True(controller.GetMethodHasInternalStd(2, cu, withIs.TableName));
                // Row 3 is the calibration row added after the standard, and it carries Cu's
                // calibration; the internal standard's column at row 2 carries none.
                Assert.True(controller.CellHasCalibration(3, cu, withIs.TableName));
                Assert.False(controller.CellHasCalibration(2, Host.Caption(withIs, "In 115"), withIs.TableName));

                string cu2 = Host.Caption(noIs, "Cu 63");
                Assert.Equal(0.5, controller.GetBackgroundEquivalentConcentration(5, cu2, noIs.TableName), 9);
                Assert.Equal(0.03, controller.GetDetectionLimit(5, cu2, noIs.TableName), 9);
                Assert.False(controller.GetMethodHasInternalStd(5, cu2, noIs.TableName));
                // This query takes no row index and still returns the second method's slope of
                // 1000.
                Assert.Equal(1000, controller.GetMostRecentCalibrationSlope(cu2, noIs.TableName));

                // ClearCalibration leaves the rows in place: the second injection appends another
                // blank, standard and calibration row, so the table holds six.
                controller.ClearCalibration();
                InjectCalibration(controller, "NoIs.mth", false, 500, 10);
                Assert.Equal(6, noIs.Rows.Count);
            }
        }
    }
}
