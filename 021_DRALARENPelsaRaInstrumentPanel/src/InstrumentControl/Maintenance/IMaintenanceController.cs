using System.Collections.Generic;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance
{
    /// <summary>
    /// The instrument's built-in maintenance reminders, kept by the instrument application and
    /// addressed by their Id.
    /// </summary>
    public interface IMaintenanceController
    {
        /// <summary>
        /// The program's folder, ending in a directory separator.
        /// </summary>
        string GetProgramDirectory();

        IEnumerable<InstrumentMaintenanceItem> GetItems();

        /// <summary>
        /// Restores the reminder's default settings in the application.
        /// </summary>
        void GetDefaultsReminderItem(InstrumentMaintenanceItem item);

        /// <summary>
        /// Reads the reminder back from the application into the item.
        /// </summary>
        void UpdateReminderItem(InstrumentMaintenanceItem item);

        void SetReminderItemValues(int id, double alertValue, double alertThreshold, bool isAlertOn);

        /// <summary>
        /// Starts the reminder's count again.
        /// </summary>
        void ResetReminderItem(InstrumentMaintenanceItem item);
    }
}
