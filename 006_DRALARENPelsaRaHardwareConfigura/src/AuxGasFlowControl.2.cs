/*
 * Represents the auxiliary gas flow control option, Pfc (0) or Mfc (1), as Item subclasses created
 * from an integer. Make returns null for integers outside the enum. Otherwise it forms the class
 * name from "AuxGasFlowControl" plus the member name and creates that class through its private
 * constructor, which stores the matching enum value for Item.Value.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum AuxGasFlowControlValue { Pfc=0, Mfc }

    public abstract class AuxGasFlowControl : Item
    {
        protected AuxGasFlowControl()
        {
        }

        private static Type GetClassFromEnumItem(AuxGasFlowControlValue itemValue)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, String.Concat("AuxGasFlowControl", itemValue));
            return System.Type.GetType(className);
        }

        public static AuxGasFlowControl Make(int itemValue)
        {
            // Make(2) fails this check and returns null rather than throwing.
            if (Enum.IsDefined(typeof(AuxGasFlowControlValue), itemValue))
            {
                return Activator.CreateInstance(GetClassFromEnumItem((AuxGasFlowControlValue)itemValue), true) as AuxGasFlowControl;

            }
            return null;
        }

        public override OptionType Type
        {
            get { return OptionType.AuxGasFlowControl; }
        }
    }

    public class AuxGasFlowControlPfc : AuxGasFlowControl
    {
        private AuxGasFlowControlPfc()
        {
            _value = AuxGasFlowControlValue.Pfc;
        }
    }

    public class AuxGasFlowControlMfc : AuxGasFlowControl
    {
        private AuxGasFlowControlMfc()
        {
            _value = AuxGasFlowControlValue.Mfc;
        }
    }
}
