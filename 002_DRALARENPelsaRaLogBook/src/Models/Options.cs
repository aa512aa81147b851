/*
 * One shared instance holds the view options, and changing ShowFailedRecords raises
 * PropertyChanged so every bound tab updates.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// The log book's view options, shared by every mode tab.
    /// </summary>
    public class Options : NotificationObject
    {
        private static readonly Options _instance = new Options();
        /// <summary>
        /// Failed records are shown until this is turned off.
        /// </summary>
        private bool _showFailedRecords = true;

        public static Options Instance
        {
            get { return _instance; }
        }

        public bool ShowFailedRecords
        {
            get { return _showFailedRecords; }
            set
            {
                // Raises only on a real change, so setting the same value notifies no one.
                if (_showFailedRecords != value)
                {
                    _showFailedRecords = value;
                    RaisePropertyChanged(() => ShowFailedRecords);
                }
            }
        }
    }
}
