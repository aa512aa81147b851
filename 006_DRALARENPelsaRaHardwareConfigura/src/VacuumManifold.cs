/*
 * Represents the vacuum manifold option, Unknown (0), Pneumatic (1) or Motorized (2), as Item
 * subclasses built from an integer. Make checks the enum, forms the subclass name from
 * "VacuumManifold" plus the member name, and creates it by reflection with private constructors
 * allowed.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    /// <summary>
    /// OptionMap starts with Unknown, and ToString(bool) copies this option into the header string,
    /// where its member name appears, e.g. "Pneumatic".
    /// </summary>
    public enum VacuumManifoldValue { Unknown = 0, Pneumatic, Motorized }

    public abstract class VacuumManifold : Item
    {
        protected VacuumManifold()
        {
        }

        private static Type GetClassFromEnumItem(VacuumManifoldValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("VacuumManifold", itemValue));
            return System.Type.GetType(className);
        }

        public static VacuumManifold Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(VacuumManifoldValue), itemValue))
            {
                // Make(3) returns null instead of throwing.
                return Activator.CreateInstance(GetClassFromEnumItem((VacuumManifoldValue)itemValue), true) as VacuumManifold;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.VacuumManifold; }
        }
    }

    public class VacuumManifoldUnknown : VacuumManifold
    {
        private VacuumManifoldUnknown()
        {
            _value = VacuumManifoldValue.Unknown;
        }
    }
    public class VacuumManifoldPneumatic : VacuumManifold
    {
        private VacuumManifoldPneumatic()
        {
            _value = VacuumManifoldValue.Pneumatic;
        }
    }

    public class VacuumManifoldMotorized : VacuumManifold
    {
        private VacuumManifoldMotorized()
        {
            _value = VacuumManifoldValue.Motorized;
        }
    }
}
