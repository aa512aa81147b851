using System.Collections.Generic;

namespace DRALAREN.PelsaRa.LogBook.Models.Selection
{
    /// <summary>
    /// Supplies the checks a chart series is drawn from.
    /// </summary>
    public interface IPerformanceCheckFilter
    {
        IEnumerable<PerformanceCheck> AvailablePerformanceChecks { get; }
    }
}
