/*
 * Value chooser that pulls one named analysis result from each performance check, in the order of
 * the checks.
 */
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.LogBook.Models.Selection
{
    public class AnalysisResultValueChooser : IPerformanceCheckValueChooser
    {
        #region Properties

        public string AnalysisResultName { get; private set; }

        #endregion

        #region Constructors and Destructor

        public AnalysisResultValueChooser(string analysisResultName)
        {
            AnalysisResultName = analysisResultName;
        }

        #endregion

        #region Implementation of IPerformanceCheckValueGetter
        public IEnumerable<object> GetValues(IEnumerable<PerformanceCheck> checks)
        {
            // Yields one entry per check, null where the lookup gives null, so the output stays
            // aligned with the input; nothing runs until the result is enumerated.
            return checks.Select(x => x.AnalysisResults[AnalysisResultName]).Select(x => x != null ? x.Value : (object)null);
        }

        #endregion
    }
}
