namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Something found by name in a NamedObjectCollection.
    /// </summary>
    public interface INamedObject
    {
        string Name { get; }
    }
}
