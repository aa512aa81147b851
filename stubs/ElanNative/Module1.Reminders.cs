using System;
using System.Collections.Generic;

// Stand-in for the native instrument application's maintenance reminders and program folder, which 022's
// MaintenanceController calls. Plain: the reminders are the records the host adds to Reminders, and they
// keep the values they are given.
public static partial class Module1
{
    /// <summary>
    /// The instrument application's folder; the host may point it elsewhere.
    /// </summary>
    public static string ProgramDirectory = AppDomain.CurrentDomain.BaseDirectory;

    public static readonly List<ReminderRecord> Reminders = new List<ReminderRecord>();

    /// <summary>
    /// The program folder, ending in a directory separator.
    /// </summary>
    public static string GetProgramDirectory()
    {
        string directory = ProgramDirectory;
        return directory.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? directory : directory + System.IO.Path.DirectorySeparatorChar;
    }

    public static ReminderRecord Reminder_Find(int id)
    {
        return Reminders.Find(r => r.Id == id);
    }

    public static void Reminder_SetValues(int id, double alertValue, double alertThreshold, bool isAlertOn)
    {
        ReminderRecord record = Reminder_Find(id);
        record.AlertValue = alertValue;
        record.AlertThreshold = alertThreshold;
        record.IsAlertOn = isAlertOn;
    }

    /// <summary>
    /// Starts the reminder's count again.
    /// </summary>
    public static void Reminder_Reset(int id)
    {
        Reminder_Find(id).CurrentValue = 0;
    }

    /// <summary>
    /// Puts the reminder's default settings back.
    /// </summary>
    public static void Reminder_SetDefaults(int id)
    {
        ReminderRecord record = Reminder_Find(id);
        record.AlertValue = record.DefaultAlertValue;
        record.AlertThreshold = record.DefaultAlertThreshold;
        record.IsAlertOn = record.DefaultIsAlertOn;
    }
}

/// <summary>
/// Stand-in for the native application's record of one built-in maintenance reminder.
/// </summary>
public class ReminderRecord
{
    public int Id;
    public string Component;
    public string Description;
    public string Criteria;
    /// <summary>
    /// The unit the count is in.
    /// </summary>
    public string Unit;
    public double CurrentValue;
    public double AlertValue;
    public double AlertThreshold;
    public bool IsAlertOn;
    public double DefaultAlertValue;
    public double DefaultAlertThreshold;
    public bool DefaultIsAlertOn;
}
