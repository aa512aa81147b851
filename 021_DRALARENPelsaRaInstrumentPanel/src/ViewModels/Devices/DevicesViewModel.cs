/*
 * Holds the device panel's selected tab index and the flags that show or enable its FIAS, PC3 and
 * overall controls, re-announcing them when the related services raise change events.
 */
using CommonControls.Utility;
using DRALAREN.PelsaRa.ElanServices;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    internal class DevicesViewModel : ViewModel
    {
        #region Fields
        private int _selectedIndex;
        #endregion

        #region Constructor
        public DevicesViewModel()
        {
            ServiceLocator.MethodService.UseFiasChanged += (sender, e) =>
            {
                this.RaisePropertyChanged(() => this.ShowFias);

                // If FIAS use is turned off while index 3 is selected, the selection falls back to
                // index 0.
                if (!this.ShowFias && this.SelectedIndex == 3)
                {
                    this.SelectedIndex = 0;
                }
            };

            // ShowPC3 is re-announced only when PC3 availability changes, not when IsGamaFamily
            // does.
            ServiceLocator.PC3Service.IsAvailableChanged += (sender, e) => this.RaisePropertyChanged(() => this.ShowPC3);

            // The acquiring event is marshalled to the dispatcher thread before notifying.
            DeviceManager.Instance.AcquiringStatusChanged += (sender, e)=> this.Dispatcher.CheckAccessAndInvoke(()=>this.RaisePropertyChanged(() => this.IsEnable));
        }
        #endregion

        #region Properties
        public bool IsEnable
        {
            // True unless enhanced security is on and an acquisition is running; with security
            // off, acquisition state does not matter.
            get { return !DeviceManager.Instance.IsAcquiring && ServiceLocator.EnhancedSecurityService.IsSecurityEnabled || !ServiceLocator.EnhancedSecurityService.IsSecurityEnabled; }
        }

        public bool ShowFias
        {
            get { return ServiceLocator.MethodService.UseFias; }
        }

        public bool ShowPC3
        {
            get{return ServiceLocator.GlobalSettingsService.IsGamaFamily && ServiceLocator.PC3Service.IsAvailable;}
        }


        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    this.RaisePropertyChanged(() => this.SelectedIndex);
                }
            }
        }
        #endregion
    }
}
