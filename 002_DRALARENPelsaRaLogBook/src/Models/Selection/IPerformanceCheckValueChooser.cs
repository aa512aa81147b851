using System.Collections.Generic;

namespace DRALAREN.PelsaRa.LogBook.Models.Selection
{
    /// <summary>
    /// Picks one value from each check, in the checks' order.
    /// </summary>
    public interface IPerformanceCheckValueChooser
    {
        IEnumerable<object> GetValues(IEnumerable<PerformanceCheck> checks);
    }
}
