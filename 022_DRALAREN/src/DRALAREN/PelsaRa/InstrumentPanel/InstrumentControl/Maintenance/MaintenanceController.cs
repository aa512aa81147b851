/*
 * Maps native reminder records to maintenance items. GetItems builds one item per record, and
 * UpdateReminderItem refreshes an item from the record with the same Id; both copy fields through
 * Fill. The other calls only pass an Id or values to native reminder functions, so an item shows
 * their effect only after a refresh.
 */
using System.Collections.Generic;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance
{
	/// <summary>
	/// The instrument application's built-in maintenance reminders, read from and written to its
	/// native reminder records by Id.
	/// </summary>
	public class MaintenanceController : IMaintenanceController
	{
		public string GetProgramDirectory()
		{
			return Module1.GetProgramDirectory();
		}

		public IEnumerable<InstrumentMaintenanceItem> GetItems()
		{
			List<InstrumentMaintenanceItem> items = new List<InstrumentMaintenanceItem>();
			// Every item is marked as not custom and shares the same alert strings and the single
			// no-statistics instance.
			foreach (ReminderRecord record in Module1.Reminders)
			{
				InstrumentMaintenanceItem item = new InstrumentMaintenanceItem
				{
					Id = record.Id,
					IsCustom = false,
					AlertStrings = Resources.MaintenanceAlertString,
					Statistics = InstrumentMaintenanceItemNoStatistics.Instance
				};
				Fill(item, record);
				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// Restores the record's native defaults and leaves the item unchanged. Call
		/// UpdateReminderItem afterwards to see the defaults.
		/// </summary>
		public void GetDefaultsReminderItem(InstrumentMaintenanceItem item)
		{
			Module1.Reminder_SetDefaults(item.Id);
		}

		public void UpdateReminderItem(InstrumentMaintenanceItem item)
		{
			Fill(item, Module1.Reminder_Find(item.Id));
		}

		public void SetReminderItemValues(int id, double alertValue, double alertThreshold, bool isAlertOn)
		{
			Module1.Reminder_SetValues(id, alertValue, alertThreshold, isAlertOn);
		}

		public void ResetReminderItem(InstrumentMaintenanceItem item)
		{
			Module1.Reminder_Reset(item.Id);
		}

		private static void Fill(InstrumentMaintenanceItem item, ReminderRecord record)
		{
			item.Component = record.Component;
			item.Description = record.Description;
			item.Criteria = record.Criteria;
			item.CurrentValue = record.CurrentValue;
			item.AlertValue = record.AlertValue;
			item.AlertWarningValue = record.AlertThreshold;
			item.IsAlertOn = record.IsAlertOn;
			// Remaining is the alert value minus the current value, followed by the unit. For
			// example, 500 and 320 with unit "h" give "180 h"; the number goes negative once the
			// alert value is passed.
			item.Remaining = string.Format("{0} {1}", record.AlertValue - record.CurrentValue, record.Unit);
		}
	}
}
