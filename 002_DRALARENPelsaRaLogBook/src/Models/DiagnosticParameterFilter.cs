/*
 * Named filter whose mnemonic list is an observable collection created once in the constructor, so
 * callers can change its contents but never replace it.
 */
using System.Collections.ObjectModel;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    public class DiagnosticParameterFilter
    {
        public DiagnosticParameterFilter()
        {
            ContainedParameterMnemonics = new ObservableCollection<string>();
        }
        public string Name { get; set; }
        public ObservableCollection<string> ContainedParameterMnemonics { get; private set; }
    }
}
