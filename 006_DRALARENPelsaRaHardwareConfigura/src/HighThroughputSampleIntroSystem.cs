/*
 * Abstract base for the high-throughput sample introduction option. Make checks an integer against
 * HighThroughputSampleIntroSystemValue and returns null if it is undefined. Otherwise it
 * instantiates the subclass named "HighThroughputSampleIntroSystem" plus the member name in
 * IOption's namespace through its private constructor, and all subclasses report the same
 * OptionType.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    // ReSharper disable InconsistentNaming
    public abstract class HighThroughputSampleIntroSystem : Item
    {
        protected HighThroughputSampleIntroSystem()
        {
        }

        private static Type GetClassFromEnumItem(HighThroughputSampleIntroSystemValue itemValue)
        {
            var className = string.Format("{0}.{1}", typeof(IOption).Namespace, "HighThroughputSampleIntroSystem" + itemValue);
            return System.Type.GetType(className);
        }

        public static HighThroughputSampleIntroSystem Make(int itemValue)
        {
            return Enum.IsDefined(typeof(HighThroughputSampleIntroSystemValue), itemValue)
                       ? Activator.CreateInstance(GetClassFromEnumItem((HighThroughputSampleIntroSystemValue)itemValue), true)
                             as HighThroughputSampleIntroSystem
                       : null;
        }

        public override OptionType Type
        {
            get { return OptionType.HighThroughputSampleIntroSystem; }
        }
    }

    // ReSharper restore InconsistentNaming
}
