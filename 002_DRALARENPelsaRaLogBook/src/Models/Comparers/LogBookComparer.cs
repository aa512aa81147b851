/*
 * Base for comparers that are found by the ComparerAttribute on their class and shared through one
 * static Instance each.
 */
using System.Linq;
using System.Reflection;

namespace DRALAREN.PelsaRa.LogBook.Models.Comparers
{
    public abstract class LogBookComparer
    {
        #region Public Properties

        /// <summary>
        /// Read by reflection on each access; a subclass without ComparerAttribute makes First
        /// throw.
        /// </summary>
        public ComparerType ComparerType
        {
            get
            {
                return GetType().GetCustomAttributes(typeof(ComparerAttribute), false).Cast<ComparerAttribute>().First()
                    .ComparerType;
            }
        }

        #endregion

        #region Public Methods and Operators

        public static LogBookComparer GetComparer(ComparerType comparerType)
        {
            // Scans every type in the executing assembly for a matching attribute and returns that
            // class's public static Instance field; First throws when no class matches.
            return (LogBookComparer)Assembly.GetExecutingAssembly().GetTypes().Where(
                t => t.GetCustomAttributes(typeof(ComparerAttribute), false).Any(attribute => ((ComparerAttribute)attribute).ComparerType == comparerType)).
                First().GetField("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        public abstract bool Compare(double a, double b);

        #endregion
    }
}
