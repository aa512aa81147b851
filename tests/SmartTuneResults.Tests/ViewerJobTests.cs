/*
 * Exercises the viewer's view model and results data without any WPF type. Lookups here match
 * optimizations by their values, not by reference: a fresh Optimization with the same id and gas
 * settings finds the listed entry. The results list can hold several entries for one optimization.
 * Status reads and clears act on the first entry that matches.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.PelsaRa.ViewModels;
using Xunit;

namespace SmartTuneResults.Tests
{
    /// <summary>
    /// The viewer's jobs that touch no WPF type, through the view model and results data that
    /// SmartTuneResultsView calls.
    /// </summary>
    public class ViewerJobTests
    {
        /// <summary>
        /// Shared gas setting; each lookup below builds its own equal GasDac or Optimization, so a
        /// match can't come from reference identity.
        /// </summary>
        private static readonly GasDac Standard = new GasDac("Standard", Mode.Std, 0);

        [Fact]
        public void CurrentOptimizationIsTheListedEntryEqualToTheGivenOne()
        {
            var neb = new OptimizationWithName(OptimizationNames.SZ_BASIC_NEB, Standard, "Nebulizer");
            var rod = new OptimizationWithName(OptimizationNames.SZ_AC_ROD_OFFSET, Standard, "AC rod offset");
            var viewModel = new CurrentOptimizationViewModel(new Collection<OptimizationWithName> { neb, rod });
            var changed = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // The argument is a new Optimization with a new but equal GasDac, and the listed rod
            // entry comes back. Exactly one CurrentOptimization change notification follows.
            viewModel.SetCurrentOptimization(new Optimization(OptimizationNames.SZ_AC_ROD_OFFSET, new GasDac("Standard", Mode.Std, 0)));
            Assert.Same(rod, viewModel.CurrentOptimization);
            Assert.Equal(new[] { "CurrentOptimization" }, changed);
            Assert.Same(neb, viewModel.GetGasIndependentOptimizationFromId(OptimizationNames.SZ_BASIC_NEB));

            // Same id but another gas and mode, so no listed entry matches and the current
            // optimization becomes null.
            viewModel.SetCurrentOptimization(new Optimization(OptimizationNames.SZ_AC_ROD_OFFSET, new GasDac("Ammonia", Mode.Drc, 0)));
            Assert.Null(viewModel.CurrentOptimization);
            Assert.Null(viewModel.GetResult(neb).Optimization);
        }

        [Fact]
        public void StatusIsTheFirstMatchingResultsTextAndClearingRemovesOneResult()
        {
            var neb = new Optimization(OptimizationNames.SZ_BASIC_NEB, Standard);
            var data = new OptimizationResultsData();
            data.Results.Add(new OptimizationResult { Optimization = neb, ResultText = "Nebulizer flow 0.95" });
            // A second result for an equal optimization, so the list holds two matches.
            data.Results.Add(new OptimizationResult { Optimization = new Optimization(OptimizationNames.SZ_BASIC_NEB, Standard), ResultText = "repeat" });

            // An OptimizationWithName is accepted, and the first matching result's text wins over
            // the later "repeat".
            Assert.Equal("Nebulizer flow 0.95", data.GetStatus(new OptimizationWithName(OptimizationNames.SZ_BASIC_NEB, Standard, "Nebulizer")));
            // No result for this optimization gives an empty string, not null.
            Assert.Equal("", data.GetStatus(new Optimization(OptimizationNames.SZ_QRO, Standard)));

            // Each clear removes one matching result: after the first call "repeat" surfaces, and
            // after the second nothing is left.
            data.ClearOptimization(neb);
            Assert.Equal("repeat", data.GetStatus(neb));
            data.ClearOptimization(neb);
            Assert.Equal("", data.GetStatus(neb));
        }
    }
}
