namespace CommonControls.Upgrade.Models
{
    /// <summary>
    /// One item (a method line or a DAC value) of an upgraded file.
    /// </summary>
    public interface IFileItemModel
    {
    }
}
