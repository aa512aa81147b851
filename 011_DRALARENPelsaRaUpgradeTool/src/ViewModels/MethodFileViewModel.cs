using System; 
using System.ComponentModel;
using System.Linq;
using CommonControls;
using CommonControls.Upgrade.Models;
using CommonControls.Upgrade.ViewModels;
using DRALAREN.PelsaRa.UpgradeTool.Resources;


namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{

    /// <summary>
    /// Wraps a method file whose items are checked against the gases selected on the page.
    /// </summary>
    public class MethodFileViewModel : FileViewModel
    {
        #region Constructors

        public MethodFileViewModel(CommonControls.Upgrade.Models.FileModel fileModel, GasesInfoViewModel gasesInfoViewModel)
            : base(fileModel)
        {
            if (fileModel != null)
            {
                // Build out the items collection
                foreach (IFileItemModel fileItemModel in FileModel.FileItems)
                {
                    MethodItemViewModel methodItemViewModel = new MethodItemViewModel(fileItemModel as MethodItemModel, gasesInfoViewModel);
                    // The starting tick comes from the item's gas check, so a method whose gases
                    // do not match starts unticked.
                    Convert = methodItemViewModel.IsValid;
                    _fileItemsViewModel.Add(methodItemViewModel);
                    gasesInfoViewModel.PropertyChanged += GasesInfoViewModelOnPropertyChanged;
                }
            }
        }

        private void GasesInfoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The FileName validation depends upon the gases, so when a gas changes,
            // fire change events so that the validation logic will run.
            OnPropertyChanged("FileName");
        }

        #endregion


        #region Validation

        /// <summary>
        /// There is no object-level error; errors are reported per column through the indexer.
        /// </summary>
        public override string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// Note: At the moment the only validation on this page is for the FileName Property.
        /// However we are not using the error in the WPFToolKit because this is a collection
        /// and the error is displayed outside of the item template context.  Its not a major
        /// enhancement to have to create a models for this.
        /// So checking for the error within the FileItemsViewModel collection.
        /// 
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        public override string this[string columnName]
        {
            get
            {
                // Only FileName reports an error. The message shows while any item's gases differ
                // from the selected gases.
                if (columnName == "FileName")
                {
                    if (_fileItemsViewModel.Any(method => !method.IsValid))
                    {
                       return Strings.MethodGasesDontMatchSelectedGases;
                    }
                }

                return null;
            }
        }
        #endregion


    }
}
