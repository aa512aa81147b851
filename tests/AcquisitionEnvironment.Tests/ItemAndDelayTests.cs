/*
 * Checks how the acquisition environment view model validates items and global delays, working
 * through Host, which loads a Standard, an Ammonia DRC and a Helium KED item with the three global
 * delays at 60. The tests cover per-gas channel rules, inclusive range limits, a channel change
 * carried across items, out-of-range delays put back on focus loss, the OnGasDelaysChanged
 * announcements and the counting of view conversion errors. The assembly attribute turns off
 * parallel runs for every test class in this assembly.
 */
using System;
using System.Collections.Generic;
using CommonControls.Gases;
using DRALAREN.Lanritro.AcquisitionEnvironment;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;
using DRALAREN.PelsaRa.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AcquisitionEnvironment.Tests
{
    public class ItemAndDelayTests : IDisposable
    {
        // Enhanced security on, every change accepted: AuditTrailTests' audit double, whose
        // Dispose drops what a test queued.
        private readonly AuditTrailTests _audit = new AuditTrailTests();

        /// <summary>
        /// xUnit builds a new instance for each test and calls Dispose after it, so each test gets
        /// its own audit double and drops it when done.
        /// </summary>
        public void Dispose()
        {
            _audit.Dispose();
        }

        /// <summary>
        /// The last column is a resource key in Strings, or null when the Channel indexer must
        /// report no error and HasDataError must stay false. For example, Oxygen or Methane on
        /// ChannelA is rejected only when isModelX is false, and Ammonia on ChannelB is rejected
        /// when it is true.
        /// </summary>
        [Theory]
        [InlineData(GasEnum.Ammonia, ChannelEnum.ChannelA, false, null)]
        [InlineData(GasEnum.Ammonia, ChannelEnum.NoChannel, false, null)]
        [InlineData(GasEnum.Ammonia, ChannelEnum.ChannelB, true, "AmmoniaNotChannelA")]
        [InlineData(GasEnum.Oxygen, ChannelEnum.ChannelA, false, "OxygenChannelA")]
        [InlineData(GasEnum.Oxygen, ChannelEnum.ChannelA, true, null)]
        [InlineData(GasEnum.Methane, ChannelEnum.ChannelA, false, "MethaneChannelA")]
        [InlineData(GasEnum.Methane, ChannelEnum.ChannelA, true, null)]
        [InlineData(GasEnum.Methane, ChannelEnum.ChannelC, false, null)]
        public void ChannelRulesPerGas(GasEnum gas, ChannelEnum channel, bool isModelX, string error)
        {
            // Three gas channels are passed, and this is the only item loaded, so the channel rule
            // is judged on it alone.
            var host = new Host(3, isModelX, false,
                new AcqEnvItemModel(5, "Test DRC", Host.Gas(gas), channel, Mode.Drc, null, 15, 0, 0.45));
            var item = host.Item("Test DRC");

            // The expected message comes from the same resource manager, so the comparison holds
            // in whatever culture the resources resolve to.
            Assert.Equal(error == null ? null : Strings.ResourceManager.GetString(error), item["Channel"]);
            Assert.Equal(error != null, host.ViewModel.HasDataError);
        }

        /// <summary>
        /// Each row gives the lowest and highest accepted value, then one step below and above; for
        /// example, Rpq accepts 0.05 and 0.9 but rejects 0.049 and 0.901.
        /// </summary>
        [Theory]
        [InlineData("Flow", 0.0, 7.288, -0.001, 7.289)]
        [InlineData("Delay", 1, 600, 0, 601)]
        [InlineData("Rpa", 0.0, 0.24, -0.001, 0.241)]
        [InlineData("Rpq", 0.05, 0.9, 0.049, 0.901)]
        [InlineData("SettlingDelay", 0, 600, -1, 601)]
        public void ItemRangesAreInclusive(string property, object min, object max, object below, object above)
        {
            var host = Host.Q();
            var item = host.Item("Helium KED");
            // Reflection lets one test drive any named property, but SetValue throws if the row's
            // boxed value does not match the property type, which is why the Delay rows use ints
            // and the Flow rows use doubles.
            var setter = typeof(DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels.AcqEnvItemViewModel).GetProperty(property);

            foreach (var value in new[] { min, max })
            {
                setter.SetValue(item, value);
                Assert.Null(item[property]);
                Assert.False(host.ViewModel.AcqEnvListsViewModel.HasErrors);
            }
            // The out-of-range values follow the valid ones on the same item, so each error shows
            // up on a change away from an accepted value.
            foreach (var value in new[] { below, above })
            {
                setter.SetValue(item, value);
                Assert.NotNull(item[property]);
                Assert.True(host.ViewModel.HasDataError);
            }
        }

        /// <summary>
        /// Delay 0 is below the minimum of 1 that Helium KED enforces, and the Flow is null, yet
        /// neither raises an error on the Standard item.
        /// </summary>
        [Fact]
        public void StandardEnvironmentsTakeAnyFlowDelayAndAnEmptyFlow()
        {
            var host = Host.Q();
            var standard = host.Item("Standard");
            standard.Delay = 0;
            standard.Flow = null;

            Assert.Null(standard["Delay"]);
            Assert.Null(standard["Flow"]);
            Assert.False(host.ViewModel.HasDataError);
        }

        [Fact]
        public void ChannelChangeMovesTheSameGasAlongAndClearsOtherGasesFromTheChannel()
        {
            var host = Host.Q();
            // Host.Add composes the item names from gas and mode, which is why the items are
            // looked up below as "Oxygen DRC" and "Oxygen KED".
            host.Add(Mode.Drc, Host.Gas(GasEnum.Oxygen));
            host.Add(Mode.Ked, Host.Gas(GasEnum.Oxygen));

            host.Item("Oxygen DRC").Channel = ChannelEnum.ChannelB;

            // Moving Oxygen DRC to ChannelB takes Oxygen KED along, Helium KED loses ChannelB and
            // falls back to NoChannel, and Ammonia DRC keeps ChannelA.
            Assert.Equal(ChannelEnum.ChannelB, host.Item("Oxygen KED").Channel);
            Assert.Equal(ChannelEnum.NoChannel, host.Item("Helium KED").Channel);
            Assert.Equal(ChannelEnum.ChannelA, host.Item("Ammonia DRC").Channel);
        }

        [Fact]
        public void ItemDelayLeftOutOfRangeGoesBackOnFocusLoss()
        {
            var host = Host.Q();
            var helium = host.Item("Helium KED");

            // Each edit is framed by got-focus and lost-focus commands, as the view sends them;
            // the check runs when focus is lost.
            helium.FlowDelayGotFocusCommand.Execute(null);
            helium.Delay = 601;
            helium.FlowDelayLostFocusCommand.Execute(null);
            // 601 is above the Delay maximum of 600, so focus loss puts back the earlier 15, while
            // the in-range 20 below stays.
            Assert.Equal(15, helium.Delay);

            helium.FlowDelayGotFocusCommand.Execute(null);
            helium.Delay = 20;
            helium.FlowDelayLostFocusCommand.Execute(null);
            Assert.Equal(20, helium.Delay);

            helium.SettlingDelayGotFocusCommand.Execute(null);
            helium.SettlingDelay = 700;
            helium.SettlingDelayLostFocusCommand.Execute(null);
            // A SettlingDelay of 700 is out of range, so focus loss restores 0.
            Assert.Equal(0, helium.SettlingDelay);
        }

        /// <summary>
        /// Each row gives the property's minimum; 600 is the upper limit for all three, so, for
        /// example, ExhaustDelay accepts 5 and 600 and rejects 4 and 601.
        /// </summary>
        [Theory]
        [InlineData("PressurizeDelay", 10)]
        [InlineData("ExhaustDelay", 5)]
        [InlineData("ChannelDelay", 15)]
        public void GlobalDelayRanges(string property, int min)
        {
            var viewModel = Host.Q().ViewModel;
            var setter = viewModel.GetType().GetProperty(property);

            foreach (var value in new[] { min, 600 })
            {
                setter.SetValue(viewModel, value);
                Assert.Null(viewModel[property]);
            }
            foreach (var value in new[] { min - 1, 601 })
            {
                setter.SetValue(viewModel, value);
                Assert.NotNull(viewModel[property]);
                Assert.True(viewModel.HasDataError);
            }
        }

        [Fact]
        public void GlobalDelayChangesAreAnnouncedWithTheFlowDelaysAndRevertedWhenOutOfRange()
        {
            var host = Host.Q();
            var viewModel = host.ViewModel;
            var announced = new List<string>();
            // Each announcement is recorded as pressurize, exhaust and channel delay, followed by
            // Helium KED's flow delay.
            viewModel.OnGasDelaysChanged += (pressurize, exhaust, channel, flowDelays) =>
                announced.Add(pressurize + " " + exhaust + " " + channel + " " + flowDelays["Helium KED"]);

            viewModel.ChannelDelayGotFocusCommand.Execute(null);
            viewModel.ChannelDelay = 14;
            viewModel.ChannelDelayLostFocusCommand.Execute(null);
            host.Item("Helium KED").Delay = 30;
            viewModel.ExhaustDelayGotFocusCommand.Execute(null);
            viewModel.ExhaustDelay = 70;
            viewModel.ExhaustDelayLostFocusCommand.Execute(null);

            // ChannelDelay 14 is announced once when set and once more when focus loss puts back
            // 60; the item delay of 30 and the in-range ExhaustDelay of 70 each bring exactly one
            // announcement.
            Assert.Equal(new[] { "60 60 14 15", "60 60 60 15", "60 60 60 30", "60 70 60 30" }, announced);
        }

        [Fact]
        public void ViewConversionErrorsCountUntilTheViewClearsThem()
        {
            var viewModel = Host.Q().ViewModel;

            // Conversion errors are counted per property: after two adds it takes two removes
            // before HasUiError turns false.
            viewModel.AddUiException("PressurizeDelay");
            viewModel.AddUiException("PressurizeDelay");
            viewModel.RemoveUiException("PressurizeDelay");
            Assert.True(viewModel.HasUiError);
            viewModel.RemoveUiException("PressurizeDelay");
            Assert.False(viewModel.HasUiError);
        }
    }
}
