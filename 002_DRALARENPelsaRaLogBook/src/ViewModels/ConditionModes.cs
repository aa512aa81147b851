namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// The modes a condition has a value for; a mode's number is the index of its value in
    /// Condition.Value. AllModes is no index.
    /// </summary>
    public enum ConditionModes
    {
        AllModes = -1,
        StdMode = 0,
        KedMode = 1,
        DrcMode = 2
    }
}
