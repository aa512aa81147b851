// ReSharper disable CheckNamespace
namespace SmartTuneResults
// ReSharper restore CheckNamespace
{
    using DRALAREN.PelsaRa.Utility;

    /// <summary>
    /// Identifies a gas setting by name, mode and DAC value; two instances with equal fields count
    /// as equal.
    /// </summary>
    public class GasDac
    {
        public GasDac() { }

        public GasDac(string name, Mode mode, int dac)
        {
            Name = name;
            Mode = mode;
            Dac = dac;
        }

        public string Name { get; set; }

        public Mode Mode { get; set; }

        public int Dac { get; set; }

        public override bool Equals(object obj)
        {
            var rhs = obj as GasDac;
            if (rhs == null)
            {
                return false;
            }

            return Equal(rhs);
        }

        public bool Equals(GasDac rhs)
        {
            if (rhs == null)
            {
                return false;
            }

            return Equal(rhs);
        }

        private bool Equal(GasDac rhs)
        {
            return Name == rhs.Name && Mode == rhs.Mode && Dac == rhs.Dac;
        }

        /// <summary>
        /// Hashes only Dac, which stays consistent with equality because equal objects always share
        /// Dac.
        /// </summary>
        public override int GetHashCode()
        {
            return Dac.GetHashCode();
        }
    }

    /// <summary>
    /// Identifies an optimization by its Id and gas setting. Equality decides which listed or
    /// stored entry a given optimization matches.
    /// </summary>
    public class Optimization
    {
        public OptimizationNames Id { get; set; }

        public GasDac GasDac { get; set; }

        public Optimization() { }

        public Optimization(OptimizationNames id, GasDac gasDac)
        {
            Id = id;
            GasDac = gasDac;
        }

        public override bool Equals(object obj)
        {
            var rhs = obj as Optimization;
            if (rhs == null)
            {
                return false;
            }

            return Equal(rhs);
        }

        public bool Equals(Optimization rhs)
        {
            if (rhs == null)
            {
                return false;
            }

            return Equal(rhs);
        }

        private bool Equal(Optimization rhs)
        {
            if (Id != rhs.Id)
            {
                return false;
            }

            // For SZ_KED_AUTOLENS only mode and DAC must match, so two gas settings with different
            // names still count as the same optimization.
            if (OptimizationNames.SZ_KED_AUTOLENS == Id)
            {
                return GasDac.Mode == rhs.GasDac.Mode && GasDac.Dac == rhs.GasDac.Dac;
            }

            // The static Equals treats two null gas settings as equal and otherwise uses GasDac
            // equality.
            return Equals(GasDac, rhs.GasDac);
        }

        public override int GetHashCode()
        {
            // Hashing on Id alone keeps equal objects with equal hashes, including the
            // SZ_KED_AUTOLENS case that ignores the name.
            return Id.GetHashCode();
        }
    }

    /// <summary>
    /// Adds a display name that ToString returns. Name takes no part in equality.
    /// </summary>
    public class OptimizationWithName : Optimization
    {
        public string Name { get; set; }

        public OptimizationWithName() { }

        public OptimizationWithName(OptimizationNames id, GasDac gasDac, string name)
            : base(id, gasDac)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
