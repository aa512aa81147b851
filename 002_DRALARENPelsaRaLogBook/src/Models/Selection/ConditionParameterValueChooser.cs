/*
 * Value chooser that reads, for each performance check, the element of a named condition's Value
 * picked by the integer value of Mode.
 */
using System.Collections.Generic;
using System.Linq;
using DRALAREN.PelsaRa.LogBook.ViewModels;

namespace DRALAREN.PelsaRa.LogBook.Models.Selection
{
    internal class ConditionParameterValueChooser : IPerformanceCheckValueChooser
    {
        #region Public Properties

        public string ConditionName { get; set; }

        public ConditionModes Mode { get; set; }

        #endregion

        #region Constructors and Destructor

        public ConditionParameterValueChooser(string conditionName, ConditionModes mode)
        {
            ConditionName = conditionName;
            Mode = mode;
        }

        #endregion

        #region Public Methods and Operators

        public IEnumerable<object> GetValues(IEnumerable<PerformanceCheck> checks)
        {
            // Needs a non-empty name and a non-negative mode; otherwise the result is an empty
            // list, not one null per check.
            if (!string.IsNullOrEmpty(ConditionName) && (int)Mode > -1)
            {
                // Mode is used directly as the index, e.g. a Mode of 1 picks the second element of
                // Value.
                return checks.Select(x => x.Conditions[ConditionName]).Select(x => x != null ? x.Value[(int)Mode] : (object)null);
            }

            return new List<object>();
        }

        #endregion
    }
}
