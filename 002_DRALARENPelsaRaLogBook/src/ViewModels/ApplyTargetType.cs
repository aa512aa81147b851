namespace DRALAREN.PelsaRa.LogBook.ViewModels
{
    /// <summary>
    /// Where a record's parameters go: the instrument application's current file, or a file the
    /// user opens, which is loaded first.
    /// </summary>
    public enum ApplyTargetType
    {
        CurrentFile,
        ExistingTargetFile
    }
}
