using System.Collections.ObjectModel;
using System.Linq;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// A list of named objects that is also read by name, as the grids' value paths do
    /// ("AnalysisResults[Ce]"). A name that is not held gives null.
    /// </summary>
    public class NamedObjectCollection<T> : ObservableCollection<T> where T : INamedObject
    {
        public T this[string name]
        {
            get { return this.FirstOrDefault(x => x.Name == name); }
        }

        public bool ContainsName(string name)
        {
            return this.Any(x => x.Name == name);
        }
    }
}
