/*
 * Represents the makeup gas option as an abstract Item whose concrete subclasses, MakeupGasDefault
 * and MakeupGasMfc, each store one MakeupGasValue. Make validates the integer against that enum,
 * derives the subclass name as "MakeupGas" plus the member name, and creates it by reflection.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum MakeupGasValue { Default=0, Mfc }

    public abstract class MakeupGas : Item
    {
        protected MakeupGas()
        {
        }

        private static Type GetClassFromEnumItem(MakeupGasValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("MakeupGas", itemValue));
            return System.Type.GetType(className);
        }

        public static MakeupGas Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(MakeupGasValue), itemValue))
            {
                // The private subclass constructors are reachable only because true is passed;
                // Make(0) returns MakeupGasDefault, while Make(5) returns null below.
                return Activator.CreateInstance(GetClassFromEnumItem((MakeupGasValue)itemValue), true) as MakeupGas;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.MakeupGas; }
        }
    }

    public class MakeupGasDefault : MakeupGas
    {
        private MakeupGasDefault()
        {
            _value = MakeupGasValue.Default;
        }
    }

    public class MakeupGasMfc : MakeupGas
    {
        private MakeupGasMfc()
        {
            _value = MakeupGasValue.Mfc;
        }
    }
}
