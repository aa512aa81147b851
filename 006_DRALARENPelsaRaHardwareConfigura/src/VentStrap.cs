/*
 * Represents the vent strap option with three states, Disabled (0), PelsaraEnabled (1) and
 * GamaEnabled (2), each an Item subclass whose private constructor stores its value. Make
 * validates the integer against VentStrapValue and instantiates the matching subclass by
 * reflection, returning null when the integer is not a member.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    /// <summary>
    /// OptionMap defaults to GamaEnabled, value 2, regardless of model, until SetOption replaces
    /// it.
    /// </summary>
    public enum VentStrapValue { Disabled= 0, PelsaraEnabled, GamaEnabled }

    public abstract class VentStrap : Item
    {
        protected VentStrap()
        {
        }

        /// <summary>
        /// Class name is "VentStrap" plus the member name, e.g. VentStrapPelsaraEnabled.
        /// </summary>
        private static Type GetClassFromEnumItem(VentStrapValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("VentStrap", itemValue));
            return System.Type.GetType(className);
        }

        public static VentStrap Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(VentStrapValue), itemValue))
            {
                // true permits the private constructors; Make(1) returns VentStrapPelsaraEnabled.
                return Activator.CreateInstance(GetClassFromEnumItem((VentStrapValue)itemValue), true) as VentStrap;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.VentStrap; }
        }
    }

    public class VentStrapDisabled : VentStrap
        {
        private VentStrapDisabled()
        {
            _value = VentStrapValue.Disabled;
        }
        }
  
    public class VentStrapPelsaraEnabled : VentStrap
        {
        private VentStrapPelsaraEnabled()
        {
            _value = VentStrapValue.PelsaraEnabled;
        }
        }

    public class VentStrapGamaEnabled : VentStrap
        {
        private VentStrapGamaEnabled()
        {
            _value = VentStrapValue.GamaEnabled;
        }
        }

    }
