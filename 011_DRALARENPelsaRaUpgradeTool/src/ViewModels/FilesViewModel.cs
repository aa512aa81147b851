/*
 * An observable list of file view models, so bound grids see items added or removed.
 */
using System.Collections.ObjectModel;


namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    #region Classes

    public class FilesViewModel : ObservableCollection<FileViewModel>
    {
        public FilesViewModel()
        { }
    }
    #endregion

}
