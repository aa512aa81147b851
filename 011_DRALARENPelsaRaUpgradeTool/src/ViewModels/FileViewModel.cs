using System;
using System.Collections.ObjectModel;
using System.Linq;
using CommonControls;
using CommonControls.Upgrade.Models;
using CommonControls.Upgrade.ViewModels;

namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{
    /// <summary>
    /// Base class for file types. (Smart Tune, Method and Dac files)
    /// </summary>
    public abstract class FileViewModel : ObservableTestableModel
    {
        #region Read-Only Fields

        /// <summary>
        /// Holds the FileModel being wrapped by this view model.
        /// </summary>
        protected readonly FileModel FileModel;

        #endregion

        #region Fields

        /// <summary>
        /// Holds the collection of FileItemViewModels currently being wrotten by 
        /// this FileViewModel.
        /// </summary>
        protected Collection<IFileItemViewModel> _fileItemsViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileViewModel"/> class.
        /// </summary>
        /// <param name="fileModel">The fileModel to be wrapped by this view model.</param>
        protected FileViewModel(FileModel fileModel)
        {
            // FileName and Convert read FileModel without a check, so they need a non-null model.
            FileModel = fileModel;
            // Created empty so that IsValid and the indexers work even when no items are added.
            _fileItemsViewModel = new Collection<IFileItemViewModel>();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets the FileName. Bound to the ".umf" files ("Method.umf", "CS.umf", etc).
        /// 
        /// </summary>
        /// <value>The FileName of the Item.</value>
        public string FileName
        {
            get { return FileModel.FileName; }
        }

        /// <summary>
        /// Gets the collection of FileItemsViewModel.
        /// </summary>
        /// <value>The collection of FileItemsViewModel for this FileViewModel instance.</value>
        public Collection<IFileItemViewModel> FileItemsViewModel
        {
            get
            {
                return _fileItemsViewModel;
            }
        }

        /// <summary>
        /// Gets or sets the Convert boolean.
        /// </summary>
        /// <value>The Convert boolean value.</value>
        public bool Convert
        {
            // The tick is stored on the model. A view model rebuilt from the same FileModel
            // therefore shows the same tick.
            get { return FileModel.Convert; }
            set
            {
                FileModel.Convert = value;
                OnPropertyChanged(() => Convert);
            }
        }

        /// <summary>
        /// Gets the bool on whether or not this entire file is valid -> should only be if each of its items are valid
        /// </summary>
        public bool IsValid
        {
            // All over an empty collection is true, so a file with no items counts as valid.
            get { return _fileItemsViewModel.All(fileItemViewModel => fileItemViewModel.IsValid); }
        }

        #endregion

    }
}
