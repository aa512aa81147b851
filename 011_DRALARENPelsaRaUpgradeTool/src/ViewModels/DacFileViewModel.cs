/*
 * Wraps a DAC file model for the upgrade wizard. It builds one DacItemViewModel per item of the
 * file, and it reports no file-level or per-property error text.
 */
using CommonControls.Upgrade.Models;
using CommonControls.Upgrade.ViewModels;

namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{

    public class DacFileViewModel : FileViewModel
    {
        #region Constructors

        public DacFileViewModel(CommonControls.Upgrade.Models.FileModel fileModel)
            : base(fileModel)
        {
            // The base constructor has already stored fileModel in the FileModel field, so the
            // loop below can read FileModel.FileItems; a null model leaves the item list empty.
            if (fileModel != null)
            {
                // Build out the items collection
                foreach (IFileItemModel fileItemModel in FileModel.FileItems)
                {
                    _fileItemsViewModel.Add(new DacItemViewModel(fileItemModel as DacItemModel));
                }
            }
        }

        #endregion


        #region Validation

        /// <summary>
        /// DAC files report no errors here; validity comes only from the base IsValid over the
        /// wrapped items.
        /// </summary>
        public override string Error
        {
            get
            {
                return null;
            }
        }

        public override string this[string columnName]
        {
            get
            {
                // Nothing to do            

                return null;
            }
        }

        #endregion
    }
}
