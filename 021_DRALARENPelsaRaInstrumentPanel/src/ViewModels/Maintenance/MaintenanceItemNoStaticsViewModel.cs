/*
 * Shared placeholder statistics view model that has no item; the private constructor leaves
 * Instance as the only object.
 */
namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance
{
    class MaintenanceItemNoStaticsViewModel : MaintenanceItemStaticsViewModel
    {
        public static MaintenanceItemStaticsViewModel Instance = new MaintenanceItemNoStaticsViewModel();

        private MaintenanceItemNoStaticsViewModel()
            : base(null)
        {

        }
    }
}
