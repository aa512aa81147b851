using System.Collections.Generic;

namespace CommonControls.Gases
{
    /// <summary>
    /// Display names of the gases, in the order they are offered; entries are only added here, so
    /// the dictionary keeps this order. The first entry, Undefined, is not offered among the gases:
    /// the gas lists place it themselves.
    /// </summary>
    public static class StaticGasTypes
    {
        public static readonly Dictionary<GasEnum, string> Gases = new Dictionary<GasEnum, string>
        {
            { GasEnum.Undefined, "Undefined" },
            { GasEnum.Ammonia, Strings.Gases_Ammonia },
            { GasEnum.Helium, Strings.Gases_Helium },
            { GasEnum.Methane, Strings.Gases_Methane },
            { GasEnum.Oxygen, Strings.Gases_Oxygen },
            { GasEnum.Argon, Strings.Gases_Argon },
            { GasEnum.CarbonDioxide, Strings.Gases_CarbonDioxide },
            { GasEnum.CarbonMonoxide, Strings.Gases_CarbonMonoxide },
            { GasEnum.Fluoromethane, Strings.Gases_Fluoromethane },
            { GasEnum.HeliumHydrogen, Strings.Gases_HeliumHydrogen },
            { GasEnum.Hydrogen, Strings.Gases_Hydrogen },
            { GasEnum.Neon, Strings.Gases_Neon },
            { GasEnum.NitricOxide, Strings.Gases_NitricOxide },
            { GasEnum.Nitrogen, Strings.Gases_Nitrogen },
            { GasEnum.NitrousOxide, Strings.Gases_NitrousOxide },
            { GasEnum.Xenon, Strings.Gases_Xenon },
            { GasEnum.NoGas, "No Gas" }
        };
    }
}
