/*
 * Top-level instrument window view model, which builds the plasma, vacuum and cone panels from the
 * device manager's controllers and exposes instrument family flags from global settings.
 */
using DRALAREN.PelsaRa.ElanServices;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.InstrumentWindow
{
	internal sealed class InstrumentWindowViewModel : ViewModel
	{
		public InstrumentWindowViewModel()
		{
            // Each panel subscribes to its controller's status events in its constructor, so this
            // constructor should run on the UI thread.
            Plasma = new PlasmaViewModel(DeviceManager.Instance.PlasmaController);
            Vacuum = new VacuumViewModel(DeviceManager.Instance.VacuumController);
			Cone = new ConeViewModel(DeviceManager.Instance.ConeController);
		}

		public bool IsPelsaRaFamily
		{
			get	{ return ServiceLocator.GlobalSettingsService.IsPelsaRaFamily; }
		}

		public bool IsGamaFamily
		{
			get	{ return ServiceLocator.GlobalSettingsService.IsGamaFamily; }
		}

        public PlasmaViewModel Plasma { get; private set; }
        public VacuumViewModel Vacuum { get; private set; }
		public ConeViewModel Cone { get; private set; }
	}
}
