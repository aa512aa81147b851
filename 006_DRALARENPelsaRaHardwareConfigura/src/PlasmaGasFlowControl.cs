/*
 * Represents the plasma gas flow control option with three subclasses: PfcCopper (0), PfcPineCone
 * (1) and Mfc (2). Make validates the integer, forms the subclass name from "PlasmaGasFlowControl"
 * plus the member name, and creates it through its private constructor by reflection.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    /// <summary>
    /// When OptionMap derives the PlasmaAux header value, it collapses both Pfc members into
    /// PlasmaAuxValue.Pfc and maps only Mfc to PlasmaAuxValue.Mfc.
    /// </summary>
    public enum PlasmaGasFlowControlValue { PfcCopper = 0, PfcPineCone, Mfc }

    public abstract class PlasmaGasFlowControl : Item
    {
        protected PlasmaGasFlowControl()
        {
        }

        private static Type GetClassFromEnumItem(PlasmaGasFlowControlValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("PlasmaGasFlowControl", itemValue));
            return System.Type.GetType(className);
        }

        public static PlasmaGasFlowControl Make(int itemValue)
        {
            // Make(3) returns null; Make(1) returns PlasmaGasFlowControlPfcPineCone, the OptionMap
            // default.
            if (Enum.IsDefined(typeof(PlasmaGasFlowControlValue), itemValue))
            {
                return Activator.CreateInstance(GetClassFromEnumItem((PlasmaGasFlowControlValue)itemValue), true) as PlasmaGasFlowControl;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.PlasmaGasFlowControl; }
        }
    }

    public class PlasmaGasFlowControlPfcCopper : PlasmaGasFlowControl
    {
        private PlasmaGasFlowControlPfcCopper()
        {
            _value = PlasmaGasFlowControlValue.PfcCopper;
        }
    }

    public class PlasmaGasFlowControlPfcPineCone : PlasmaGasFlowControl
    {
        private PlasmaGasFlowControlPfcPineCone()
        {
            _value = PlasmaGasFlowControlValue.PfcPineCone;
        }
    }

    public class PlasmaGasFlowControlMfc : PlasmaGasFlowControl
    {
        private PlasmaGasFlowControlMfc()
        {
            _value = PlasmaGasFlowControlValue.Mfc;
        }
    }
}
