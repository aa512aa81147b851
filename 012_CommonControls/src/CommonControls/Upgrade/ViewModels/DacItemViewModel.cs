/*
 * Read-only view model that passes a DAC item's description and its Drc and Ked values through
 * from the wrapped model. Each getter reads the model when it is called, so nothing is cached.
 */
using CommonControls.Upgrade.Models;

namespace CommonControls.Upgrade.ViewModels
{
    public class DacItemViewModel : IFileItemViewModel
    {
        private readonly DacItemModel _dacItemModel;

        public DacItemViewModel(DacItemModel dacItemmodel)
        {
            this._dacItemModel = dacItemmodel;
        }

        public string DacDescription
        {
            get
            {
                return this._dacItemModel.DacDescription;
            }
        }

        public string DrcDacValue
        {
            get
            {
                return this._dacItemModel.DrcDacValue;
            }
        }

        public string KedDacValue
        {
            get
            {
                return this._dacItemModel.KedDacValue;
            }
        }

        /// <summary>
        /// Always reports valid, because this item has no checks of its own.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }
    }
}
