/*
 * Checks that an element from a test provider, which sets only symbol, name, atomic number and
 * isotopes, comes out of the view model with a grid position, a type and a mass, and that
 * selecting an isotope raises a single notification.
 */
using System.Collections.Generic;
using System.Linq;
using CommonControls.PeriodicTable;
using CommonControls.PeriodicTable.ViewModel;
using Xunit;

namespace CommonControls.Tests
{
    public class PeriodicTableTests
    {
        private class Provider : IPeriodicTableElementDataProvider
        {
            public List<PeriodicTableElement> GetElements()
            {
                var iron = new PeriodicTableElement { Symbol = "Fe", Name = "Iron", AtomicNumber = 26 };
                // The isotope list is set after iron exists because each isotope points back at
                // its element.
                iron.Isotopes = new List<PeriodicTableIsotope>
                {
                    new PeriodicTableIsotope { Element = iron, Index = 0, Mass = 54, Abundance = 20 },
                    new PeriodicTableIsotope { Element = iron, Index = 1, Mass = 56, Abundance = 80 }
                };
                return new List<PeriodicTableElement> { iron };
            }
        }

        [Fact]
        public void ElementsTakeTheirPlaceFromTheEmbeddedLayout()
        {
            // This is a static setting, so it is assigned before the view model is created, and it
            // stays in place for later tests.
            PeriodicTableElementDataManager.Provider = new Provider();
            var changed = new List<string>();

            var iron = new PeriodicTableViewModel().Elements.Single();
            // Subscribing after construction means only changes caused by the isotope selection
            // are recorded.
            iron.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            iron.Isotopes.Last().IsSelected = true;

            Assert.Equal(3, iron.Row);
            Assert.Equal(7, iron.Column);
            Assert.Equal(PeriodicTableElementType.TransitionMetal, iron.Type);
            // The expected 55.6 is the abundance-weighted mean: 54 × 20/100 + 56 × 80/100 = 10.8 +
            // 44.8.
            Assert.Equal(55.6, iron.Mass, 6);
            Assert.Equal(1, iron.SelectedIsotopeCount);
            // Only SelectedIsotopeCount is raised; a notice for Mass or any other property would
            // fail this.
            Assert.Equal(new[] { "SelectedIsotopeCount" }, changed);
        }
    }
}
