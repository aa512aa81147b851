using System.Collections.Generic;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;

namespace DRALAREN.PelsaRa.InstrumentPanel.Models
{
    /// <summary>
    /// Where the user's own maintenance reminders are kept.
    /// </summary>
    public interface ICustomMaintenanceStorage
    {
        void AddMaintenance(InstrumentMaintenanceItem maintenanceItem);

        void RemoveMaintenance(InstrumentMaintenanceItem maintenanceItem);

        void UpdateMaintenance(InstrumentMaintenanceItem maintenanceItem);

        void ResetMaintenance(InstrumentMaintenanceItem maintenanceItem);

        IEnumerable<InstrumentMaintenanceItem> GetMaintenanceItems();

        /// <summary>
        /// The reminders whose alert is on and whose count has reached the alert value.
        /// </summary>
        IEnumerable<InstrumentMaintenanceItem> GetDueMaintenanceItems();

        /// <summary>
        /// The reminders whose alert is on and whose count is within the warning value of the
        /// alert value but has not reached it.
        /// </summary>
        IEnumerable<InstrumentMaintenanceItem> GetRemindingMaintenanceItems();
    }
}
