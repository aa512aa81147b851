/*
 * Builds the maintenance XML that the instrument panel tests put on disk. Reminder makes one
 * Maintenance element with a fresh Uid and a creation time counted back from now. Write puts any
 * number of them under a Maintenances root and saves the result at the path Path gives for the
 * folder.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace InstrumentPanel.Tests
{
    /// <summary>
    /// Writes CustomMaintenancesFile.xml as the storage keeps it, with reminders created some days ago.
    /// </summary>
    internal static class Storage
    {
        public static string Path(string folder)
        {
            return System.IO.Path.Combine(folder, "CustomMaintenancesFile.xml");
        }

        public static XElement Reminder(string component, int daysAgo, int alertValue, int warningValue, bool isAlertOn)
        {
            // CreatedDate is set daysAgo days and one extra hour before now; for example, daysAgo
            // 3 gives now minus 3 days and 1 hour.
            return new XElement("Maintenance",
                new XAttribute("Uid", Guid.NewGuid()),
                new XAttribute("Description", "Replace"),
                new XAttribute("Component", component),
                new XAttribute("AlertValue", alertValue),
                new XAttribute("AlertWarningValue", warningValue),
                new XAttribute("IsAlertOn", isAlertOn),
                new XAttribute("CreatedDate", DateTime.Now.AddDays(-daysAgo).AddHours(-1)));
        }

        public static void Write(string folder, params XElement[] reminders)
        {
            new XDocument(new XElement("Maintenances", reminders)).Save(Path(folder));
        }
    }
}
