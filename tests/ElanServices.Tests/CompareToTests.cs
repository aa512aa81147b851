/*
 * Changes one field at a time on pairs of calibration and optimization data objects to pin down
 * which fields CompareTo weighs and which it skips, and shows that collections are matched by
 * content rather than by position.
 */
using System.Collections.Generic;
using DRALAREN.PelsaRa.ElanServices.Calibration;
using DRALAREN.PelsaRa.ElanServices.Optimization;
using Xunit;

namespace ElanServices.Tests
{
    /// <summary>The 017 data classes compare as equality tests: 0 when equal, -1 otherwise.</summary>
    public class CompareToTests
    {
        /// <summary>
        /// Rows are added, in the order given, to the Rows collection that the constructor creates.
        /// </summary>
        private static TuningDataData Tuning(params TuningRowData[] rows)
        {
            TuningDataData data = new TuningDataData();
            foreach (TuningRowData row in rows)
            {
                data.Rows.Add(row);
            }
            return data;
        }

        [Fact]
        public void TuningRowsMatchOnAnalyteAndMassCalDacValuesInAnyOrder()
        {
            TuningDataData a = Tuning(new TuningRowData { Analyte = "Li", MassCalDacValue = 1, MassCalDacValuePrev = 2, PeakWidth = 0.7 },
                                      new TuningRowData { Analyte = "U", MassCalDacValue = 3, MassCalDacValuePrev = 4 });
            TuningDataData sameOtherOrder = Tuning(new TuningRowData { Analyte = "U", MassCalDacValue = 3, MassCalDacValuePrev = 4 },
                                                   new TuningRowData { Analyte = "Li", MassCalDacValue = 1, MassCalDacValuePrev = 2, PeakWidth = 0.8 });
            TuningDataData otherPrev = Tuning(new TuningRowData { Analyte = "Li", MassCalDacValue = 1, MassCalDacValuePrev = 5 },
                                              new TuningRowData { Analyte = "U", MassCalDacValue = 3, MassCalDacValuePrev = 4 });

            // The row order differs and PeakWidth is 0.7 against 0.8, yet the result is 0: rows
            // pair up by analyte and peak width is not compared.
            Assert.Equal(0, a.CompareTo(sameOtherOrder));
            // Only MassCalDacValuePrev differs (2 against 5), and that alone gives -1.
            Assert.Equal(-1, a.CompareTo(otherPrev));
            // A set holding just one of the two rows differs even though that row matches.
            Assert.Equal(-1, a.CompareTo(Tuning(new TuningRowData { Analyte = "Li", MassCalDacValue = 1, MassCalDacValuePrev = 2 })));
            Assert.Equal(0, new TuningDataData().CompareTo(new TuningDataData()));
        }

        [Fact]
        public void DualDetectorCalibrationIgnoresNMaxAndTheFileDetails()
        {
            DualDetectorCalData a = new DualDetectorCalData { Points = 4, DataSetPathName = "a", Date = "1" };
            a.Items.Add(new DualDetectorCalItem { Analyte = "Pb", Mass = 208, Points = 4, Gain = 1.5, NMax = 10 });
            DualDetectorCalData b = new DualDetectorCalData { Points = 4, DataSetPathName = "b", Date = "2" };
            b.Items.Add(new DualDetectorCalItem { Analyte = "Pb", Mass = 208, Points = 4, Gain = 1.5, NMax = 20 });
            // NMax, DataSetPathName and Date all differ here, and the result is still 0.
            Assert.Equal(0, a.CompareTo(b));

            b.Items[0].Gain = 1.6;
            Assert.Equal(-1, a.CompareTo(b));
            // Gain is set back first so that Points is the only difference in the next check.
            b.Items[0].Gain = 1.5;
            b.Points = 5;
            Assert.Equal(-1, a.CompareTo(b));
        }

        [Fact]
        public void QidDataNeedsBothSectionsEqual()
        {
            QIDData a = new QIDData(), b = new QIDData();
            a.StdDrcData.Items.Add(new QIDItem { Analyte = "Be", Mass = 9, Value = 1.25 });
            b.StdDrcData.Items.Add(new QIDItem { Analyte = "Be", Mass = 9, Value = 1.25 });
            b.StdDrcData.Date = "another day";
            // The StdDrcData dates differ but the items match, so the date is not compared.
            Assert.Equal(0, a.CompareTo(b));

            b.KedData.Intercept = 0.5;
            // A KedData change alone gives -1, so both sections count.
            Assert.Equal(-1, a.CompareTo(b));
        }

        [Fact]
        public void OptimizeDataComparesEachDacByIdentityAndValues()
        {
            OptimizeData a = new OptimizeData(), b = new OptimizeData();
            Assert.Equal(0, a.CompareTo(b));
            DacOptimizeDataData dacA = new DacOptimizeDataData { DacId = 7, DisplayName = "Nebulizer", Unit = "L/min" };
            DacOptimizeDataData dacB = new DacOptimizeDataData { DacId = 7, DisplayName = "Nebulizer", Unit = "L/min" };
            dacA.AddValue(0, "Ar", 0.9);
            dacB.AddValue(0, "Ar", 0.9);
            a.DacOptimizeData.Add(dacA);
            b.DacOptimizeData.Add(dacB);
            Assert.Equal(0, a.CompareTo(b));

            // Adding a value for the same mode and gas changes it; the next line sets it back, and
            // the equal result further down shows such a call replaces the value rather than
            // adding another.
            dacB.AddValue(0, "Ar", 1.0);
            Assert.Equal(-1, a.CompareTo(b));
            dacB.AddValue(0, "Ar", 0.9);
            // Identity counts too: the same name and unit with DacId 8 against 7 is a difference.
            dacB.DacId = 8;
            Assert.Equal(-1, a.CompareTo(b));
            dacB.DacId = 7;

            // The same modes, gases and DACs added in another order compare equal; one more of any
            // of them is a difference.
            dacA.AddValue(1, "He", 4.5);
            dacA.AddValue(1, "O2", 0.3);
            dacB.AddValue(1, "O2", 0.3);
            dacB.AddValue(1, "He", 4.5);
            DacOptimizeDataData rpqA = new DacOptimizeDataData { DacId = 2, DisplayName = "RPq" };
            DacOptimizeDataData rpqB = new DacOptimizeDataData { DacId = 2, DisplayName = "RPq" };
            rpqA.AddValue(1, "He", 0.25);
            rpqA.AddValue(0, "Ar", 0.45);
            rpqB.AddValue(0, "Ar", 0.45);
            rpqB.AddValue(1, "He", 0.25);
            // rpqA goes first in a while rpqB goes last in b, and the values of both pairs were
            // added in different orders; the result is 0 both ways, so order is ignored at each
            // level.
            a.DacOptimizeData.Insert(0, rpqA);
            b.DacOptimizeData.Add(rpqB);
            Assert.Equal(0, a.CompareTo(b));
            Assert.Equal(0, b.CompareTo(a));
            // A mode that only b has is caught from either direction.
            dacB.AddValue(2, "He", 4.5);
            Assert.Equal(-1, a.CompareTo(b));
            Assert.Equal(-1, b.CompareTo(a));
            // Index 0 of b is dacB, since rpqB was appended, so b is left with one DAC against a's
            // two.
            b.DacOptimizeData.RemoveAt(0);
            Assert.Equal(-1, a.CompareTo(b));
        }
    }
}
