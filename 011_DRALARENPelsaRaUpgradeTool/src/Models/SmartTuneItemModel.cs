/*
 * Implements the file-item interface for SmartTune files by carrying a single error text, set once
 * in the constructor and only read afterwards.
 */
namespace DRALAREN.PelsaRa.UpgradeTool.Models
{
    #region Using...

    using CommonControls.Upgrade.Models;

    #endregion

    public class SmartTuneItemModel : IFileItemModel
    {
        readonly string _error;

        #region Constructor...

        public SmartTuneItemModel(string error)
        {
            _error = error;
        }

        public string Error { get{ return _error;}}
        #endregion Constructor
    }
}
