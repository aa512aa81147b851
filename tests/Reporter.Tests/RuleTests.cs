/*
 * Checks the reporter's rules through a Host: how many sample rows and QC rows the controller
 * keeps, how the row index wraps, when an internal-standard recovery is left empty, and how
 * settings go to and from Reporter.xml. Unknown builds every sample these tests inject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CommonControls;
using Reporter;
using Xunit;

namespace Reporter.Tests
{
    /// <summary>The rules the reporter's jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Gives sample "S"+i with one Cu analyte of intensity i, plus a Li internal standard when
        /// internalStandard is not NaN; SampleIndex is i modulo 1000, so 1001 gives 1 and 1000
        /// gives 0.
        /// </summary>
        private static SampleDataModel Unknown(int i, double internalStandard = double.NaN)
        {
            var analytes = new List<AnalyteData> { Host.Analyte("Cu", 63, i) };
            if (!double.IsNaN(internalStandard))
            {
                var li = Host.Analyte("Li", 7, internalStandard, order: 1);
                li.IsInternalStandard = true;
                li.InternalStandardIntensity = internalStandard;
                analytes.Add(li);
            }
            var sample = Host.Sample("S" + i, "Window.mth", analytes.ToArray());
            sample.SampleIndex = (short)(i % 1000);
            return sample;
        }

        [Fact]
        public void TheReporterKeepsTheLast1000SamplesAndTheirQcRows()
        {
            using (var host = new Host())
            {
                // Sample 1 is a duplicate QC, so dropping it must also drop its QC table and QC
                // flag.
                var first = Unknown(1);
                first.QcData.QcType = QcType.Duplicate;
                host.Controller.InjectData(first);
                var table = host.Controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder1"];
                // A signed-off row goes as well, with its QC row.
                host.Controller.UpdateSampleData(new SampleDataModel { DataTableName = table.TableName, SampleIndex = 0, QCParentIndex = "1", ReviewedBy = "Alice", ApprovalStatus = "Approved" });
                // Samples 2 to 1001 make 1001 in all, one over the 1000 kept, so sample 1 must
                // leave and row 0 starts at index 2.
                for (int i = 2; i <= 1001; i++)
                {
                    host.Controller.InjectData(Unknown(i));
                }
                Assert.Equal(1000, table.Rows.Count);
                Assert.Equal(2, table.Rows[0][SampleTableDefinitions.RowIndexNumberColumn]);
                Assert.Null(host.Controller.QcDataSource.Tables["Reporter.QcDuplicate1"]);
                Assert.False(host.Controller.SampleHasQC(1));
            }
        }

        [Fact]
        public void RowIndexWrapsAfter9999()
        {
            using (var host = new Host())
            {
                // The 1000 kept rows are samples 9001 to 10000; the last three, from position 997,
                // carry indexes 9998, 9999 and then 1, so indexes run 1 to 9999 and start again.
                for (int i = 1; i <= 10000; i++)
                {
                    host.Controller.InjectData(Unknown(i));
                }
                var table = host.Controller.GridDataSource.Tables["Reporter.IntensitiesTableRelationsBuilder1"];
                var indices = table.Rows.Cast<DataRow>().Select(r => (int)r[SampleTableDefinitions.RowIndexNumberColumn]).ToList();
                Assert.Equal(new[] { 9998, 9999, 1 }, indices.Skip(997));
            }
        }

        [Fact]
        public void ABracketedInternalStandardGivesNoRecovery()
        {
            // A bracketed value travels moved up by 200 decades.
            double bracketed = 41000 * 1e200;
            using (var host = new Host())
            {
                // The blank's Li of 40000 is the reference: sample 2 with 20000 gives 20000 /
                // 40000 = 50 percent in row 1, while the bracketed sample gets DBNull in row 2.
                var blank = Unknown(1, 40000);
                blank.IsBlank = true;
                host.Controller.InjectData(blank);
                host.Controller.InjectData(Unknown(2, 20000));
                host.Controller.InjectData(Unknown(3, bracketed));
                var recoveries = host.Controller.GraphLineSource.Data;
                Assert.Equal(50.0, recoveries.Rows[1][0]);
                Assert.Equal(DBNull.Value, recoveries.Rows[2][0]);
            }
        }

        [Fact]
        public void SettingsAreWrittenToReporterXmlAndReadBackAndAMissingFileGivesTheDefaults()
        {
            // The file is deleted first so the first Read meets no file and must answer true with
            // the defaults.
            var file = Path.GetFullPath(PelsaraRegistry.GetProgramDirectory() + "Reporter.xml");
            File.Delete(file);
            try
            {
                var writer = new ReporterXmlWriter();
                ReporterPersistenceType settings;
                Assert.True(writer.Read(out settings));
                Assert.Equal((int)SortOrder.AsDefinedInMethod, settings.CurrentSortOrder);
                Assert.Equal(3, settings.ConcentrationDecimalPlaces);

                settings.CurrentSortOrder = (int)SortOrder.MassAscending;
                settings.RsdDecimalPlaces = 2;
                Assert.True(writer.Write(settings));
                Assert.True(File.Exists(file));

                ReporterPersistenceType readBack;
                Assert.True(writer.Read(out readBack));
                Assert.Equal((int)SortOrder.MassAscending, readBack.CurrentSortOrder);
                Assert.Equal(2, readBack.RsdDecimalPlaces);

                // Content that is not settings makes Read answer false, yet still hand back the
                // defaults.
                File.WriteAllText(file, "not settings");
                Assert.False(writer.Read(out readBack));
                Assert.Equal((int)SortOrder.AsDefinedInMethod, readBack.CurrentSortOrder);
            }
            finally
            {
                // Deleted in finally so a failing assertion leaves no Reporter.xml for later
                // tests.
                File.Delete(file);
            }
        }
    }
}
