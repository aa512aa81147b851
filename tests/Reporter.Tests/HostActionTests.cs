/*
 * Exercises what the host does after samples are injected: a sign-off on a QC spike row, sorting
 * the analyte columns by mass and by mode, and clearing the reporter. The sign-off and clearing
 * tests reuse the six-sample QC run from QcJobTests. In the first intensities table, that run's
 * rows are the blank, QC standard, lake, spike, dilution and duplicate.
 */
using System.Data;
using System.Linq;
using Reporter;
using Xunit;

namespace Reporter.Tests
{
    /// <summary>What the host does after the samples are in: sign-offs, sorting, clearing.</summary>
    public class HostActionTests
    {
        /// <summary>
        /// Skips the fixed sample columns before SampleTableDefinitions.AnalyteDataColumn and keeps
        /// the first caption line, the analyte and mass, so "Cu 63\nKED He\n(cps)" becomes "Cu 63".
        /// </summary>
        private static string[] AnalyteCaptions(DataTable table)
        {
            return table.Columns.Cast<DataColumn>().Skip(SampleTableDefinitions.AnalyteDataColumn).Select(c => c.Caption.Split('\n')[0]).ToArray();
        }

        [Fact]
        public void SignOffUpdatesTheSampleRowsAndItsQcRow()
        {
            using (var host = new Host())
            {
                QcJobTests.InjectQcRun(host.Controller);
                var table = host.Controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder1"];
                // The spike is row index 4, the fourth row of its table.
                host.Controller.UpdateSampleData(new SampleDataModel
                {
                    DataTableName = table.TableName, SampleIndex = 3, QCParentIndex = "4", ReviewedBy = "Alice", ApprovalStatus = "Approved"
                });

                // The sign-off lands on the spike's row in each of the four kinds of table, not
                // only in the table named in the update.
                foreach (var kind in new[] { "Intensities", "NetIntensities", "Concentrations", "UnfactoredConcentrations" })
                {
                    var row = host.Controller.GridDataSource.Tables["Reporter." + kind + "TableRelationsBuilder1"].Rows[3];
                    Assert.Equal("Alice", row[SampleTableDefinitions.ReviewedByColumn]);
                    Assert.Equal("Approved", row[SampleTableDefinitions.ApprovalStatusColumn]);
                }
                // The lake, the spike's parent at Rows[2], keeps its own reviewer.
                Assert.NotEqual("Alice", table.Rows[2][SampleTableDefinitions.ReviewedByColumn]);
                // The QC sign-off is looked up by the spike's row index number, 4.
                Assert.Equal("Alice", host.Controller.GetQCSignoffFromSampleRow(4));
                Assert.True(host.Controller.IsReporterUpdated);
            }
        }

        [Fact]
        public void SortingByMassAndByModeReordersTheAnalyteColumnsWithTheirValues()
        {
            using (var host = new Host())
            {
                const string order = "Std;KED He";
                // With order values 0, 1 and 2 the columns start as Pb, Cu, Li; only Cu is in the
                // KED He environment, and all three carry the environment order "Std;KED He".
                host.Controller.InjectData(Host.Sample("Rock", "Sort.mth",
                    Host.Analyte("Pb", 208, 2080, acqEnvOrder: order),
                    Host.Analyte("Cu", 63, 630, ModeType.ModeKed, "KED He", 1, order),
                    Host.Analyte("Li", 7, 70, order: 2, acqEnvOrder: order)));
                var table = host.Controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder1"];
                Assert.Equal(new[] { "Pb 208", "Cu 63", "Li 7" }, AnalyteCaptions(table));

                host.Controller.SortReporter(SortOrder.MassAscending);
                Assert.Equal(new[] { "Li 7", "Cu 63", "Pb 208" }, AnalyteCaptions(table));
                // Values move with their column: Pb's raw 2080 is still found under Pb 208 after
                // the reorder.
                Assert.Equal(2080.0, Host.Column(table, "Pb 208")[0]);

                // By mode: the method's acquisition environments in their order (Std before KED He), then mass.
                host.Controller.SortReporter(SortOrder.Mode);
                // Li 7 and Pb 208 are in Std and come first, by mass; Cu 63, in KED He, goes last
                // even though its mass is lower than Pb's.
                Assert.Equal(new[] { "Li 7", "Pb 208", "Cu 63" }, AnalyteCaptions(table));
                Assert.Equal(630.0, Host.Column(table, "Cu 63")[0]);
            }
        }

        [Fact]
        public void ClearingEmptiesTheReporterAndRestartsTheRowIndex()
        {
            using (var host = new Host())
            {
                QcJobTests.InjectQcRun(host.Controller);
                // The table type chosen before clearing is expected to survive it.
                host.Controller.SelectTableType(SampleReporterTableType.Concentrations);
                host.Controller.ClearReporter();

                // After clearing, each data set keeps a single table and the graph line has no
                // rows.
                Assert.Single(host.Controller.GridDataSource.Tables.Cast<DataTable>());
                Assert.Single(host.Controller.QcDataSource.Tables.Cast<DataTable>());
                Assert.Equal(0, host.Controller.GraphLineSource.Data.Rows.Count);
                Assert.Equal(SampleReporterTableType.Concentrations, host.Controller.SelectedTableType);

                host.Controller.InjectData(Host.Sample("After", "Qc.mth", Host.Analyte("Cu", 63, 150)));
                // Row index numbering restarts at 1 rather than continuing after the six QC rows.
                Assert.Equal(1, host.Controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder1"].Rows[0][SampleTableDefinitions.RowIndexNumberColumn]);
            }
        }
    }
}
