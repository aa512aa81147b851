/*
 * Loads and saves the reporter's display settings as XML in Reporter.xml, using the path returned
 * by PelsaraRegistry.GetProgramDirectory with no separator added. Read always fills its out
 * parameter. It gives the built-in defaults when the file is missing or cannot be read, and the
 * file's contents otherwise. Both Read and Write report failure as false instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CommonControls;

// ReSharper disable LocalizableElement

namespace Reporter
{
    public class ReporterXmlWriter
    {
       
        #region (private) Constant class variables

        /// <summary>
        /// Built once, when the class is first used. The directory string must already end with a
        /// path separator.
        /// </summary>
        private static readonly string SettingsFile = PelsaraRegistry.GetProgramDirectory() + "Reporter.xml";

        private const int DefaultRsdDecimalPlaces = 1;
        private const int DefaultConcentrationDecimalPlaces = 3;
        private const int DefaultIntensityDecimalPlaces = 1;
        private const int DefaultNetIntensityDecimalPlaces = 1;
        private const int DefaultSdDecimalPlaces = 1;
        private const int DefaultPercentRecoveryDecimalPlaces = 1;

        /// <summary>
        /// Persisted as its int value in CurrentSortOrder.
        /// </summary>
        private const SortOrder DefaultSortOrder = SortOrder.AsDefinedInMethod;
        private const bool DefaultDisplayAcquisitionDateTime = false;
        private const bool DefaultDisplayQcColumn = false;
        

        #endregion //Constant class variables

        #region (public) Methods

        /// <summary>
        /// Reads the settings from the settings file
        /// </summary>
        public bool Read(out ReporterPersistenceType reporterPersistenceType)
        {
            // Assigned before any file access, so a missing or unreadable file still leaves the
            // caller holding these defaults.
            reporterPersistenceType = DefaultSettings();

            // A missing file counts as success, so a first run reports true with default settings.
            if ( !File.Exists(SettingsFile) ) return true;

            try
            {
                var serializer = new XmlSerializer(typeof(ReporterPersistenceType));
                // If the file disappears after the existence check, Open throws, and Read returns
                // false with defaults.
                using (var fileStream = new FileStream(SettingsFile, FileMode.Open))
                {
                    reporterPersistenceType = (ReporterPersistenceType)serializer.Deserialize(fileStream);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static ReporterPersistenceType DefaultSettings()
        {
            // Only these nine fields get explicit defaults. Any other member of
            // ReporterPersistenceType keeps its type's default value.
            return new ReporterPersistenceType
            {
                ConcentrationDecimalPlaces = DefaultConcentrationDecimalPlaces,
                IntensityDecimalPlaces = DefaultIntensityDecimalPlaces,
                NetIntensityDecimalPlaces = DefaultNetIntensityDecimalPlaces,
                RsdDecimalPlaces = DefaultRsdDecimalPlaces,
                SdDecimalPlaces = DefaultSdDecimalPlaces,
                PercentRecoveryDecimalPlaces = DefaultPercentRecoveryDecimalPlaces,

                DisplayAcquisitionDateTime = DefaultDisplayAcquisitionDateTime,
                DisplayQcColumn = DefaultDisplayQcColumn,

                CurrentSortOrder = (int)DefaultSortOrder
            };
        }


        /// <summary>
        /// Writes the current settings to the settings file
        /// </summary>
        public bool Write(ReporterPersistenceType reporterPersistenceType)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(ReporterPersistenceType));
                // Create replaces any existing settings file.
                using (var fileStream = new FileStream(SettingsFile, FileMode.Create))
                {
                    serializer.Serialize(fileStream, reporterPersistenceType);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion //Methods

    }
}
