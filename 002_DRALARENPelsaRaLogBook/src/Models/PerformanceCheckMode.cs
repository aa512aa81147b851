namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// The mode a performance check ran in. Std, Ked and Drc share their numbers with
    /// ConditionModes, since a condition's per-mode values are indexed by them; Lab runs in all
    /// three and has no index of its own.
    /// </summary>
    public enum PerformanceCheckMode
    {
        Std = 0,
        Ked = 1,
        Drc = 2,
        Lab = 3
    }
}
