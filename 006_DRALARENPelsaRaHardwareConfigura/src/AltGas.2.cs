/*
 * Defines the alternate-gas option as an abstract Item with one concrete subclass per AltGasValue
 * member. Make turns an integer into that member, builds the class name by appending the member
 * name to "AltGas", and creates the class by reflection. Each subclass constructor only records
 * its enum value, which Item exposes through Value and ToString.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum AltGasValue { Default=0, Pfc, Mfc }

    public abstract class AltGas : Item
    {
        protected AltGas()
        {
        }

        private static Type GetClassFromEnumItem(AltGasValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("AltGas", itemValue));
            return System.Type.GetType(className);
        }

        public static AltGas Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(AltGasValue), itemValue))
            {
                // Passing true lets Activator reach the private subclass constructors; Make(2)
                // yields AltGasMfc.
                return Activator.CreateInstance(GetClassFromEnumItem((AltGasValue)itemValue), true) as AltGas;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.AltGas; }
        }
    }

    public class AltGasDefault : AltGas
    {
        private AltGasDefault()
        {
            _value = AltGasValue.Default;
        }
    }

    public class AltGasPfc : AltGas
    {
        private AltGasPfc()
        {
            _value = AltGasValue.Pfc;
        }
    }
    public class AltGasMfc : AltGas
    {
        private AltGasMfc()
        {
            _value = AltGasValue.Mfc;
        }
    }
}
