/*
 * Represents the roughing pump option as Item subclasses, one per RoughingPumpValue member. Make
 * checks the integer against that enum, names the subclass "RoughingPump" plus the member name,
 * and creates it by reflection through the private constructor, which stores the matching value.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    /// <summary>
    /// Values are explicit and not contiguous: 0, 3, 5, 6 and 7 are defined, so Make rejects 1, 2
    /// and 4.
    /// </summary>
    public enum RoughingPumpValue { L40 = 3, Generic = 0, L40Delta = 7, Ecodry65 = 5, BushRu50 = 6 }

    public abstract class RoughingPump : Item
    {
        protected RoughingPump()
        {
        }

        private static Type GetClassFromEnumItem(RoughingPumpValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("RoughingPump", itemValue));
            return System.Type.GetType(className);
        }

        public static RoughingPump Make(int itemValue)
        {
            // Make(7) yields RoughingPumpL40Delta and Make(4) returns null; OptionMap's default is
            // L40, value 3.
            if (Enum.IsDefined(typeof(RoughingPumpValue), itemValue))
            {
                return Activator.CreateInstance(GetClassFromEnumItem((RoughingPumpValue)itemValue), true) as RoughingPump;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.RoughingPump; }
        }
    }

    public class RoughingPumpL40 : RoughingPump
    {
        private RoughingPumpL40()
        {
            _value = RoughingPumpValue.L40;
        }
    }

    public class RoughingPumpL40Delta : RoughingPump
    {
        private RoughingPumpL40Delta()
        {
            _value = RoughingPumpValue.L40Delta;
        }
    }
    public class RoughingPumpEcodry65 : RoughingPump
    {
        private RoughingPumpEcodry65()
        {
            _value = RoughingPumpValue.Ecodry65;
        }
    }

    public class RoughingPumpBushRu50 : RoughingPump
    {
        private RoughingPumpBushRu50()
        {
            _value = RoughingPumpValue.BushRu50;
        }
    }

    public class RoughingPumpGeneric : RoughingPump
    {
        private RoughingPumpGeneric()
        {
            _value = RoughingPumpValue.Generic;
        }
    }
}
