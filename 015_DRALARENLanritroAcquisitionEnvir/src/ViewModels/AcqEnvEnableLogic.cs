/*
 * Holds one observable UiEnabled flag that starts true and raises a change notification on every
 * set, even an unchanged one.
 */
using CommonControls;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
    public class AcqEnvEnableLogic : ObservableModel
    {
        private bool _uiEnabled;
        public bool UiEnabled { get { return _uiEnabled; } set { _uiEnabled = value; OnPropertyChanged("UiEnabled"); } }

        public AcqEnvEnableLogic()
        {
            _uiEnabled = true;
        }
    }
}
