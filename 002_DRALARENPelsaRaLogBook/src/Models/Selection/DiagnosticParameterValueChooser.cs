/*
 * Value chooser that returns the Value of one named diagnostic from each performance check.
 */
using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.LogBook.Models.Selection
{
    internal class DiagnosticParameterValueChooser : IPerformanceCheckValueChooser
    {
        #region Properties

        public string DiagnosticName { get; set; }

        #endregion

        #region Constructors and Destructor

        public DiagnosticParameterValueChooser(string diagnosticName)
        {
            DiagnosticName = diagnosticName;
        }

        #endregion

        #region IPerformanceCheckValueGetter Members

        public IEnumerable<object> GetValues(IEnumerable<PerformanceCheck> checks)
        {
            // One entry per check, null where the lookup gives null; DiagnosticName is read only
            // when the sequence is enumerated, so changing it beforehand changes the result.
            return checks.Select(x => x.Diagnostics[DiagnosticName]).Select(x => x != null ? x.Value : (object)null);
        }

        #endregion
    }
}
