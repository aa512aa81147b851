using CommonControls.Upgrade.ViewModels;
using DRALAREN.PelsaRa.UpgradeTool.Models;

namespace DRALAREN.PelsaRa.UpgradeTool.ViewModels
{

    /// <summary>
    /// This will hold either an "OK" (no error) or an error description if a file has an issue (such as not being a valid file)
    /// </summary>
    public class SmartTuneErrorViewModel : IFileItemViewModel
    {
        private readonly SmartTuneItemModel _smartTuneItemModel;

        public string Error
        {
            get { return _smartTuneItemModel.Error; }
        }


        /// <summary>
        /// smartTuneItemModel must not be null, because Error reads through it without a check.
        /// </summary>
        public SmartTuneErrorViewModel(SmartTuneItemModel smartTuneItemModel)
        {
            _smartTuneItemModel = smartTuneItemModel;
        }


        /// <summary>
        /// A null or empty Error counts as valid.
        /// </summary>
        public bool IsValid
        {
            get { return string.IsNullOrEmpty(Error); }
        }
    }
}
