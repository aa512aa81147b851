/*
 * Pins down the equality rules of GasDac, Optimization and OptimizationWithName. GasDac compares
 * name, mode and DAC value. An Optimization compares its name and its gas DAC, except that for KED
 * autolens the gas name is ignored. The display name of OptimizationWithName takes no part in the
 * comparisons shown, and the hash codes agree with that, so a named key finds an entry stored
 * under a plain one.
 */
using System.Collections.Generic;
using DRALAREN.PelsaRa.Utility;
using Xunit;

namespace SmartTuneResults.Tests
{
    /// <summary>
    /// The rules by which a result is found for an optimization: the results dictionary, the view's current
    /// optimization and GetStatus/ClearOptimization all rest on them.
    /// </summary>
    public class EqualityTests
    {
        [Fact]
        public void GasDacsAreEqualOnNameModeAndDac()
        {
            var gasDac = new GasDac("Ammonia", Mode.Drc, 2);

            Assert.True(gasDac.Equals(new GasDac("Ammonia", Mode.Drc, 2)));
            Assert.False(gasDac.Equals(new GasDac("Oxygen", Mode.Drc, 2)));
            Assert.False(gasDac.Equals(new GasDac("Ammonia", Mode.Std, 2)));
            Assert.False(gasDac.Equals(new GasDac("Ammonia", Mode.Drc, 3)));
            // Both the typed and the object overloads return false for null rather than throwing.
            Assert.False(gasDac.Equals((GasDac)null));
            Assert.False(gasDac.Equals((object)null));
        }

        [Fact]
        public void KedAutolensIgnoresTheGasNameWhereOtherOptimizationsCompareTheWholeGasDac()
        {
            var ked = new Optimization(OptimizationNames.SZ_KED_AUTOLENS, new GasDac("Helium", Mode.Ked, 1));
            // For KED autolens, "Helium" and "He" match, but a different DAC or a different
            // optimization name does not.
            Assert.Equal(ked, new Optimization(OptimizationNames.SZ_KED_AUTOLENS, new GasDac("He", Mode.Ked, 1)));
            Assert.NotEqual(ked, new Optimization(OptimizationNames.SZ_KED_AUTOLENS, new GasDac("Helium", Mode.Ked, 2)));
            Assert.NotEqual(ked, new Optimization(OptimizationNames.SZ_KED_MODE_QRO, new GasDac("Helium", Mode.Ked, 1)));

            var basic = new Optimization(OptimizationNames.SZ_BASIC_AUTOLENS, new GasDac("Standard", Mode.Quantitative, 145));
            // Basic autolens compares the whole GasDac, so "Standard" and "Std" differ.
            Assert.NotEqual(basic, new Optimization(OptimizationNames.SZ_BASIC_AUTOLENS, new GasDac("Std", Mode.Quantitative, 145)));
        }

        [Fact]
        public void TheDisplayNameTakesNoPartAndNewKeysFindStoredEntries()
        {
            Assert.Equal(new Optimization(OptimizationNames.SZ_BASIC_NEB, null), new Optimization(OptimizationNames.SZ_BASIC_NEB, null));
            // Two null gas DACs are equal, but null does not equal a default GasDac.
            Assert.NotEqual(new Optimization(OptimizationNames.SZ_BASIC_NEB, null), new Optimization(OptimizationNames.SZ_BASIC_NEB, new GasDac()));

            var named = new OptimizationWithName(OptimizationNames.SZ_BASIC_NEB, new GasDac("Standard", Mode.Std, 0), "Nebulizer");
            var plain = new Optimization(OptimizationNames.SZ_BASIC_NEB, new GasDac("Standard", Mode.Std, 0));
            Assert.True(named.Equals(plain));
            // Equality holds both ways between the named and plain types, whatever the display
            // name.
            Assert.True(plain.Equals(new OptimizationWithName(OptimizationNames.SZ_BASIC_NEB, new GasDac("Standard", Mode.Std, 0), "other name")));

            var dictionary = new Dictionary<Optimization, string> { { plain, "stored" } };
            // Dictionary lookup hashes the key before comparing it, so this also shows that the
            // named key's hash code matches the plain one.
            Assert.Equal("stored", dictionary[named]);
        }
    }
}
