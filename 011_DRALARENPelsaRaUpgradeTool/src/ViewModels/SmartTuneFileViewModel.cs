using System;
using System.Linq;
using CommonControls;
using CommonControls.Upgrade.Models;
using CommonControls.Upgrade.ViewModels;
using DRALAREN.PelsaRa.UpgradeTool.Models;
using DRALAREN.PelsaRa.UpgradeTool.Resources;

namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{

    public class SmartTuneFileViewModel : FileViewModel
    {

        #region Constructors

        public SmartTuneFileViewModel(CommonControls.Upgrade.Models.FileModel fileModel)
            : base(fileModel)
        {
            // check for null values
            if (fileModel == null || FileModel.FileItems == null || FileModel.FileItems.Count <= 0) return;
            // Only the first file item is used, and any further items get no view model.
            SmartTuneItemModel smartTuneItemModel = FileModel.FileItems[0] as SmartTuneItemModel;
            // Any other item type leaves the file with no sub items, so IsValid is true because
            // All over an empty list is true.
            if (smartTuneItemModel == null) return;
            
            // create a new sub item (in a list of sub items [1 item]) that has either "OK" or an error message as its contents if invalid SmartTune
            SmartTuneErrorViewModel smartTuneErrorViewModel = new SmartTuneErrorViewModel(smartTuneItemModel);
            // An invalid tuning file starts unticked, so it is not converted by default.
            Convert = smartTuneErrorViewModel.IsValid;
            _fileItemsViewModel.Add(smartTuneErrorViewModel);
        }

        #endregion

        #region Validation

        public override string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        public override string this[string columnName]
        {
            get
            {
                // only display extra "error message" to the user when ticking the box if an invalid .rdb file
                return columnName != "FileName" ? null :
                    _fileItemsViewModel.Any(smartTuneItem => !smartTuneItem.IsValid) ? 
                        _fileItemsViewModel.OfType<SmartTuneErrorViewModel>().Where(e => !e.IsValid)
                            .Aggregate("", (current, e) => current + e.Error) : null;
            }
        }

        #endregion
    }
}
