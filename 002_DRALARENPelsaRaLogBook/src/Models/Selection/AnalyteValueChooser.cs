/*
 * Value chooser that returns the intensity of one named analyte from each performance check.
 */
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.LogBook.Models.Selection
{
    public class AnalyteValueChooser : IPerformanceCheckValueChooser
    {
        #region Properties

        public string AnalyteName { get; private set; }

        #endregion

        #region Constructors and Destructor

        public AnalyteValueChooser(string analyteName)
        {
            AnalyteName = analyteName;
        }

        #endregion

        #region Implementation of IPerformanceCheckValueGetter

        public IEnumerable<object> GetValues(IEnumerable<PerformanceCheck> checks)
        {
            // One entry per check, null where the analyte lookup gives null, so values line up
            // with the checks; nothing runs until the result is enumerated.
            return checks.Select(x => x.Analytes[AnalyteName]).Select(x => x != null ? x.Intensity : (object)null);
        }

        #endregion
    }
}
