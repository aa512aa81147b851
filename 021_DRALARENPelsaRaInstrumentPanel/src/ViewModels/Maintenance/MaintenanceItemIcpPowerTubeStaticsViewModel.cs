/*
 * Statistics view model kind for ICP power tube maintenance items, adding nothing to the base
 * beyond its distinct type.
 */
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance
{
    class MaintenanceItemIcpPowerTubeStaticsViewModel : MaintenanceItemStaticsViewModel
    {
        public MaintenanceItemIcpPowerTubeStaticsViewModel(InstrumentMaintenanceItem item)
            : base(item)
        {

        }
    }
}
