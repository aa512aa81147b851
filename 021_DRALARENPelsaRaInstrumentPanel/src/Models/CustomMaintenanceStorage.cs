/*
 * Keeps user-defined maintenance items as Maintenance elements under a Maintenances root in one
 * XML file in the program directory, reached through the static Instance. Every public method
 * reloads the file through GetCustomMaintenanceXmlDocument, so _doc never acts as a cache.
 * Mutating methods edit that fresh tree and write it back through
 * SaveCustomMaintenanceXmlDocument. Readers turn each element into an InstrumentMaintenanceItem
 * with ParseMaintenance, whose day count comes from the stored CreatedDate, and the due and
 * reminding queries filter on that count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;
using DRALAREN.PelsaRa.InstrumentPanel.Exceptions;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;

namespace DRALAREN.PelsaRa.InstrumentPanel.Models
{
    public class CustomMaintenanceStorage : ICustomMaintenanceStorage
    {
        private const string RootNodeName = "Maintenances";

        private const string MaintenanceNodeName = "Maintenance";

        private const string UidAttributeName = "Uid";

        private const string ComponentAttributeName = "Component";

        private const string DescriptionAttributeName = "Description";

        private const string AlertVauleAttributeName = "AlertValue";

        private const string AlertWarningAttributeName = "AlertWarningValue";

        private const string IsAlertOnAttributeName = "IsAlertOn";

        //Indicate when the maintenance created, which can help to calculate the Used time.
        private const string CreatedDateAttributeName = "CreatedDate";

        /// <summary>
        /// Created during type initialization, which also runs the instance field initializers
        /// below. DeviceManager.Instance and its MaintenanceController must therefore be usable the
        /// first time this class is touched.
        /// </summary>
        private static ICustomMaintenanceStorage _instance = new CustomMaintenanceStorage();

        /// <summary>
        /// Directory and file name are joined with no separator, so GetProgramDirectory must return
        /// a path ending in one for the file to land inside that directory.
        /// </summary>
        private string _customMaintenanceFilePath = string.Format("{0}{1}", 
            DeviceManager.Instance.MaintenanceController.GetProgramDirectory(), _customMaintenanceFileName);

        private const string _customMaintenanceFileName = "CustomMaintenancesFile.xml";
        
        /// <summary>
        /// Overwritten by every load; methods work on the returned tree, not on earlier contents of
        /// this field.
        /// </summary>
        private XDocument _doc;

        /// <summary>
        /// Static, so subscribers hear changes from any instance; within this class only
        /// UpdateMaintenance raises it, passing null event args.
        /// </summary>
        public static  event EventHandler<EventArgs> StatusChanged;

        public static ICustomMaintenanceStorage Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// A missing file yields an in-memory document with an empty root that is not written until
        /// a mutating method saves it. Only XmlException is translated here; other load errors pass
        /// through unchanged.
        /// </summary>
        private XDocument GetCustomMaintenanceXmlDocument()
        {
            if (File.Exists(_customMaintenanceFilePath))
            {
                try
                {
                    _doc = XDocument.Load(_customMaintenanceFilePath);
                }
                catch (System.Xml.XmlException e)
                {
                    throw new StorageFileInvalidException(
                        string.Format(Resources.StorageFileIsCorruptFormat, _customMaintenanceFileName, e.Message), e);
                }

            }
            else
            {
                _doc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                              new XElement(RootNodeName));
            }

            return _doc;
        }

        public void AddMaintenance(InstrumentMaintenanceItem maintenanceItem)
        {
            var doc = GetCustomMaintenanceXmlDocument();

            try
            {
                // Component may be null and is stored as an empty string, but a null Description
                // makes the XAttribute constructor throw, which is reported as
                // StorageFileAccessException. CreatedDate is today at midnight, the start of the
                // day count. No existing Uid is checked, so a duplicate Uid adds a second element
                // and later lookups see only the first.
                var newNode = new XElement(MaintenanceNodeName,
                    new XAttribute(UidAttributeName, maintenanceItem.Uid),
                    new XAttribute(DescriptionAttributeName, maintenanceItem.Description),
                    new XAttribute(ComponentAttributeName, maintenanceItem.Component ?? string.Empty),
                    new XAttribute(AlertVauleAttributeName, maintenanceItem.AlertValue),
                    new XAttribute(AlertWarningAttributeName, maintenanceItem.AlertWarningValue),
                    new XAttribute(IsAlertOnAttributeName, maintenanceItem.IsAlertOn),
                    new XAttribute(CreatedDateAttributeName, DateTime.Today));

                doc.Root.Add(newNode);
            }
            catch (Exception ex)
            {
                throw new StorageFileAccessException
                    (string.Format(Resources.AccessStorageFileFailureFormat,
                                    _customMaintenanceFileName,
                                    ex));
            }

            SaveCustomMaintenanceXmlDocument(doc);
        }

        public void RemoveMaintenance(InstrumentMaintenanceItem maintenanceItem)
        {
            var doc = GetCustomMaintenanceXmlDocument();

            try
            {
                // An element checked before the match whose Uid is missing or not a Guid makes the
                // cast throw, which surfaces as StorageFileAccessException.
                var toBeRemoveNode = doc.Root.Elements(MaintenanceNodeName)
                    .FirstOrDefault(x => (Guid)x.Attribute(UidAttributeName) == maintenanceItem.Uid);

                // An unknown Uid is not an error; the unchanged document is still saved.
                if (toBeRemoveNode != null)
                {
                    toBeRemoveNode.Remove();
                }
            }
            catch (Exception ex)
            {
                throw new StorageFileAccessException
                    (string.Format(Resources.AccessStorageFileFailureFormat,
                                    _customMaintenanceFileName,
                                    ex));
            }

            SaveCustomMaintenanceXmlDocument(doc);
        }

        public void UpdateMaintenance(InstrumentMaintenanceItem maintenanceItem)
        {
            var doc = GetCustomMaintenanceXmlDocument();

            try
            {
                // Only the alert settings are rewritten, while Component, Description and
                // CreatedDate keep their stored values. An unknown Uid leaves the node null, and
                // the resulting NullReferenceException is reported as StorageFileAccessException.
                var toBeUpdateNode = doc.Root.Elements(MaintenanceNodeName)
                                    .FirstOrDefault(x => (Guid)x.Attribute(UidAttributeName) == maintenanceItem.Uid);

                toBeUpdateNode.SetAttributeValue(AlertVauleAttributeName, maintenanceItem.AlertValue);
                toBeUpdateNode.SetAttributeValue(AlertWarningAttributeName, maintenanceItem.AlertWarningValue);
                toBeUpdateNode.SetAttributeValue(IsAlertOnAttributeName, maintenanceItem.IsAlertOn);
            }
            catch (Exception ex)
            {
                throw new StorageFileAccessException
                    (string.Format(Resources.AccessStorageFileFailureFormat,
                                    _customMaintenanceFileName,
                                    ex));
            }
            SaveCustomMaintenanceXmlDocument(doc);

            // Raised only after the save succeeds, with this instance as sender.
            if (StatusChanged != null)
            {
                StatusChanged(this, null);
            }
        }

        public void ResetMaintenance(InstrumentMaintenanceItem maintenanceItem)
        {
            var doc = GetCustomMaintenanceXmlDocument();

            try
            {
                var target = doc.Root.Elements(MaintenanceNodeName).FirstOrDefault(
                    x => (Guid)x.Attribute(UidAttributeName) == maintenanceItem.Uid);

                // Restarts the day count. DateTime.Now keeps the time of day, unlike the midnight
                // value from AddMaintenance, so after a reset at 14:00 the count stays 0 until
                // 14:00 the next day. An unknown Uid throws and is wrapped as in
                // UpdateMaintenance.
                target.SetAttributeValue(CreatedDateAttributeName, DateTime.Now);
            }
            catch (Exception e)
            {
                throw new StorageFileAccessException
                    (string.Format(Resources.AccessStorageFileFailureFormat, 
                                    _customMaintenanceFileName, 
                                    e));
            }

            SaveCustomMaintenanceXmlDocument(doc);
        }


        public IEnumerable<InstrumentMaintenanceItem> GetMaintenanceItems()
        {
            var maintenanceItems = new List<InstrumentMaintenanceItem>();
            
            // Elements that fail to parse come back null and are dropped, so one corrupt element
            // does not hide the rest. A file that is not well-formed XML still throws from the
            // load.
            GetCustomMaintenanceXmlDocument().Root.
                   Elements(MaintenanceNodeName).ToList().ForEach(x =>
                       {
                           var maintenanceItem = ParseMaintenance(x);

                           if (maintenanceItem != null)
                           {
                               maintenanceItems.Add(maintenanceItem);
                           }
                       });

            return maintenanceItems;
        }

        public IEnumerable<InstrumentMaintenanceItem> GetDueMaintenanceItems()
        {
            var maintenanceItems = new List<InstrumentMaintenanceItem>();

            GetCustomMaintenanceXmlDocument().Root.
                   Elements(MaintenanceNodeName).ToList().ForEach(x =>
                   {
                       var maintenanceItem = ParseMaintenance(x);

                       // Due once the day count reaches the limit: with AlertValue 30, a
                       // CurrentValue of 30 or more qualifies. Items with IsAlertOn false are
                       // never returned.
                       if (maintenanceItem != null && maintenanceItem.IsAlertOn 
                           && maintenanceItem.CurrentValue >= maintenanceItem.AlertValue)
                       {
                           maintenanceItems.Add(maintenanceItem);
                       }
                   });

            return maintenanceItems;
        }

        public IEnumerable<InstrumentMaintenanceItem> GetRemindingMaintenanceItems()
        {
            var maintenanceItems = new List<InstrumentMaintenanceItem>();

            GetCustomMaintenanceXmlDocument().Root.
                   Elements(MaintenanceNodeName).ToList().ForEach(x =>
                   {
                       var maintenanceItem = ParseMaintenance(x);

                       // Reminding is the window just before due: with AlertValue 30 and
                       // AlertWarningValue 5, CurrentValue 25 to 29 qualifies, 30 moves to the due
                       // list, and 24 is in neither. Each call recomputes the count from the
                       // current clock.
                       if (maintenanceItem != null && maintenanceItem.IsAlertOn 
                           && maintenanceItem.CurrentValue + maintenanceItem.AlertWarningValue >= maintenanceItem.AlertValue
                           && maintenanceItem.CurrentValue < maintenanceItem.AlertValue)
                       {
                           maintenanceItems.Add(maintenanceItem);
                       }
                   });

            return maintenanceItems;
        }

        private void SaveCustomMaintenanceXmlDocument(XDocument doc)
        {
            if (doc != null)
            {
                // A blank path is refused before any disk access.
                if (string.IsNullOrWhiteSpace(_customMaintenanceFilePath))
                {
                    throw new InvalidOperationException(
                        "Should initialize Custom Maintenance File Path first.");
                }

                try
                {
                    // Creates the directory if needed before saving, and a failure in either step
                    // is rethrown as StorageFileAccessException.
                    Directory.CreateDirectory(Path.GetDirectoryName(_customMaintenanceFilePath));
                    doc.Save(_customMaintenanceFilePath);
                }
                catch (Exception ex)
                {
                    throw new StorageFileAccessException
                        (string.Format(Resources.AccessStorageFileFailureFormat,
                                        _customMaintenanceFileName,
                                        ex));
                }
            }
        }

        private InstrumentMaintenanceItem ParseMaintenance(XElement maintenanceNode)
        {
            var maintenanceItem = new InstrumentMaintenanceItem();

            // A missing or malformed Uid, CreatedDate, AlertValue, AlertWarningValue or IsAlertOn
            // attribute makes its cast throw, and the element is returned as null. Component and
            // Description cast to string give null when absent, so they never cause a skip.
            try
            {
                maintenanceItem.Uid = (Guid)maintenanceNode.Attribute(UidAttributeName);
                maintenanceItem.Component = (string)maintenanceNode.Attribute(ComponentAttributeName);
                maintenanceItem.Criteria = Resources.MaintenanceCriteriaCalendarTime;
                // Whole days since CreatedDate, truncated: created at midnight and read 3 days 5
                // hours later gives 3.
                maintenanceItem.CurrentValue =
                    (DateTime.Now - (DateTime)maintenanceNode.Attribute(CreatedDateAttributeName)).Days;
                maintenanceItem.AlertValue = (double)maintenanceNode.Attribute(AlertVauleAttributeName);
                maintenanceItem.AlertWarningValue = (double)maintenanceNode.Attribute(AlertWarningAttributeName);
                // AlertValue minus CurrentValue with the unit appended: 30 and 12 give 18 followed
                // by the unit, and an overdue item shows a negative figure such as -3.
                maintenanceItem.Remaining = string.Format("{0} {1}", maintenanceItem.AlertValue - maintenanceItem.CurrentValue,
                    Resources.CustomMaintenanceTimeUnit);
                maintenanceItem.Description = (string)maintenanceNode.Attribute(DescriptionAttributeName);
                maintenanceItem.IsAlertOn = (bool)maintenanceNode.Attribute(IsAlertOnAttributeName);
                // Parsed items are always marked custom, with calendar-time criteria and the
                // shared no-statistics instance.
                maintenanceItem.IsCustom = true;
                maintenanceItem.AlertStrings = Resources.MaintenanceAlertString;
                maintenanceItem.Statistics = InstrumentMaintenanceItemNoStatistics.Instance;
            }
            catch	//NOTE: Just ignore the corrupt child node, so do not return error the main application
            {
                maintenanceItem = null;
            }

            return maintenanceItem;
        }
    }
}
