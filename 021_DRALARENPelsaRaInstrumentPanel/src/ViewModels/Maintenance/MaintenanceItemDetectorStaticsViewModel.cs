/*
 * Statistics view model kind for detector maintenance items, adding nothing to the base beyond its
 * distinct type.
 */
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance
{
    class MaintenanceItemDetectorStaticsViewModel : MaintenanceItemStaticsViewModel
    {
        public MaintenanceItemDetectorStaticsViewModel(InstrumentMaintenanceItem item)
            : base(item)
        {

        }
    }
}
