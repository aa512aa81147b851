/*
 * Abstract base for the chiller contact option whose factory picks the NormallyOpen or
 * NormallyClosed subclass by composing its type name from the enum member.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public abstract class ChillerContact : Item
    {
        protected ChillerContact()
        {
        }

        private static Type GetClassFromEnumItem(ChillerContactValue itemValue)
        {
            var className = string.Format("{0}.{1}", typeof(IOption).Namespace, "ChillerContact" + itemValue);
            return System.Type.GetType(className);
        }

        /// <summary>
        /// Checks the integer against ChillerContactValue first, so undefined numbers yield null.
        /// Defined ones are cast, named "ChillerContact" plus member, and created through the
        /// private constructor.
        /// </summary>
        public static ChillerContact Make(int itemValue)
        {
            return Enum.IsDefined(typeof(ChillerContactValue), itemValue)
                       ? Activator.CreateInstance(GetClassFromEnumItem((ChillerContactValue)itemValue), true)
                             as ChillerContact
                       : null;
        }

        public override OptionType Type
        {
            get { return OptionType.ChillerContact; }
        }
    }

    // ReSharper restore InconsistentNaming
}
