/*
 * Statistics view model kind for vacuum gauge maintenance items, adding nothing to the base beyond
 * its distinct type.
 */
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance
{
    class MaintenanceItemVacuumGaugeStaticsViewModel : MaintenanceItemStaticsViewModel
    {
        public MaintenanceItemVacuumGaugeStaticsViewModel(InstrumentMaintenanceItem item)
            : base(item)
        {

        }
    }
}
