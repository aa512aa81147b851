/*
 * Builds one QC run on a single method and checks that the QC tables receive it: a failed blank, a
 * failed QC standard, and a duplicate spike, dilution and duplicate of one sample. InjectQcRun is
 * shared with HostActionTests. It injects six samples in a fixed order, so in the first table they
 * take row indices 1 to 6. The spike, dilution and duplicate reach their parent through
 * ParentIndex 3, the lake's SampleIndex.
 */
using System.Data;
using System.Linq;
using Reporter;
using Xunit;

namespace Reporter.Tests
{
    public class QcJobTests
    {
        internal static void InjectQcRun(ReporterController controller)
        {
            // order: 1 puts Pb after Cu, so in every QC table the Cu column comes before Pb.
            var blank = Host.Sample("Blank", "Qc.mth", Host.Analyte("Cu", 63, 150), Host.Analyte("Pb", 208, 90, order: 1));
            blank.IsBlank = true;
            blank.QcData.QcType = QcType.Blank;
            blank.QcData.QcStatus = QcInjectedStatus.Failed;
            // Only Cu is marked as the failing analyte; Pb's blank SD of 3 carries no failure
            // type.
            blank.Analytes[0].QcFailureType = QcFailureType.BlankSd;
            blank.Analytes[0].BlankIntensitySD = 12;
            blank.Analytes[1].BlankIntensitySD = 3;

            var qcStd = Host.Sample("QC Std", "Qc.mth", Host.Analyte("Cu", 63, 25000), Host.Analyte("Pb", 208, 39000, order: 1));
            qcStd.QcData.QcType = QcType.QcStandard;
            qcStd.QcData.QcStatus = QcInjectedStatus.Failed;
            qcStd.Analytes[0].QcStdPercentRecovery = 101;
            // Pb's 130 % recovery is the one marked as failing; Cu's 101 has no failure type.
            qcStd.Analytes[1].QcStdPercentRecovery = 130;
            qcStd.Analytes[1].QcFailureType = QcFailureType.QcStdPercentRecovery;

            var lake = Host.Sample("Lake", "Qc.mth", Host.Analyte("Cu", 63, 5000), Host.Analyte("Pb", 208, 7000, order: 1));
            // The three QC samples below point at this index through ParentIndex.
            lake.SampleIndex = 3;

            // The spike keeps the sample ID "Lake"; the spike table shows it as "Lake 1 Dup 3"
            // instead.
            var spike = Host.Sample("Lake", "Qc.mth", Host.Analyte("Cu", 63, 15000), Host.Analyte("Pb", 208, 17000, order: 1));
            spike.QcData.QcType = QcType.DuplicateSpike;
            spike.ParentIndex = 3;
            spike.SpikeTableIndex = 1;
            spike.Analytes[0].SpikePercentDifference = 4.5;
            spike.Analytes[1].SpikePercentDifference = 6;

            var dilution = Host.Sample("Lake", "Qc.mth", Host.Analyte("Cu", 63, 1000), Host.Analyte("Pb", 208, 1400, order: 1));
            dilution.QcData.QcType = QcType.Dilution;
            dilution.ParentIndex = 3;
            dilution.DilutionFactor = 5;
            // Only Cu gets a dilution % difference; Pb's is left unset.
            dilution.Analytes[0].DilutionPercentDifference = 3.2;

            var duplicate = Host.Sample("Lake", "Qc.mth", Host.Analyte("Cu", 63, 5100), Host.Analyte("Pb", 208, 6900, order: 1));
            duplicate.QcData.QcType = QcType.Duplicate;
            duplicate.ParentIndex = 3;
            duplicate.Analytes[0].DuplicatePercentDifference = 1.5;

            // The injection order fixes the row indices, including the spike's row 4 that
            // HostActionTests relies on.
            foreach (var sample in new[] { blank, qcStd, lake, spike, dilution, duplicate })
            {
                controller.InjectData(sample);
            }
        }

        [Fact]
        public void FailedBlankFailedQcStandardSpikeDilutionAndDuplicateFillTheQcTables()
        {
            using (var host = new Host())
            {
                InjectQcRun(host.Controller);
                var qc = host.Controller.QcDataSource;

                // The failed blank: its status and blank SDs, the failing analyte marked.
                var blanks = qc.Tables["Reporter.QcBlanksStdsSample1"];
                Assert.Equal("Failed", blanks.Rows[0][QcTableDefinitions.QcStatusColumn]);
                // The blank table shows Cu's blank SD of 12, not its raw intensity of 150.
                Assert.Equal(12.0, Host.Column(blanks, "Cu 63")[0]);
                // The last argument is the blank's row index, 1.
                Assert.True(host.Controller.AnalyteHasFailedQcForQc(blanks.TableName, Host.Caption(blanks, "Cu 63"), 1));
                Assert.False(host.Controller.AnalyteHasFailedQcForQc(blanks.TableName, Host.Caption(blanks, "Pb 208"), 1));

                // The failed QC standard: status and recoveries.
                var recoveries = qc.Tables["Reporter.QcPercentRecoveryTableBuilder1Reporter.QcStd1TableRelationsBuilder1"];
                Assert.Equal("Failed", qc.Tables["Reporter.QcStd1TableRelationsBuilder1"].Rows[0][QcTableDefinitions.QcStatusColumn]);
                // The last two columns of the recovery row are Cu and Pb, in their column order.
                Assert.Equal(new object[] { 101.0, 130.0 }, recoveries.Rows[0].ItemArray.Skip(recoveries.Columns.Count - 2));

                // The duplicate spike with its % difference, the dilution and the duplicate.
                var difference = qc.Tables["Reporter.QcSpikePercentDifferenceTableBuilder1Reporter.QcSpike1"];
                Assert.Equal(new object[] { 4.5, 6.0 }, difference.Rows[0].ItemArray.Skip(difference.Columns.Count - 2));
                Assert.Equal("Lake 1 Dup 3", qc.Tables["Reporter.QcSpike1"].Rows[0][QcTableDefinitions.SampleIdColumn]);
                Assert.Equal(3.2, Host.Column(qc.Tables["Reporter.QcDilution1"], "Cu 63")[0]);
                Assert.Equal(1.5, Host.Column(qc.Tables["Reporter.QcDuplicate1"], "Cu 63")[0]);

                // Row 1, the blank, carries QC data; row 3, the lake, is an ordinary sample even
                // though QC samples refer to it.
                Assert.True(host.Controller.SampleHasQC(1));
                Assert.False(host.Controller.SampleHasQC(3));
            }
        }
    }
}
