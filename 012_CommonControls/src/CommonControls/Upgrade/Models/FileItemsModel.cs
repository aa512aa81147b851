/*
 * An ordered, editable collection of file items, such as DAC or method entries.
 */
using System.Collections.ObjectModel;

namespace CommonControls.Upgrade.Models
{
    public class FileItemsModel : Collection<IFileItemModel>
    {
        public FileItemsModel()
        {
        }
    }
}
