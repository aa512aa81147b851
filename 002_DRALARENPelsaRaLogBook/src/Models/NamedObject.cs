namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Base of the parts of a performance check (analytes, results, conditions, diagnostics): each
    /// is looked up by its Name.
    /// </summary>
    public abstract class NamedObject : INamedObject
    {
        public string Name { get; set; }
    }
}
