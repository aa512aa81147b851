/*
 * Represents the plasma stop option, IcmJumper (0) or ContactClosure (1), as Item subclasses built
 * from an integer. Make returns null for integers outside PlasmaStopValue. Otherwise it appends
 * the member name to "PlasmaStop", resolves that type in the IOption namespace and instantiates it
 * with nonpublic constructors allowed.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum PlasmaStopValue { IcmJumper = 0, ContactClosure }

    public abstract class PlasmaStop : Item
    {
        protected PlasmaStop()
        {
        }

        private static Type GetClassFromEnumItem(PlasmaStopValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("PlasmaStop", itemValue));
            return System.Type.GetType(className);
        }

        public static PlasmaStop Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(PlasmaStopValue), itemValue))
            {
                return Activator.CreateInstance(GetClassFromEnumItem((PlasmaStopValue)itemValue), true) as PlasmaStop;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.PlasmaStop; }
        }
    }

    public class PlasmaStopIcmJumper : PlasmaStop
    {
        private PlasmaStopIcmJumper()
        {
            // Stored boxed; Item.Value unboxes it to 0, and ToString gives "IcmJumper".
            _value = PlasmaStopValue.IcmJumper;
        }
    }

    public class PlasmaStopContactClosure: PlasmaStop
    {
        private PlasmaStopContactClosure()
        {
            _value = PlasmaStopValue.ContactClosure;
        }
    }
}
