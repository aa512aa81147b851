/*
 * Keeps one process-wide copy of instrument settings read from an XML file with XmlSerializer, and
 * rewrites the whole file whenever a property setter changes a value. Deserialize chooses the path
 * (the override, or the program directory plus the fixed file name) and loads it. Most setters
 * compare the new value with the stored one and call Serialize, which writes the entire settings
 * object back to that path. A separate static XmlDocument, filled by InitXmlUpgrade, lets callers
 * read a semicolon-separated value from a named element and remove that element; nothing here
 * writes that document back. _xmlFile must be set by Deserialize or SetEthernetIp before a
 * setter's save can reach a file, and InitXmlUpgrade must run before UpgradePelsaraRpx or
 * RemoveXmlNode can find anything.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CommonControls;
using Logging;

namespace DRALAREN.PelsaRa.PelsaRaSettings
{
    /// <summary>
    /// The subset of the writer that callers can use through an interface: load, set the instrument
    /// IP, and the custom-configuration flag.
    /// </summary>
    public interface IPelsaraXmlWriter
    {
        /// <summary>
        /// Returns true only when the file was opened and parsed; an empty or null argument selects
        /// the default path.
        /// </summary>
        bool Deserialize(string xmlFileOverride);

        /// <summary>
        /// Stores the IP and saves it, choosing the default path first if no load has set one.
        /// </summary>
        void SetEthernetIp(string ipAddress);

        bool? HasCustomConfigurationTable { get; set; }
    }

    public class PelsaraXmlWriter : IPelsaraXmlWriter
    {
        /// <summary>
        /// Created once at type initialization behind a private constructor, so every caller of
        /// Instance reads and writes the same settings object and the same file path.
        /// </summary>
        private static readonly PelsaraXmlWriter _instance = new PelsaraXmlWriter();
        private static readonly EventLogExceptionReporter _eventLogExceptionReporter = new EventLogExceptionReporter("Lanritro for ICP-MS", 16384);
        /// <summary>
        /// Null until Deserialize or SetEthernetIp assigns it; Serialize writes to whatever path is
        /// held here.
        /// </summary>
        private string _xmlFile;
        private readonly XmlSerializer _xmlSerializer;
        /// <summary>
        /// Replaced as a whole by a successful Deserialize; the property setters change it in
        /// place.
        /// </summary>
        private PelsaRaSettingsType _pelsaRaSettings;

        /// <summary>
        /// With XmlResolver null, Load does not fetch external resources the document refers to.
        /// This document is static and separate from _pelsaRaSettings, and Serialize never writes
        /// it.
        /// </summary>
        private static XmlDocument _xmlDoc = new XmlDocument { XmlResolver = null };

        /// <summary>
        /// Appended directly to the program directory string to build the default settings path.
        /// </summary>
        public static string PelsaraXmlFileName { get { return "Pelsara.xml"; } }

        /// <summary>
        /// Guards the file reads and writes and the swap of the settings object in Deserialize and
        /// Serialize.
        /// </summary>
        private readonly object _thisLock = new object();
        private PelsaraXmlWriter()
        {
            // Built once for PelsaRaSettingsType and reused for both reading and writing.
            _xmlSerializer = new XmlSerializer(typeof(PelsaRaSettingsType));
            // Empty defaults that stay in use if no file is ever loaded successfully.
            _pelsaRaSettings = new PelsaRaSettingsType();
        }

        public static PelsaraXmlWriter Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Any exception, such as a missing file or malformed XML, is reported to the event log and
        /// turns into false rather than propagating.
        /// </summary>
        public bool Deserialize(string xmlFileOverride)
        {
            try
            {
                lock (_thisLock)
                {
                    // The path is made by plain string concatenation, so the file name follows
                    // whatever GetProgramDirectory returns with no separator added.
                    if (!string.IsNullOrEmpty(xmlFileOverride))
                        _xmlFile = xmlFileOverride;
                    else
                        _xmlFile = PelsaraRegistry.GetProgramDirectory() + PelsaraXmlFileName;

                    // FileMode.Open throws if the file is missing; the catch then returns false
                    // and _pelsaRaSettings keeps its earlier content (the empty defaults from the
                    // constructor on first call). _xmlFile is already switched to the new path, so
                    // later saves go there even after a failed load.
                    using (var fileStream = new FileStream(_xmlFile, FileMode.Open))
                    {
                        // The field is assigned only after Deserialize returns, so a parse failure
                        // leaves the earlier settings object in place.
                        _pelsaRaSettings = (PelsaRaSettingsType)_xmlSerializer.Deserialize(fileStream);
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLogExceptionReporter.ReportWithStack(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// FileMode.Create creates the file or truncates an existing one, so each save replaces the
        /// whole file with the current in-memory object.
        /// </summary>
        public void Serialize()
        {
            try
            {
                // Only file access and the swap of _pelsaRaSettings run under this lock; the
                // property setters change fields outside it.
                lock (_thisLock)
                {
                    using (var fileStream = new FileStream(_xmlFile, FileMode.Create))
                    {
                        _xmlSerializer.Serialize(fileStream, _pelsaRaSettings);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only reported; the caller gets no result, so a setter cannot tell
                // whether its change reached the disk.
                _eventLogExceptionReporter.ReportWithStack(ex);
            }
        }

        /// <summary>
        /// Always loads from the program directory path, not from any override given to
        /// Deserialize, and replaces whatever the static document held before.
        /// </summary>
        public bool InitXmlUpgrade()
        {
            try
            {
                string pelsaraFile = PelsaraRegistry.GetProgramDirectory() + PelsaraXmlFileName;
                _xmlDoc.Load(pelsaraFile);
                return true;
            }
            catch (Exception ex)
            {
                _eventLogExceptionReporter.ReportWithStack(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the named element is found and removed from the static document;
        /// the change stays in memory because nothing here saves the document.
        /// </summary>
        public bool RemoveXmlNode(string pelsaraXmlNode)
        {
            try
            {
                XmlNode rootNode;
                GetXmlRootNode(out rootNode);
                // DocumentElement is null while the document is still empty, for example before
                // InitXmlUpgrade has loaded anything.
                if (rootNode == null) return false;

                XmlNode childNode;
                GetXmlChildNode(pelsaraXmlNode, out childNode);
                if (childNode == null) return false;

                // RemoveChild works only on a direct child of the root; a match found deeper by
                // the descendant search makes it throw, and the catch turns that into false. On
                // success it returns the removed node, so the name comparison yields true.
                return rootNode.RemoveChild(childNode).Name == childNode.Name;
            }
            catch (Exception ex)
            {
                _eventLogExceptionReporter.ReportWithStack(ex);
            }
            return false;
        }
        /// <summary>
        /// Reads the named element, splits its text into rpa and rpq, and removes the element only
        /// when the split succeeds. The ref outputs are left as the caller passed them whenever
        /// parsing fails.
        /// </summary>
        public bool UpgradePelsaraRpx(string pelsaraXmlNode, ref bool foundNode, ref string rpa, ref string rpq)
        {
            try
            {
                string innerText = GetNodeInnerText(pelsaraXmlNode);
                // A missing element and an element with empty text both leave foundNode false, so
                // the caller cannot tell those two cases apart.
                foundNode = !string.IsNullOrEmpty(innerText);
                if (!foundNode) return false;

                // Parsing happens before removal, so an element with malformed text stays in the
                // document.
                if (!GetRpx(innerText, ref rpa, ref rpq)) return false;

                return RemoveXmlNode(pelsaraXmlNode);
            }
            catch (Exception ex)
            {
                _eventLogExceptionReporter.ReportWithStack(ex);
            }
            return false;
        }

        /// <summary>
        /// Reports the document's root element through the out parameter, which stays null if the
        /// document is empty.
        /// </summary>
        private static void GetXmlRootNode(out XmlNode rootNode)
        {
            rootNode = null;
            try
            {
                rootNode = _xmlDoc.DocumentElement;
            }
            catch (Exception ex)
            {
                _eventLogExceptionReporter.ReportWithStack(ex);
            }
        }

        /// <summary>
        /// Searches for the named element at any depth below the root and returns the first match
        /// in document order.
        /// </summary>
        private static void GetXmlChildNode(string pelsaraXmlNode, out XmlNode childNode)
        {
            childNode = null;
            // An empty or null name returns a null node without touching the document.
            if (string.IsNullOrEmpty(pelsaraXmlNode)) return;
            try
            {
                XmlNode rootNode;
                GetXmlRootNode(out rootNode);
                if (rootNode == null) return;

                // The name is inserted into an XPath expression as it is given, so text that is
                // not a valid node test raises an exception; the catch reports it and childNode
                // stays null.
                childNode = rootNode.SelectSingleNode(@"descendant::" + pelsaraXmlNode);
            }
            catch (Exception ex)
            {
                _eventLogExceptionReporter.ReportWithStack(ex);
            }
        }

        private static string GetNodeInnerText(string pelsaraXmlNode)
        {
            XmlNode childNode;
            GetXmlChildNode(pelsaraXmlNode, out childNode);
            if (childNode != null) return childNode.InnerText;
            // A missing element is reported as an empty string, which callers treat as not found.
            return "";
        }

        /// <summary>
        /// Needs exactly four fields: "a;b; x ; y" splits into four parts and gives rpa "x" and rpq
        /// "y", while "a;b;c" (three parts) or "a;b;c;d;e" (five parts) returns false and leaves
        /// both outputs unchanged. The first two fields are never read.
        /// </summary>
        private bool GetRpx(string innerText, ref string rpa, ref string rpq)
        {
            if (string.IsNullOrEmpty(innerText)) return false;
            var split = innerText.Split(new[] { ';' });
            if (split.Length != 4) return false;
            rpa = split[2].Trim();
            rpq = split[3].Trim();
            return true;
        }

        /// <summary>
        /// The setters below follow one pattern: return early if the value is equal, otherwise
        /// store it and rewrite the whole file, so assigning the same value costs no disk write.
        /// </summary>
        public string ServicePassword
        {
            get { return _pelsaRaSettings.ServicePassword; }
            set
            {
                if (_pelsaRaSettings.ServicePassword == value) return;
                _pelsaRaSettings.ServicePassword = value;
                Serialize();
            }
        }

        public string PumpType
        {
            get { return _pelsaRaSettings.PumpType; }
            set
            {
                if (_pelsaRaSettings.PumpType == value) return;
                _pelsaRaSettings.PumpType = value;
                Serialize();
            }
        }

        public bool PumpKinkOn
        {
            get { return _pelsaRaSettings.PumpKinkOn; }
            set
            {
                if (_pelsaRaSettings.PumpKinkOn == value) return;
                _pelsaRaSettings.PumpKinkOn = value;
                Serialize();
            }
        }

        public double PumpKinkDelay
        {
            get { return _pelsaRaSettings.PumpKinkDelay; }
            set
            {
                // Doubles count as unchanged within 1e-07, so setting 2.5 and then 2.50000005 (a
                // difference of 5e-8) keeps 2.5 and does not save.
                if (Math.Abs(_pelsaRaSettings.PumpKinkDelay - value) < 1e-07) return;
                _pelsaRaSettings.PumpKinkDelay = value;
                Serialize();
            }
        }

        public bool PumpStartWithPlasmaOn
        {
            get { return _pelsaRaSettings.PumpStartWithPlasmaOn; }
            set
            {
                if (_pelsaRaSettings.PumpStartWithPlasmaOn == value) return;
                _pelsaRaSettings.PumpStartWithPlasmaOn = value;
                Serialize();
            }
        }

        public double PumpIdleSpeed
        {
            get { return _pelsaRaSettings.PumpIdleSpeed; }
            set
            {
                if (Math.Abs(_pelsaRaSettings.PumpIdleSpeed - value) < 1e-07) return;
                _pelsaRaSettings.PumpIdleSpeed = value;
                Serialize();
            }
        }

        public bool PumpStayOn
        {
            get { return _pelsaRaSettings.PumpStayOn; }
            set
            {
                if (_pelsaRaSettings.PumpStayOn == value) return;
                _pelsaRaSettings.PumpStayOn = value;
                Serialize();
            }
        }

        public int SampleFlushTime
        {
            get { return _pelsaRaSettings.SampleFlushTime; }
            set
            {
                if (_pelsaRaSettings.SampleFlushTime == value) return;
                _pelsaRaSettings.SampleFlushTime = value;
                Serialize();
            }
        }

        public double SampleFlushSpeed
        {
            get { return _pelsaRaSettings.SampleFlushSpeed; }
            set
            {
                if (Math.Abs(_pelsaRaSettings.SampleFlushSpeed - value) < 1e-07) return;
                _pelsaRaSettings.SampleFlushSpeed = value;
                Serialize();
            }
        }

        public int ReadDelayTime
        {
            get { return _pelsaRaSettings.ReadDelayTime; }
            set
            {
                if (_pelsaRaSettings.ReadDelayTime == value) return;
                _pelsaRaSettings.ReadDelayTime = value;
                Serialize();
            }
        }

        public double ReadAndAnalysisSpeed
        {
            get { return _pelsaRaSettings.ReadAndAnalysisSpeed; }
            set
            {
                if (Math.Abs(_pelsaRaSettings.ReadAndAnalysisSpeed - value) < 1e-07) return;
                _pelsaRaSettings.ReadAndAnalysisSpeed = value;
                Serialize();
            }
        }

        public int WashTime
        {
            get { return _pelsaRaSettings.WashTime; }
            set
            {
                if (_pelsaRaSettings.WashTime == value) return;
                _pelsaRaSettings.WashTime = value;
                Serialize();
            }
        }

        public double WashSpeed
        {
            get { return _pelsaRaSettings.WashSpeed; }
            set
            {
                if (Math.Abs(_pelsaRaSettings.WashSpeed - value) < 1e-07) return;
                _pelsaRaSettings.WashSpeed = value;
                Serialize();
            }
        }

        public string AutoSamplerName
        {
            get { return _pelsaRaSettings.AutoSamplerName; }
            set
            {
                if (_pelsaRaSettings.AutoSamplerName == value) return;
                _pelsaRaSettings.AutoSamplerName = value;
                Serialize();
            }
        }

        public string TrayName
        {
            get { return _pelsaRaSettings.TrayName; }
            set
            {
                if (_pelsaRaSettings.TrayName == value) return;
                _pelsaRaSettings.TrayName = value;
                Serialize();
            }
        }

        public int PortId
        {
            get { return _pelsaRaSettings.PortID; }
            set
            {
                if (_pelsaRaSettings.PortID == value) return;
                _pelsaRaSettings.PortID = value;
                Serialize();
            }
        }

        public string FilterFileName
        {
            get { return _pelsaRaSettings.FilterFileName; }
            set
            {
                if (_pelsaRaSettings.FilterFileName == value) return;
                _pelsaRaSettings.FilterFileName = value;
                Serialize();
            }
        }

        public bool GetterCompleted
        {
            get { return _pelsaRaSettings.GetterCompleted; }
            set
            {
                if (_pelsaRaSettings.GetterCompleted == value) return;

                _pelsaRaSettings.GetterCompleted = value;
                Serialize();
            }
        }

        /// <summary>
        /// The lifted == on nullable values treats null and null as equal and null and a number as
        /// different, so switching between null and a value always saves.
        /// </summary>
        public double? LastCompletedRegenerationDate
        {
            get { return _pelsaRaSettings.LastCompletedRegenerationDate; }
            set
            {
                if (_pelsaRaSettings.LastCompletedRegenerationDate == value) return;

                // The Specified companion flag is set to true on every change, including a change
                // to null, and no code here sets it back to false.
                _pelsaRaSettings.LastCompletedRegenerationDateSpecified = true;
                _pelsaRaSettings.LastCompletedRegenerationDate = value;
                Serialize();
            }
        }

        public string DiagLoggerExportFolder
        {
            get { return _pelsaRaSettings.DiagLoggerExportFolder; }
            set
            {
                if (_pelsaRaSettings.DiagLoggerExportFolder == value) return;

                _pelsaRaSettings.DiagLoggerExportFolder = value;
                Serialize();
            }
        }

        public int DiagLoggerFrequency
        {
            get { return _pelsaRaSettings.DiagLoggerFrequency; }
            set
            {
                if (_pelsaRaSettings.DiagLoggerFrequency == value) return;

                _pelsaRaSettings.DiagLoggerFrequency = value;
                Serialize();
            }
        }

        public string DiagLoggerFrequencyUnit
        {
            get { return _pelsaRaSettings.DiagLoggerFrequencyUnit; }
            set
            {
                if (_pelsaRaSettings.DiagLoggerFrequencyUnit == value) return;

                _pelsaRaSettings.DiagLoggerFrequencyUnit = value;
                Serialize();
            }
        }

        public string DiagLoggerDurationUnit
        {
            get { return _pelsaRaSettings.DiagLoggerDurationUnit; }
            set
            {
                if (_pelsaRaSettings.DiagLoggerDurationUnit == value) return;

                _pelsaRaSettings.DiagLoggerDurationUnit = value;
                Serialize();
            }
        }

        public int DiagLoggerDuration
        {
            get { return _pelsaRaSettings.DiagLoggerDuration; }
            set
            {
                if (_pelsaRaSettings.DiagLoggerDuration == value) return;

                _pelsaRaSettings.DiagLoggerDuration = value;
                Serialize();
            }
        }

        public string DiagLoggerFilterFile
        {
            get { return _pelsaRaSettings.DiagLoggerFilterFile; }
            set
            {
                if (_pelsaRaSettings.DiagLoggerFilterFile == value) return;

                _pelsaRaSettings.DiagLoggerFilterFile = value;
                Serialize();
            }
        }

        public bool TorchBoxState
        {
            get { return _pelsaRaSettings.TorchBoxState; }
            set
            {
                if (_pelsaRaSettings.TorchBoxState == value) return;

                _pelsaRaSettings.TorchBoxState = value;
                Serialize();
            }
        }

        public bool IsNebAndTorchGasTestRunning
        {
            get { return _pelsaRaSettings.NebAndTorchGasTest; }
            set
            {
                if (_pelsaRaSettings.NebAndTorchGasTest == value) return;

                _pelsaRaSettings.NebAndTorchGasTest = value;
                Serialize();
            }
        }

        public bool IsParametersOfflineFlagSet
        {
            get { return _pelsaRaSettings.ParametersOfflineFlag; }
            set
            {
                if (_pelsaRaSettings.ParametersOfflineFlag == value) return;

                _pelsaRaSettings.ParametersOfflineFlag = value;
                Serialize();
            }
        }

        public int BatchAutoStopWashTime
        {
            get { return _pelsaRaSettings.BatchAutoStopWashTime; }
            set
            {
                if (_pelsaRaSettings.BatchAutoStopWashTime == value) return;
                _pelsaRaSettings.BatchAutoStopWashTime = value;
                Serialize();
            }
        }

        public int? BatchAutoStopWashSpeed
        {
            get { return _pelsaRaSettings.BatchAutoStopWashSpeed; }
            set
            {
                if (_pelsaRaSettings.BatchAutoStopWashSpeed == value) return;

                // Same pattern as the other nullable setters: the Specified flag is raised before
                // the value is stored and saved.
                _pelsaRaSettings.BatchAutoStopWashSpeedSpecified = true;
                _pelsaRaSettings.BatchAutoStopWashSpeed = value;
                Serialize();
            }
        }

        public string EthernetInstrumentIp
        {
            get { return _pelsaRaSettings.EthernetInstrumentIP; }
            set
            {
                if (_pelsaRaSettings.EthernetInstrumentIP == value) return;

                _pelsaRaSettings.EthernetInstrumentIP = value;
                Serialize();
            }
        }

        /// <summary>
        /// Lets the IP be saved even when no load has run. In that case the save uses
        /// FileMode.Create, so the file is rewritten from the in-memory object, which may still
        /// hold only the constructor defaults plus this IP.
        /// </summary>
        public void SetEthernetIp(string ipAddress)
        {
            if (string.IsNullOrEmpty(_xmlFile))
            {
                _xmlFile = PelsaraRegistry.GetProgramDirectory() + PelsaraXmlFileName;
            }
            // Goes through the property setter, so an unchanged IP skips the save.
            EthernetInstrumentIp = ipAddress;
        }

        public int? EsiMaxDilutionFactor
        {
            get { return _pelsaRaSettings.ESIMaxDilutionFactor; }
            set
            {
                if (_pelsaRaSettings.ESIMaxDilutionFactor == value) return;

                _pelsaRaSettings.ESIMaxDilutionFactorSpecified = true;
                _pelsaRaSettings.ESIMaxDilutionFactor = value;
                Serialize();
            }
        }

        public int? Exr8CommsTimeoutSeconds
        {
            get { return _pelsaRaSettings.EXR8CommsTimeoutSeconds; }
            set
            {
                if (_pelsaRaSettings.EXR8CommsTimeoutSeconds == value) return;

                _pelsaRaSettings.EXR8CommsTimeoutSecondsSpecified = true;
                _pelsaRaSettings.EXR8CommsTimeoutSeconds = value;
                Serialize();
            }
        }

        /// <summary>
        /// Exposed through the interface; a change raises the Specified flag and saves immediately,
        /// like the other nullable settings.
        /// </summary>
        public bool? HasCustomConfigurationTable
        {
            get { return _pelsaRaSettings.CustomConfigurationTable; }
            set
            {
                if (_pelsaRaSettings.CustomConfigurationTable == value) return;

                _pelsaRaSettings.CustomConfigurationTableSpecified = true;
                _pelsaRaSettings.CustomConfigurationTable = value;
                Serialize();
            }
        }

        public bool? SmartTuneExpressRunStd
        {
            get { return _pelsaRaSettings.SmartTuneExpressRunStd; }
            set
            {
                if (_pelsaRaSettings.SmartTuneExpressRunStd == value) return;

                _pelsaRaSettings.SmartTuneExpressRunStdSpecified = true;
                _pelsaRaSettings.SmartTuneExpressRunStd = value;
                Serialize();
            }
        }

        public bool? SmartTuneExpressRunDrc
        {
            get { return _pelsaRaSettings.SmartTuneExpressRunDrc; }
            set
            {
                if (_pelsaRaSettings.SmartTuneExpressRunDrc == value) return;

                _pelsaRaSettings.SmartTuneExpressRunDrcSpecified = true;
                _pelsaRaSettings.SmartTuneExpressRunDrc = value;
                Serialize();
            }
        }

        public bool? SmartTuneExpressRunKed
        {
            get { return _pelsaRaSettings.SmartTuneExpressRunKed; }
            set
            {
                if (_pelsaRaSettings.SmartTuneExpressRunKed == value) return;

                _pelsaRaSettings.SmartTuneExpressRunKedSpecified = true;
                _pelsaRaSettings.SmartTuneExpressRunKed = value;
                Serialize();
            }
        }

        public double? SmartTuneExpressKedHighFlow
        {
            get { return _pelsaRaSettings.SmartTuneExpressKedHighFlow; }
            set
            {
                if (_pelsaRaSettings.SmartTuneExpressKedHighFlow == value) return;

                _pelsaRaSettings.SmartTuneExpressKedHighFlowSpecified = true;
                _pelsaRaSettings.SmartTuneExpressKedHighFlow = value;
                Serialize();
            }
        }

        public double? SmartTuneExpressKedLowFlow
        {
            get { return _pelsaRaSettings.SmartTuneExpressKedLowFlow; }
            set
            {
                if (_pelsaRaSettings.SmartTuneExpressKedLowFlow == value) return;

                _pelsaRaSettings.SmartTuneExpressKedLowFlowSpecified = true;
                _pelsaRaSettings.SmartTuneExpressKedLowFlow = value;
                Serialize();
            }
        }

        public double? SmartTuneExpressDrcFlow
        {
            get { return _pelsaRaSettings.SmartTuneExpressDrcFlow; }
            set
            {
                if (_pelsaRaSettings.SmartTuneExpressDrcFlow == value) return;

                _pelsaRaSettings.SmartTuneExpressDrcFlowSpecified = true;
                _pelsaRaSettings.SmartTuneExpressDrcFlow = value;
                Serialize();
            }
        }

        /// <summary>
        /// This setter has no equality check and no save; the new value stays in memory until
        /// another setter or a direct call writes the file.
        /// </summary>
        public int LogBookMaxRecordsEachMode
        {
            get { return _pelsaRaSettings.LogBookMaxRecordsEachMode; }
            set { _pelsaRaSettings.LogBookMaxRecordsEachMode = value; }
        }


        /// <summary>
        /// Read-only here; the value comes only from the loaded file.
        /// </summary>
        public string InstallAddress
        {
            get { return _pelsaRaSettings.InstallAddress; }
        }

        /// <summary>
        /// No equality check, so every assignment saves, even when the same object is assigned
        /// again.
        /// </summary>
        public PerformanceCheckCriteria StdPerformanceCheckCriteria
        {
            get { return _pelsaRaSettings.StdPerformanceCheckCriteria; }
            set
            {
                _pelsaRaSettings.StdPerformanceCheckCriteria = value;
                Serialize();
            }
        }

        public PerformanceCheckCriteria KedPerformanceCheckCriteria
        {
            get { return _pelsaRaSettings.KedPerformanceCheckCriteria; }
            set
            {
                _pelsaRaSettings.KedPerformanceCheckCriteria = value;
                Serialize();
            }
        }

        /// <summary>
        /// Same pattern as the other criteria properties: store the value and save with no
        /// comparison.
        /// </summary>
        public PerformanceCheckCriteria DrcPerformanceCheckCriteria
        {
            get { return _pelsaRaSettings.DrcPerformanceCheckCriteria; }
            set
            {
                _pelsaRaSettings.DrcPerformanceCheckCriteria = value;
                Serialize();
            }
        }

        /// <summary>
        /// Flag to check wheter PC3 cooler needs to be turn off with the plasma
        /// </summary>
        public bool? IsPC3AutomaticTurnOnOffwithPlasma
        {
            // Changes here stay in memory only; there is no save and no Specified flag is set.
            get { return _pelsaRaSettings.IsPC3AutomaticTurnOnOffwithPlasma; }
            set { _pelsaRaSettings.IsPC3AutomaticTurnOnOffwithPlasma = value; }
        }

        public int? SetpointTemperatureForPC3
        {
            get { return _pelsaRaSettings.SetpointTemperatureForPC3; }
            // Like the property above, this is saved only when some other setter later rewrites
            // the file.
            set { _pelsaRaSettings.SetpointTemperatureForPC3 = value; }
        }

        /// <summary>
        /// Follows the nullable pattern: skip if equal, raise the Specified flag, store, and save.
        /// </summary>
        public bool? UseRemoteDiagnostic
        {
            get { return _pelsaRaSettings.UseRemoteDiagnostic; }
            set
            {
                if (_pelsaRaSettings.UseRemoteDiagnostic == value) return;

                _pelsaRaSettings.UseRemoteDiagnosticSpecified = true;
                _pelsaRaSettings.UseRemoteDiagnostic = value;
                Serialize();
            }
        }

    }
}
