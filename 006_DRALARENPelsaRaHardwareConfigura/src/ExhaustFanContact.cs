/*
 * Abstract base for the exhaust fan contact option. Its factory turns an integer into the Plasma
 * or RoughPump subclass by building the type name and creating it through reflection.
 */
using System;
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public abstract class ExhaustFanContact : Item
    {
        protected ExhaustFanContact()
        {
        }

        private static Type GetClassFromEnumItem(ExhaustFanContactValue itemValue)
        {
            var className = string.Format("{0}.{1}", typeof(IOption).Namespace, "ExhaustFanContact" + itemValue);
            return System.Type.GetType(className);
        }

        /// <summary>
        /// Undefined integers give null. A defined one must match a class named "ExhaustFanContact"
        /// plus member name in IOption's namespace, created through its private constructor.
        /// </summary>
        public static ExhaustFanContact Make(int itemValue)
        {
            return Enum.IsDefined(typeof(ExhaustFanContactValue), itemValue)
                       ? Activator.CreateInstance(GetClassFromEnumItem((ExhaustFanContactValue)itemValue), true)
                             as ExhaustFanContact
                       : null;
        }

        public override OptionType Type
        {
            get { return OptionType.ExhaustFanContact; }
        }
    }

    // ReSharper restore InconsistentNaming
}
