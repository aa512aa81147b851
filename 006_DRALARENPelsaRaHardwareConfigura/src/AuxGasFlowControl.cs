/*
 * Abstract base for auxiliary gas flow control that maps an integer to a concrete subclass through
 * reflection. The subclass is named "AuxGasFlowControl" plus the enum member name.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public abstract class AuxGasFlowControl : Item
    {
        protected AuxGasFlowControl()
        {
        }

        private static Type GetClassFromEnumItem(AuxGasFlowControlValue itemValue)
        {
            var className = string.Format("{0}.{1}", typeof(IOption).Namespace, "AuxGasFlowControl" + itemValue);
            return Type.GetType(className);
        }

        /// <summary>
        /// Integers outside AuxGasFlowControlValue give null. A defined value needs a same-named
        /// class in IOption's namespace, and nonPublic true lets Activator reach its private
        /// constructor.
        /// </summary>
        public static AuxGasFlowControl Make(int itemValue)
        {
            return Enum.IsDefined(typeof(AuxGasFlowControlValue), itemValue)
                       ? Activator.CreateInstance(GetClassFromEnumItem((AuxGasFlowControlValue)itemValue), true)
                             as AuxGasFlowControl
                       : null;
        }

        public override OptionType Type
        {
            get { return OptionType.AuxGasFlowControl; }
        }
    }

    // ReSharper restore InconsistentNaming
}
