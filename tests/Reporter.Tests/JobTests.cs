/*
 * Drives the reporter with samples read from an XML file over two methods. It checks that every
 * table kind gets one table per method, with the RSD child tables, QC tables and internal-standard
 * recovery graph filled. A second test checks that a truncated or missing samples file yields an
 * empty sample list rather than an exception.
 */
using System.Data;
using System.IO;
using System.Linq;
using Reporter;
using Xunit;

namespace Reporter.Tests
{
    /// <summary>One test a job of the reporter engine, driven as the host drives ReporterController.</summary>
    public class JobTests
    {
        private const string Intensities1 = "Reporter.IntensitiesTableRelationsBuilder1";

        [Fact]
        public void SamplesFileOverTwoMethodsFillsEveryTableWithItsRsdChild()
        {
            using (var host = new Host())
            {
                // The file name is relative, so it is read from the test's working directory.
                var samples = ReporterXmlSerializer.Deserialize("reporter-samples.xml");
                foreach (var sample in samples)
                {
                    host.Controller.InjectData(sample);
                }

                var grid = host.Controller.GridDataSource;
                foreach (var kind in new[] { "Intensities", "NetIntensities", "Concentrations", "UnfactoredConcentrations" })
                {
                    // Every table kind gets the same row counts: eight rows for the first method
                    // and two for the second.
                    Assert.Equal(8, grid.Tables["Reporter." + kind + "TableRelationsBuilder1"].Rows.Count);
                    Assert.Equal(2, grid.Tables["Reporter." + kind + "TableRelationsBuilder2"].Rows.Count);
                }
                // The RSD child table's name is the RSD builder's name followed by the parent
                // table's name.
                Assert.Equal(8, grid.Tables["Reporter.IntensityRsdTableBuilder1" + Intensities1].Rows.Count);
                // River water (row 4): Pb raw intensity and RSD, concentration; Li is the internal
                // standard: 36000 against the blank's 40000 is a 90 % recovery.
                Assert.Equal("Cu 63\nKED He\n(cps)", Host.Caption(grid.Tables[Intensities1], "Cu 63"));
                Assert.Equal(12150.0, Host.Column(grid.Tables[Intensities1], "Pb 208")[3]);
                Assert.Equal(2.5, grid.Tables["Reporter.IntensityRsdTableBuilder1" + Intensities1].Rows[3][SampleTableDefinitions.RsdAnalyteDataColumn]);
                Assert.Equal(2.4, Host.Column(grid.Tables["Reporter.ConcentrationsTableRelationsBuilder1"], "Pb 208")[3]);
                Assert.Equal(0.9, (double)Host.Column(grid.Tables["Reporter.ConcentrationsTableRelationsBuilder1"], "Li 7")[3], 6);
                // Row 3 of the graph data lines up with row 3 of the grid; its first column holds
                // the recovery in percent, where the Li concentration column holds it as the ratio
                // 0.9.
                Assert.Equal(90.0, (double)host.Controller.GraphLineSource.Data.Rows[3][0], 6);

                var qc = host.Controller.QcDataSource;
                // The QC standard table shows Pb's 5.02 on its first row; the spike table holds
                // two rows, while the duplicate and dilution tables hold one each.
                Assert.Equal(5.02, Host.Column(qc.Tables["Reporter.QcStd1TableRelationsBuilder1"], "Pb 208")[0]);
                Assert.Equal(2, qc.Tables["Reporter.QcSpike1"].Rows.Count);
                Assert.Single(qc.Tables["Reporter.QcDuplicate1"].Rows.Cast<DataRow>());
                Assert.Single(qc.Tables["Reporter.QcDilution1"].Rows.Cast<DataRow>());
            }
        }

        [Fact]
        public void UnreadableSamplesFileGivesNoSamples()
        {
            // GetTempFileName creates the file, so the finally block deletes it whatever the
            // asserts do.
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "<ReporterDataType><Sample>");
                // Unclosed XML gives an empty result, and so does a path that does not exist.
                Assert.Empty(ReporterXmlSerializer.Deserialize(file));
                Assert.Empty(ReporterXmlSerializer.Deserialize(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
