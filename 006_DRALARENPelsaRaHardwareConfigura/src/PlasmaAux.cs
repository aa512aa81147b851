/*
 * Represents the plasma auxiliary option as Item subclasses PlasmaAuxPfc (0) and PlasmaAuxMfc (1).
 * Make checks the integer against PlasmaAuxValue, appends the member name to "PlasmaAux" to name
 * the subclass, and instantiates it by reflection, returning null for undefined integers.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum PlasmaAuxValue { Pfc=0, Mfc }

    public abstract class PlasmaAux : Item
    {
        protected PlasmaAux()
        {
        }

        private static Type GetClassFromEnumItem(PlasmaAuxValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("PlasmaAux", itemValue));
            return System.Type.GetType(className);
        }

        public static PlasmaAux Make(int itemValue)
        {
            if (Enum.IsDefined(typeof(PlasmaAuxValue), itemValue))
            {
                // true lets Activator call the private constructors; Make(1) returns PlasmaAuxMfc.
                return Activator.CreateInstance(GetClassFromEnumItem((PlasmaAuxValue)itemValue), true) as PlasmaAux;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.PlasmaAux; }
        }
    }

    public class PlasmaAuxPfc : PlasmaAux
    {
        private PlasmaAuxPfc()
        {
            _value = PlasmaAuxValue.Pfc;
        }
    }

    public class PlasmaAuxMfc : PlasmaAux
    {
        private PlasmaAuxMfc()
        {
            _value = PlasmaAuxValue.Mfc;
        }
    }
}
