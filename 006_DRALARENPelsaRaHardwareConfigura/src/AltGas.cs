/*
 * Abstract base for the alternate-gas option that turns a stored integer back into the matching
 * concrete subclass by reflection; every subclass reports OptionType.AltGas.
 */
using System;
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public abstract class AltGas : Item
    {
        protected AltGas()
        {
        }

        private static Type GetClassFromEnumItem(AltGasValue itemValue)
        {
            var className = string.Format("{0}.{1}", typeof(IOption).Namespace, "AltGas" + itemValue);
            return Type.GetType(className);
        }

        /// <summary>
        /// Returns null for integers not defined in AltGasValue. Otherwise it builds "AltGas" plus
        /// the member name in IOption's namespace (the Mfc member gives AltGasMfc) and runs that
        /// class's private constructor.
        /// </summary>
        public static AltGas Make(int itemValue)
        {
            return Enum.IsDefined(typeof(AltGasValue), itemValue)
                       ? Activator.CreateInstance(GetClassFromEnumItem((AltGasValue)itemValue), true)
                             as AltGas
                       : null;
        }

        public override OptionType Type
        {
            get { return OptionType.AltGas; }
        }
    }

    // ReSharper restore InconsistentNaming
}
