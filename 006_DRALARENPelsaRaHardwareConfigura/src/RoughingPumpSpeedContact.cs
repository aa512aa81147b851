/*
 * Defines two option families, cell gas MFC and roughing pump speed contact, each as an abstract
 * Item with Enabled (0) and Disabled (1) subclasses. For both, Make checks the integer against the
 * family's value enum, prefixes the member name with the family name to find the subclass, and
 * instantiates it by reflection through its private constructor. OptionMap defaults cell gas MFC
 * to Enabled and the speed contact to Disabled.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    /// <summary>
    /// Enabled is 0 here, so a zero integer selects CellGasMFCEnabled.
    /// </summary>
    public enum CellGasMFCValue { Enabled= 0, Disabled }

    public abstract class CellGasMFC : Item
    {
        protected CellGasMFC()
        {
        }

        private static Type GetClassFromEnumItem(CellGasMFCValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("CellGasMFC", itemValue));
            return System.Type.GetType(className);
        }

        public static CellGasMFC Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(CellGasMFCValue), itemValue))
            {
                // Make(1) resolves CellGasMFCDisabled; Make(2) returns null.
                return Activator.CreateInstance(GetClassFromEnumItem((CellGasMFCValue)itemValue), true) as CellGasMFC;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.CellGasMFC; }
        }
    }

    public class CellGasMFCEnabled : CellGasMFC
        {
        private CellGasMFCEnabled()
        {
            _value = CellGasMFCValue.Enabled;
        }
        }
  
     public class CellGasMFCDisabled : CellGasMFC
        {
        private CellGasMFCDisabled()
        {
            _value = CellGasMFCValue.Disabled;
        }
        }

/// <summary>
/// The value enum must keep this name, because OptionFactory finds it by appending "Value" to the
/// class's full name.
/// </summary>
public enum RoughingPumpSpeedContactValue { Enabled = 0, Disabled }

    public abstract class RoughingPumpSpeedContact : Item
    {
        protected RoughingPumpSpeedContact()
        {
        }

        private static Type GetClassFromEnumItem(RoughingPumpSpeedContactValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("RoughingPumpSpeedContact", itemValue));
            return System.Type.GetType(className);
        }

        public static RoughingPumpSpeedContact Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(RoughingPumpSpeedContactValue), itemValue))
            {
                // true is needed because the subclass constructors are private; without it
                // Activator throws MissingMethodException.
                return Activator.CreateInstance(GetClassFromEnumItem((RoughingPumpSpeedContactValue)itemValue), true) as RoughingPumpSpeedContact;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.RoughingPumpSpeedContact; }
        }
    }

    public class RoughingPumpSpeedContactEnabled : RoughingPumpSpeedContact
    {
        private RoughingPumpSpeedContactEnabled()
        {
            _value = RoughingPumpSpeedContactValue.Enabled;
        }
    }

    public class RoughingPumpSpeedContactDisabled : RoughingPumpSpeedContact
    {
        private RoughingPumpSpeedContactDisabled()
        {
            _value = RoughingPumpSpeedContactValue.Disabled;
        }
    }
}
