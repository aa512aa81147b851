namespace CommonControls.Upgrade.ViewModels
{
    /// <summary>
    /// One row of an upgraded file, valid or not against the chosen gases.
    /// </summary>
    public interface IFileItemViewModel
    {
        bool IsValid { get; }
    }
}
