/*
 * Represents the turbo pump option as Item subclasses TurboPumpL350 (0) and TurboPumpE (1). Make
 * validates the integer against TurboPumpValue, appends the member name to "TurboPump" to name the
 * subclass, and instantiates it through its private constructor by reflection.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum TurboPumpValue { L350 = 0, E }

    public abstract class TurboPump : Item
    {
        protected TurboPump()
        {
        }

        private static Type GetClassFromEnumItem(TurboPumpValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("TurboPump", itemValue));
            return System.Type.GetType(className);
        }

        public static TurboPump Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(TurboPumpValue), itemValue))
            {
                // Make(1) returns TurboPumpE and Make(2) returns null; OptionMap defaults to L350.
                return Activator.CreateInstance(GetClassFromEnumItem((TurboPumpValue)itemValue), true) as TurboPump;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.TurboPump; }
        }
    }

    public class TurboPumpL350 : TurboPump
    {
        private TurboPumpL350()
        {
            _value = TurboPumpValue.L350;
        }
    }

    public class TurboPumpE : TurboPump
    {
        private TurboPumpE()
        {
            _value = TurboPumpValue.E;
        }
    }
}
