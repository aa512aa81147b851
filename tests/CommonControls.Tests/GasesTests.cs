/*
 * Checks GasesInfoViewModel, which holds the gas, name and mode chosen for cell gas A and B, and
 * MethodItemViewModel, which labels a method line and checks it against those gases. The tests
 * cover defaults that depend on the model, an unused gas B, the order of the visible gas list, the
 * mode that follows a picked gas, numbered names for duplicates, per-model gas rules, and
 * revalidation of a line when the gases change.
 */
using System.Linq;
using CommonControls.Gases;
using CommonControls.Upgrade.Models;
using CommonControls.Upgrade.ViewModels;
using DRALAREN.PelsaRa.Utility;
using Xunit;

namespace CommonControls.Tests
{
    public class GasesInfoViewModelTests
    {
        /// <summary>
        /// Gas B counts as used unless a test says otherwise; only the unused-B test passes false.
        /// </summary>
        private static GasesInfoViewModel Gases(bool isModelX, bool isCellGasBUsed = true)
        {
            return new GasesInfoViewModel(new GasesInfoModel(), isModelX, isCellGasBUsed);
        }

        /// <summary>
        /// Without model X the defaults are Ammonia DRC on A and Helium KED on B; with it they are
        /// Helium KED on A and Methane DRC on B. The types are compared as the enum's int values.
        /// </summary>
        [Theory]
        [InlineData(false, GasEnum.Ammonia, Mode.DRC, GasEnum.Helium, Mode.KED)]
        [InlineData(true, GasEnum.Helium, Mode.KED, GasEnum.Methane, Mode.DRC)]
        public void DefaultsFollowTheModel(bool isModelX, GasEnum gasA, Mode modeA, GasEnum gasB, Mode modeB)
        {
            var gases = Gases(isModelX);

            Assert.Equal((int)gasA, gases.CellGasAType);
            Assert.Equal(StaticGasTypes.Gases[gasA], gases.CellGasAName);
            Assert.Equal(modeA, gases.CellGasAMode);
            Assert.Equal((int)gasB, gases.CellGasBType);
            Assert.Equal(StaticGasTypes.Gases[gasB], gases.CellGasBName);
            Assert.Equal(modeB, gases.CellGasBMode);
            Assert.True(gases.MustContainDrcAndKedGas);
        }

        [Fact]
        public void UnusedGasBHasNoTypeAndNoMode()
        {
            var gases = Gases(false, false);

            // An unused gas B reports type -1 and Mode.None, so it matches only Mode.None.
            Assert.Equal(-1, gases.CellGasBType);
            Assert.Equal(Mode.None, gases.CellGasBMode);
            Assert.True(gases.ChannelBIsMode(Mode.None));
            Assert.False(gases.ChannelBIsMode(Mode.KED));
        }

        [Fact]
        public void GasListSkipsTheFirstEntryAndPlacesUndefinedAfterOxygen()
        {
            var names = Gases(false).VisibleGases.Select(x => x.Name).ToList();

            Assert.Single(names, StaticGasTypes.Gases[GasEnum.Undefined]);
            // The first entry of StaticGasTypes.Gases must not open the list, and Undefined
            // appears exactly once, directly after Oxygen.
            Assert.DoesNotContain(StaticGasTypes.Gases.First().Value, names.Take(1));
            Assert.Equal(names.IndexOf(StaticGasTypes.Gases[GasEnum.Oxygen]) + 1, names.IndexOf(StaticGasTypes.Gases[GasEnum.Undefined]));
        }

        [Theory]
        [InlineData(GasEnum.Helium, Mode.KED)]
        [InlineData(GasEnum.Oxygen, Mode.DRC)]
        [InlineData(GasEnum.Methane, Mode.DRC)]
        public void PickedGasSetsItsModeAndName(GasEnum gas, Mode mode)
        {
            var gases = Gases(false);

            // Setting the type alone also sets the mode and the name; Helium gives KED, and Oxygen
            // or Methane gives DRC.
            gases.CellGasAType = gas.Value();

            Assert.Equal(mode, gases.CellGasAMode);
            Assert.Equal(StaticGasTypes.Gases[gas], gases.CellGasAName);
        }

        [Fact]
        public void SameGasOnBothCellsGetsANumberedName()
        {
            var gases = Gases(false);

            // With Helium on A, the default Helium on B is renamed "Helium-1"; renaming A to
            // "Helium-1" moves B on to "Helium-2".
            gases.CellGasAType = GasEnum.Helium.Value();
            Assert.Equal("Helium", gases.CellGasAName);
            Assert.Equal("Helium-1", gases.CellGasBName);

            gases.CellGasAName = "Helium-1";
            Assert.Equal("Helium-2", gases.CellGasBName);
            Assert.False(gases.GasesDiffer);

            // When B is given A's custom name, A is the one that gets the "-1" suffix, so the name
            // just set is kept.
            gases.CellGasAName = "He-Mix";
            gases.CellGasBName = "He-Mix";
            Assert.Equal("He-Mix-1", gases.CellGasAName);
        }

        /// <summary>
        /// Without model X, Oxygen is rejected on A and Ammonia is rejected on B; with model X,
        /// Oxygen on A is accepted.
        /// </summary>
        [Theory]
        [InlineData(false, GasEnum.Oxygen, GasEnum.Helium, false, true)]
        [InlineData(true, GasEnum.Oxygen, GasEnum.Helium, true, true)]
        [InlineData(false, GasEnum.Helium, GasEnum.Ammonia, true, false)]
        public void GasRules(bool isModelX, GasEnum gasA, GasEnum gasB, bool validA, bool validB)
        {
            var gases = Gases(isModelX);

            gases.CellGasAType = gasA.Value();
            gases.CellGasBType = gasB.Value();

            Assert.Equal(validA, gases.ValidCellGasAName);
            Assert.Equal(validB, gases.ValidCellGasBName);
        }

        [Fact]
        public void TwoDrcGasesDoNotMakeADrcAndKedPair()
        {
            var gases = Gases(false);

            // Methane on B next to the default Ammonia on A gives two DRC gases, so a DRC gas is
            // present but no KED gas, and the pair rule fails.
            gases.CellGasBType = GasEnum.Methane.Value();

            Assert.True(gases.MustContainDrcGas);
            Assert.False(gases.MustContainKedGas);
            Assert.False(gases.MustContainDrcAndKedGas);
        }
    }

    public class MethodItemViewModelTests
    {
        /// <summary>
        /// Columns are the line's mode, its flows on cell gas A and B, the expected label and the
        /// expected validity. With the defaults, A carries Ammonia DRC and B Helium KED, so a KED
        /// line with flow only on A, or a DRC line with flow only on B, is invalid.
        /// </summary>
        [Theory]
        [InlineData(Mode.DRC, 1f, 0f, "Ammonia DRC", true)]
        [InlineData(Mode.KED, 0f, 4f, "Helium KED", true)]
        [InlineData(Mode.KED, 4f, 0f, "Helium KED", false)]
        [InlineData(Mode.DRC, 0f, 1f, "Ammonia DRC", false)]
        [InlineData(Mode.DRC, 1f, 1f, "Ammonia DRC", true)]
        [InlineData(Mode.STD, 0f, 0f, "Standard (*.std)", true)]
        public void LineIsCheckedAgainstTheChosenGases(Mode mode, float cellGasA, float cellGasB, string gasAndMode, bool valid)
        {
            var gases = new GasesInfoViewModel(new GasesInfoModel(), false, true);

            var line = new MethodItemViewModel(new MethodItemModel("Fe", 56, mode, cellGasA, cellGasB, 0, 0.25f), gases);

            Assert.Equal(gasAndMode, line.GasAndMode);
            Assert.Equal(valid, line.IsValid);
        }

        [Fact]
        public void ChangedGasesRevalidateTheLine()
        {
            var gases = new GasesInfoViewModel(new GasesInfoModel(), false, true);
            var line = new MethodItemViewModel(new MethodItemModel("As", 75, Mode.DRC, 0.6f, 0, 0, 0.25f), gases);
            Assert.True(line.IsValid);

            // The line follows the gases object: renaming A changes its label, and switching B to
            // Oxygen leaves the DRC line valid.
            gases.CellGasAName = "Ammonia 10%";
            gases.CellGasBType = GasEnum.Oxygen.Value();

            Assert.Equal("Ammonia 10% DRC", line.GasAndMode);
            Assert.True(line.IsValid);
        }
    }
}
