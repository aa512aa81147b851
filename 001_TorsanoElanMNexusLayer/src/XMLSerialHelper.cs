/*
 * Builds, serializes and parses command messages of type NexusCommandType. CreateCommand fills a
 * command header with three things: the numeric command type, the current XML version from
 * NexusDefines, and a readable description chosen by a large switch. The start-pump,
 * start-acquisition and test-command factories call CreateCommand and then attach one payload
 * object each. SerializeNexusCommand turns a command into an XML string with XmlSerializer, and
 * DeserializeNexusCommand turns such a string back into an object, so both ends must agree on the
 * NexusCommandType schema. Every method is static and no field is kept, so the helpers can be
 * called in any order.
 */
#region Using directives
using System;

using System.IO;
using System.Xml.Serialization;
using System.Xml;

#endregion
namespace Torsano.Elan.MNexusLayer
{
    /// <summary>
    /// Has no fields and keeps no state between calls. Callers reach every helper through the type
    /// name.
    /// </summary>
    public class XMLSerialHelper
    {
        /// <summary>
        /// Empty public constructor that adds no state. All other members are static, so an
        /// instance is never needed to build, write or read a command.
        /// </summary>
        public XMLSerialHelper()
        {
        }

        /// <summary>
        /// Writes the command object as XML text and returns it; DeserializeNexusCommand is the
        /// matching reader. The serializer walks NexusCommandType as that type's serialization
        /// settings define it. The output therefore holds the header plus whichever payload objects
        /// the caller attached, such as StartPeristalticPumpData from CreateCommandStartPump.
        /// </summary>
        public static string SerializeNexusCommand(NexusCommandType command)
        {
            // A StringWriter collects the output in memory. Its encoding is UTF-16, so the XML
            // declaration that XmlSerializer writes names utf-16 even though the result is
            // returned as an ordinary .NET string.
            TextWriter textWriter = new StringWriter();
            // Built for NexusCommandType on every call. DeserializeNexusCommand must use the same
            // type, or the root and member element names would not line up when the string is read
            // back.
            XmlSerializer serializer = new XmlSerializer(typeof(NexusCommandType));
            // Nothing is caught here. If the serializer cannot handle the object graph, the
            // exception goes straight to the caller and no partial string is returned.
            serializer.Serialize(textWriter, command);
            // Serialize has finished by this point, so ToString returns the complete document
            // rather than a fragment.
            return textWriter.ToString();
        }

        /// <summary>
        /// Returns a new command whose header holds three values: the numeric form of type, the
        /// current XML version and a text description. No payload is attached, so the specialised
        /// factories below add their own data after calling this. An enum value without a case
        /// here, including an integer cast to the enum, still yields a command, but its Description
        /// is empty. Example: CreateCommand(EnumCommandType.cmdStopPump) gives Type equal to
        /// (int)cmdStopPump and Description "Stop Pump".
        /// </summary>
        public static NexusCommandType CreateCommand(EnumCommandType type)
        {
            // A fresh object is made on each call, so a caller can change the returned command
            // without affecting any other command.
            NexusCommandType command = new NexusCommandType();

            // assign command header
        command.CommandHeader = new CommandHeaderType();
        // Type is stored as an Int32 rather than as the enum, so the XML carries the enum's
        // underlying number. Renumbering EnumCommandType would therefore change the value the
        // reading side receives for the same command.
        command.CommandHeader.Type = (Int32)type;
        // Every command is stamped with the same version constant when it is created. Changing
        // NexusDefines.currentXMLVersion changes the header of every command built afterwards.
        command.CommandHeader.Version = NexusDefines.currentXMLVersion;
        // Starting from String.Empty means an enum value with no matching case leaves the
        // description empty, not null.
        string typeName = String.Empty;
                        // The switch only chooses the Description text; it has no default branch
                        // and does not touch Type, Version or any payload. C# allows each enum
                        // value as a case label only once, but several values share the same text.
                        // Description therefore cannot identify a command; read CommandHeader.Type
                        // for that.
                        switch (type)
                        {
                            // The first group covers the non-test commands for acquisition, pump,
                            // plasma, method transfer and remote client state. Their texts are
                            // short action names.
                            case EnumCommandType.cmdStartAcquisition:
                                typeName = "Start Acquisition";
                                break;
                            case EnumCommandType.cmdStopAcquisition:
                                typeName = "Stop Acquisition";
                                break;
                            case EnumCommandType.cmdStartPump:
                                typeName = "Start Pump";
                                break;
                            case EnumCommandType.cmdStopPump:
                                typeName = "Stop Pump";
                                break;
                            case EnumCommandType.cmdStartPlasma:
                                typeName = "Start Plasma";
                                break;
                            case EnumCommandType.cmdStopPlasma:
                                typeName = "Stop Plasma";
                                break;
                            case EnumCommandType.cmdReceiveMethod:
                                typeName = "Receive Method";
                                break;
                            case EnumCommandType.cmdElanCanTakeControl:
                                typeName = "Elan Can Take Control";
                                break;
                            case EnumCommandType.cmdRemoteClientIsUp:
                                typeName = "Remote Client is Up";
                                break;
                            case EnumCommandType.cmdRemoteClientGone:
                                typeName = "Remote Client is Gone";
                                break;
                            // From here on most labels carry the cmdTST prefix. They share this
                            // switch with the non-test commands and get no separate handling: each
                            // one only picks a text.
                            case EnumCommandType.cmdTSTSendAcqData:
                                typeName = "Send Acquisition Data";
                                break;
                            case EnumCommandType.cmdTSTChromeraButton:
                                typeName = "Chromera Button";
                                break;
                            case EnumCommandType.cmdTSTFakeStartAcqFail:
                                typeName = "Fake Start Acquisition Fail";
                                break;
                            case EnumCommandType.cmdTSTFakeElanExit:
                                typeName = "Fake Elan Exits";
                                break;
                            case EnumCommandType.cmdTSTImitateElanStartAcquisition:
                                typeName = "Imitate Elan Start Acquisition";
                                break;
                            case EnumCommandType.cmdTSTFakeErrorFromElan:
                                typeName = "Fake Error From Elan";
                                break;
                            case EnumCommandType.cmdTSTImitateUserSwitchToChromera:
                                typeName = "Imitate User Switch To Chromera";
                                break;
                            case EnumCommandType.cmdTSTFakeReReadSettlingTimes:
                                typeName = "Imitate User Click on ReRead Settling Times";
                                break;
                            case EnumCommandType.cmdTSTFakeElanAvailability:
                                typeName = "Fake Elan Availability";
                                break;
                            case EnumCommandType.cmdTSTSetTorchPosition:
                                typeName = "Fake Setting of Torch Position";
                                break;
                            case EnumCommandType.cmdTSTGetInstrumentType:
                                typeName = "Fake Getting of Instrument Type";
                                break;
                            case EnumCommandType.cmdTSTGetInstallationType:
                                typeName = "Fake Getting of Installation Type";
                                break;
                            case EnumCommandType.cmdTSTClearScheduler:
                                typeName = "Fake Clear Scheduler";
                                break;
                            case EnumCommandType.cmdTSTAddSchedulerTask:
                                typeName = "Fake Adding Scheduler Task";
                                break;
                            case EnumCommandType.cmdTSTActivateAllTasks:
                                typeName = "Activate All Tasks";
                                break;
                            case EnumCommandType.cmdTSTDectivateTask:
                                typeName = "Deactivate Task";
                                break;
                            case EnumCommandType.cmdTSTStartStopScheduler:
                                typeName = "Start/Stop Scheduler";
                                break;
                            case EnumCommandType.cmdTSTGetTaskState:
                                typeName = "Get Task State";
                                break;
                            case EnumCommandType.cmdTSTGetSchedulerState:
                                typeName = "Get Scheduler State";
                                break;
                            case EnumCommandType.cmdTSTSchedulerWaitForCurrentTaskToComplete:
                                typeName = "Wait for current task to complete";
                                break;
                            case EnumCommandType.cmdTSTSchedulerWaitForCurrentTaskToStartRunning:
                                typeName = "Wait for current task to start running";
                                break;
                            case EnumCommandType.cmdTSTSchedulerWaitForSchedulerToComplete:
                                typeName = "Wait for scheduler to complete";
                                break;
                            case EnumCommandType.cmdTSTEthernetSendReceivedData:
                                typeName = "Fake Send Ethernet Received Data";
                                break;
                            case EnumCommandType.cmdTSTSendWriteCommand:
                                typeName = "Fake Send Write Command";
                                break;
                            case EnumCommandType.cmdTSTSendWaitCommand:
                                typeName = "Fake Send Wait Command";
                                break;
                            case EnumCommandType.cmdTSTSendReadCommand:
                                typeName = "Fake Send Read Command";
                                break;
                            case EnumCommandType.cmdTSTManipulateElanConfiguration:
                                typeName = "Fake Elan Configuration Save OR Load";
                                break;
                            case EnumCommandType.cmdTSTLoadMethod:
                                typeName = "Fake Load Method";
                                break;
                            case EnumCommandType.cmdTSTOpenDACFile:
                                typeName = "Fake Open DAC File";
                                break;
                            case EnumCommandType.cmdTSTSetSmartTuneToManual:
                                typeName = "Set SmartTune To Manual";
                                break;
                            case EnumCommandType.cmdTSTOpenSmartTuneFile:
                                typeName = "Fake Open Smart Tune File";
                                break;
                            case EnumCommandType.cmdTSTOpenMethodFile:
                                typeName = "Fake Open Method File";
                                break;
                            case EnumCommandType.cmdTSTGetAnalyteList:
                                typeName = "Fake Get Analyte List";
                                break;
                            case EnumCommandType.cmdTSTSelectParameter:
                                typeName = "Fake Select Optimization Parameter";
                                break;
                            case EnumCommandType.cmdTSTOptimize:
                                typeName = "Fake Start Optimization";
                                break;
                            case EnumCommandType.cmdTSTOptimizeFromFiles:
                                typeName = "Fake Start Optimization Using Data Files";
                                break;
                            case EnumCommandType.cmdTSTStopOptimize:
                                typeName = "Fake Stop Optimization";
                                break;
                            case EnumCommandType.cmdTSTIsFileChanged:
                                typeName = "Fake Method status Request";
                                break;
                            case EnumCommandType.cmdTSTGetOptimizedLensVoltage:
                                typeName = "Fake Get Optimized Lens Voltage";
                                break;
                            case EnumCommandType.cmdTSTGetPersistedX:
                                typeName = "Get Persisted X Value";
                                break;
                            case EnumCommandType.cmdTSTGetPersistedY:
                                typeName = "Get Persisted Y Value";
                                break;
                            case EnumCommandType.cmdTSTCloseEthernetConnection:
                                // For these three Ethernet connection cases, the description is
                                // the enum member name itself rather than a spaced phrase.
                                // Anything that displays Description shows that identifier.
                                typeName = "cmdTSTCloseEthernetConnection";
                                break;
                            case EnumCommandType.cmdTSTOpenEthernetConnectionWithResponse:
                                typeName = "cmdTSTOpenEthernetConnectionWithResponse";
                                break;
                            case EnumCommandType.cmdTSTOpenEthernetConnection:
                                typeName = "cmdTSTOpenEthernetConnection";
                                break;
                            case EnumCommandType.cmdTSTChangeMode:
                                typeName = "Change Mode Service/User";
                                break;
                            case EnumCommandType.cmdTSTSaveSmartTuneFile:
                                typeName = "Save SmartTuneFile";
                                break;
                            case EnumCommandType.cmdTSTSaveSmartTuneFileAndCheckResult:
                                typeName = "Save SmartTuneFile And Check Result";
                                break;
                            case EnumCommandType.cmdTSTSaveMethodFile:
                                typeName = "Save Method File";
                                break;
                            case EnumCommandType.cmdTSTSetOptimizationMethod:
                                typeName = "Set Optimization Method";
                                break;
                            case EnumCommandType.cmdTSTCreateNewFile:
                                typeName = "Create a New File";
                                break;
                            case EnumCommandType.cmdTSTAddOptimization:
                                typeName = "Add Optimization";
                                break;
                            case EnumCommandType.cmdTSTCheckAnalyteForDRCMethodDevelopment:
                                typeName = "Validate Analytes For DRC Method Development";
                                break;
                            case EnumCommandType.cmdTSTSetConcentration:
                                typeName = "Set the concentrations to the Analytes";
                                break;
                            case EnumCommandType.cmdTSTSetAcquisitionId:
                                typeName = "Set Acquisition ID for DRC Method Development";
                                break;
                            case EnumCommandType.cmdTSTSetASLocation:
                                typeName = "Set AS Location For DRC Method Development";
                                break;
                            case EnumCommandType.cmdTSTSetCellGasForDRCMethodDevelopment:
                                typeName = "Set Cell Gas For DRC Method Development";
                                break;
                            case EnumCommandType.cmdTSTSetRejectionForDRCMethodDevelopment:
                                typeName = "Set Rejection For DRC Method Development";
                                break;
                            case EnumCommandType.cmdTSTSetCellGasStartEndStep:
                                typeName = "Set Cell Gas Start End Step For DRC Method Development";
                                break;
                            case EnumCommandType.cmdTSTSetRejectionStartEndStep:
                                typeName = "Set Rejection Start End Step For DRC Method Development";
                                break;
                            case EnumCommandType.cmdTSTOptimizeDRC:
                                typeName = "Start Optimizing DRC Method Development";
                                break;
                            case EnumCommandType.cmdTSTSmartTuneOptimize:
                                typeName = "Run Optimize From SmartTune";
                                break;
                            case EnumCommandType.cmdTSTGetOptimumValue:
                                typeName = "GetOptimum Value From SmartTune";
                                break;
                            case EnumCommandType.cmdTSTPersistedZValue:
                                typeName = "Get Persisted Z Value";
                                break;
                            case EnumCommandType.cmdTSTGetSmartTuneResultSecondNode:
                                typeName = "Get SmartTune for the second node";
                                break;
                            case EnumCommandType.cmdTSTGetSmartTuneStatus:
                                typeName = "Get SmartTune Status";
                                break;
                            case EnumCommandType.cmdTSTGetReportData:
                                typeName = "Get data from optimization detail report section";
                                break;
                            case EnumCommandType.cmdTSTGetBatchAutocheckResult:
                                typeName = "Get Batch Autocheck Result";
                                break;
                            case EnumCommandType.cmdTSTSaveCurrentSmartTuneFile:
                                typeName = "Save Current SmartTune File";
                                break;
                            case EnumCommandType.cmdTSTCrossCalibratedPointsForAutoLens:
                                typeName = "Get Cross Calibrated Points For Auto Lens";
                                break;
                            case EnumCommandType.cmdTSTCrossCalibratedPointsForDualDetector:
                                typeName = "Get Cross Calibrated PointsFor Dual Detector";
                                break;
                            case EnumCommandType.cmdTSTEnableRampingInOptimization:
                                typeName = "Enable Ramping In Optimization";
                                break;
                            case EnumCommandType.cmdTSTWriteResultsToFile:
                                typeName = "Write Results to file";
                                break;
                            case EnumCommandType.cmdTSTGetPlasmaState:
                                typeName = "Get Plasma State";
                                break;
                            case EnumCommandType.cmdTSTPlasmaOn:
                                typeName = "Plasma On";
                                break;
                            case EnumCommandType.cmdTSTPlasmaOff:
                                typeName = "Plasma Off";
                                break;
                            case EnumCommandType.cmdTSTRunMassCalibration:
                                typeName = "Run Mass Calibration from File";
                                break;
                            case EnumCommandType.cmdTSTAutoLensSmartTuneOptimize:
                                typeName = "Run AutoLens Calibrations";
                                break;
                            case EnumCommandType.cmdTSTDetectorSmartTuneOptimize:
                                typeName = "Run Detector Optimization";
                                break;
                            case EnumCommandType.cmdTSTCheckCriteria:
                                typeName = "Check Criteria for optimization";
                                break;
                            case EnumCommandType.cmdTSTSetGlobalPumpSettings:
                                typeName = "Set Global Pump Settings";
                                break;
                            case EnumCommandType.cmdTSTGetGlobalPumpSettings:
                                typeName = "Get Global Pump Settings";
                                break;
                            case EnumCommandType.cmdTSTLoadGlobalPumpSettings:
                                typeName = "Load Global Pump Settings";
                                break;
                            case EnumCommandType.cmdTSTStoreGlobalPumpSettings:
                                typeName = "Store Global Pump Settings";
                                break;
                            case EnumCommandType.cmdTSTGetMethodPumpSettings:
                                typeName = "Get Method Pump Settings";
                                break;
                            case EnumCommandType.cmdTSTGetSmartTunePumpSettings:
                                typeName = "Get SmartTune Pump Settings";
                                break;
                            case EnumCommandType.cmdTSTSetMethodPumpSettings:
                                typeName = "Set Method Pump Settings";
                                break;
                            case EnumCommandType.cmdTSTSetSmartTunePumpSettings:
                                typeName = "Set SmartTune Pump Settings";
                                break;
                            case EnumCommandType.cmdTSTSchedulerSkip:
                                typeName = "Skip a Scheduler Task";
                                break;
                            case EnumCommandType.cmdTSTSmartTunePulseValue:
                                typeName = "SmartTune Pulse Value";
                                break;
                            case EnumCommandType.cmdTSTSmartTuneAnalogValue:
                                typeName = "SmartTune Analog Value";
                                break;
                            case EnumCommandType.cmdTSTSmartTuneSuccessful:
                                typeName = "SmartTune Successful?";
                                break;
                            case EnumCommandType.cmdTSTLoadDefaultScheduler:
                                typeName = "Load Default Scheduler";
                                break;
                            case EnumCommandType.cmdTSTAreAllTasksChecked:
                                typeName = "Are All Tasks Completed";
                                break;
                            case EnumCommandType.cmdTSTSetTask:
                                typeName = "Set Task Options";
                                break;
                            case EnumCommandType.cmdTSTClickCheckBoxTask:
                                typeName = "Click the checkbox of a certain task";
                                break;
                            case EnumCommandType.cmdTSTTurnPlasmaOn:
                                typeName = "Turn on the FAKE plasma";
                                break;
                            case EnumCommandType.cmdTSTOpenTuneFile:
                                typeName = "Open Tune File";
                                break;
                            case EnumCommandType.cmdTSTGetCheckBoxTask:
                                typeName = "Get the Checkbox Task state";
                                break;
                            case EnumCommandType.cmdTSTStopFromMeasurementWindow:
                                typeName = "Stop Through Measurement Status Window";
                                break;
                            case EnumCommandType.cmdTSTGetAutoStartTime:
                                typeName = "Get AutoStart Time";
                                break;
                            case EnumCommandType.cmdTSTGetWarmupTime:
                                typeName = "Get Warmup Time";
                                break;
                            case EnumCommandType.cmdTSTGetWarmupSpeed:
                                typeName = "Get Warmup Speed";
                                break;
                            case EnumCommandType.cmdTSTGetSmartTuneFilename:
                                typeName = "Get SmartTune Filename";
                                break;
                            case EnumCommandType.cmdTSTGetWaitSpeed:
                                typeName = "Get Wait Speed";
                                break;
                            case EnumCommandType.cmdTSTGetAnalyzeSamplesFilename:
                                typeName = "Get Analyze Samples Filename";
                                break;
                            case EnumCommandType.cmdTSTGetAnalyzeSamplesDatasetFolder:
                                typeName = "Get Analyze Samples Dataset Folder";
                                break;
                            case EnumCommandType.cmdTSTGetWashTime:
                                typeName = "Get Wash Time";
                                break;
                            case EnumCommandType.cmdTSTGetWashSpeed:
                                typeName = "Get Wash Speed";
                                break;
                            case EnumCommandType.cmdTSTStoreScheduler:
                                typeName = "Store Scheduler";
                                break;
                            case EnumCommandType.cmdTSTLoadScheduler:
                                typeName = "Load Scheduler";
                                break;
                            case EnumCommandType.cmdTSTCheckMethodExists:
                                typeName = "Check Method Exists";
                                break;
                            case EnumCommandType.cmdTSTAreSmartTuneGeneralSettingsValid:
                                typeName = "Are SmartTune General Settings Valid";
                                break;
                            case EnumCommandType.cmdTSTFileExists:
                                typeName = "File Exists";
                                break;
                            case EnumCommandType.cmdTSTFolderExists:
                                typeName = "Folder Exists";
                                break;
                            case EnumCommandType.cmdTSTIsTaskEditable:
                                typeName = "Is Task Editable";
                                break;
                            case EnumCommandType.cmdTSTIsTaskRemovable:
                                typeName = "Is Task Removable";
                                break;
                            case EnumCommandType.cmdTSTCheckOptimizationItem:
                                typeName = "Check Optimization Item";
                                break;
                            case EnumCommandType.cmdTSTActivateSmartTuneWindow:
                                typeName = "Show SmartTune Window";
                                break;
                            case EnumCommandType.cmdTSTGetRangeValues:
                                typeName = "Get Range Values";
                                break;
                            case EnumCommandType.cmdTSTGetSmartTuneMethodName:
                                typeName = "Get SmartTune Method Name";
                                break;
                            case EnumCommandType.cmdTSTCanRunSmartTuneFile:
                                typeName = "Can Run SmartTune File";
                                break;
                            case EnumCommandType.cmdTSTGetOptimizationItemIndex:
                                typeName = "Get the Current Selection of Optimization Item";
                                break;
                            case EnumCommandType.cmdTSTSetRangeValue:
                                typeName = "Set the new Range Values for the Optimization Item";
                                break;
                            case EnumCommandType.cmdTSTEnableMGF:
                                typeName = "Enable MGF";
                                break;
                            case EnumCommandType.cmdTSTGetLastMessage:
                                typeName = "Get Last Message";
                                break;
                            case EnumCommandType.cmdTSTDeleteOptimization:
                                typeName = "Delete Optimization";
                                break;
                            case EnumCommandType.cmdTSTSelectOptimization:
                                typeName = "Select Optimization";
                                break;
                            case EnumCommandType.cmdTSTIsTaskMovable:
                                typeName = "Is Task Movable";
                                break;
                            case EnumCommandType.cmdTSTGetRamp:
                                typeName = "Get the Ramp Value";
                                break;
                            // The same text is used by cmdTSTGetCriterionBackground below, so
                            // those two commands have identical descriptions.
                            case EnumCommandType.cmdTSTGetCriterionIntensity:
                                typeName = "Get the Criterion as a String";
                                break;
                            // Shares its text with cmdTSTSetCriterionBackground below, another
                            // pair that only Type can tell apart.
                            case EnumCommandType.cmdTSTSetCriterionIntensity:
                                typeName = "Set the Criterion";
                                break;
                            case EnumCommandType.cmdTSTGetCriterionBackground:
                                typeName = "Get the Criterion as a String";
                                break;
                            case EnumCommandType.cmdTSTSetCriterionBackground:
                                typeName = "Set the Criterion";
                                break;
                            case EnumCommandType.cmdTSTSetRamp:
                                typeName = "Set the Ramp Value";
                                break;
                            case EnumCommandType.cmdTSTIsTaskCheckable:
                                typeName = "Is Task Checkable";
                                break;
                            case EnumCommandType.cmdTSTGetSelectedCriteriaAnalytes:
                                typeName = "Get the Analytes for the Selected Criteria";
                                break;
                            case EnumCommandType.cmdTSTGetAnalytes:
                                typeName = "Get all the Analytes";
                                break;
                            case EnumCommandType.cmdTSTGetMassCalibCriterion:
                                typeName = "Get Mass Calibration Criterion";
                                break;
                            case EnumCommandType.cmdTSTGetDetectorMethodName:
                                typeName = "Get Detector Method Name";
                                break;
                            case EnumCommandType.cmdTSTSetDetectorPulseMethodName:
                                typeName = "Set Detector Pulse Method Name";
                                break;
                            case EnumCommandType.cmdTSTSetDetectorAnalogMethodName:
                                typeName = "Set Detector Analog Method Name";
                                break;
                            case EnumCommandType.cmdTSTGetDetectorRange:
                                typeName = "Get Detector Range";
                                break;
                            case EnumCommandType.cmdTSTGetDetectorCriterion:
                                typeName = "Get Detector Criterion";
                                break;
                            case EnumCommandType.cmdTSTSetMassCalibCriterion:
                                typeName = "Set Mass Calibration Criterion";
                                break;
                            case EnumCommandType.cmdTSTSetDetectorRange:
                                typeName = "Set Detector Range";
                                break;
                            case EnumCommandType.cmdTSTSetDetectorCriterion:
                                typeName = "Set Detector Criterion";
                                break;
                            case EnumCommandType.cmdTSTAddAllOptimization:
                                typeName = "Add All Optimizations";
                                break;
                            case EnumCommandType.cmdTSTGetDacMinMax:
                                typeName = "Get DAC Min and Max";
                                break;
                            case EnumCommandType.cmdTSTSetInitialStart:
                                typeName = "Set InitialStart";
                                break;
                            case EnumCommandType.cmdTSTSetSMTOptionsFailedRetriesAction:
                                typeName = "Set SMT Options Failed Retries Action";
                                break;
                            case EnumCommandType.cmdTSTOptimizationResults:
                                typeName = "Optimization Results";
                                break;
                            case EnumCommandType.cmdTSTIsButtonEnabled:
                                typeName = "Is Button Enabled";
                                break;
                            case EnumCommandType.cmdTSTSetFormulaCriterionEnableForRegularOpt:
                                typeName = "Set Formula Criterion Enable For Regular Opt";
                                break;
                            case EnumCommandType.cmdTSTSetMethodForOptimization:
                                typeName = "Set Method For Optimization";
                                break;
                            case EnumCommandType.cmdTSTSetASLocationForOptimization:
                                typeName = "Set AS Location For Optimization";
                                break;
                            case EnumCommandType.cmdTSTSaveSmartTuneFileAs:
                                typeName = "Save SmartTune File As";
                                break;
                            case EnumCommandType.cmdTSTGetStopIfCriteriaAchieve:
                                typeName = "Get Stop If Criteria Achieve";
                                break;
                            case EnumCommandType.cmdTSTGetCriteriaLine:
                                typeName = "Get Criteria Line";
                                break;
                            case EnumCommandType.cmdTSTSetCriteriaLine:
                                typeName = "Set Criteria Line";
                                break;
                            case EnumCommandType.cmdTSTGetPeakWidthOnly:
                                typeName = "Get the Peak Width Only Value";
                                break;
                            case EnumCommandType.cmdTSTSetPeakWidthOnly:
                                typeName = "Set the Peak Width Only Value";
                                break;
                            case EnumCommandType.cmdTSTSetMethodName:
                                typeName = "Set the Method Name";
                                break;
                            case EnumCommandType.cmdTSTGetDefault:
                                typeName = "Get the Default for the Range";
                                break;
                            case EnumCommandType.cmdTSTSetDVLensVoltageRange:
                                typeName = "Set Detector Voltage Lens Voltage Range";
                                break;
                            case EnumCommandType.cmdTSTGetDVLensVoltageRange:
                                typeName = "Get Detector Voltages Lens Voltage Range";
                                break;
                            case EnumCommandType.cmdTSTSetDetectorVoltageMethod:
                                typeName = "Set Detector Voltage Method Filenames";
                                break;
                            case EnumCommandType.cmdTSTRemoveRetry:
                                typeName = "Remove Detector Voltage Retry";
                                break;
                            case EnumCommandType.cmdTSTGetRetryCount:
                                typeName = "Get Retry Count";
                                break;
                            case EnumCommandType.cmdTSTSetStopIfCriteriaAchieve:
                                typeName = "Set Stop If Criteria Achieve";
                                break;
                            case EnumCommandType.cmdTSTQuickOptimize:
                                typeName = "Quick Optimize";
                                break;
                            case EnumCommandType.cmdTSTAddRetry:
                                typeName = "Add A Retry";
                                break;
                            case EnumCommandType.cmdTSTAddDetectorRetry:
                                typeName = "Add A Detector Retry";
                                break;
                            case EnumCommandType.cmdTSTSmartTuneResult:
                                typeName = "Get the Smarttune result";
                                break;
                            case EnumCommandType.cmdTSTGetCriteriaSelected:
                                typeName = "Get the selected Criteria";
                                break;
                            case EnumCommandType.cmdTSTSetCriteria:
                                typeName = "Set the Criteria";
                                break;
                            case EnumCommandType.cmdTSTGetCriteriaOperator:
                                typeName = "Get the Criteria Operator";
                                break;
                            case EnumCommandType.cmdTSTGetCriteriaComparator:
                                typeName = "Get the Criteria Comparator";
                                break;
                            case EnumCommandType.cmdTSTGetCriteriaTarget:
                                typeName = "Get the Criteria Targets";
                                break;
                            case EnumCommandType.cmdTSTSetCriterionFormula:
                                typeName = "Set the Criteria Formula";
                                break;
                            case EnumCommandType.cmdTSTStopSmartTuneIfCriteriaAchievedSelected:
                                typeName = "Stop SmartTune If Criteria Achieved Selected";
                                break;
                            case EnumCommandType.cmdTSTSetStopSmartTuneIfCriteriaAchieved:
                                typeName = "Set Stop SmartTune If Criteria Achieved";
                                break;
                            case EnumCommandType.cmdTSTDailyPerfAnalyteSelection:
                                typeName = "Get Daily Performance Analyte Selection";
                                break;
                            case EnumCommandType.cmdTSTDailyPerfRSDSelection:
                                typeName = "Get Daily Performance RSD Selection";
                                break;
                            case EnumCommandType.cmdTSTSwitchDailyPerfAnalytesSelected:
                                typeName = "Set Daily Performance Analyte Selection";
                                break;
                            case EnumCommandType.cmdTSTSetOptimizationFileName:
                                typeName = "Set Optimization File Name";
                                break;
                            case EnumCommandType.cmdTSTSetTuningFileName:
                                typeName = "Set Tuning File Name";
                                break;
                            case EnumCommandType.cmdTSTSetDatasetFolderName:
                                typeName = "Set Dataset Folder Name";
                                break;
                            case EnumCommandType.cmdTSTGetDailyPerfAnalyte:
                                typeName = "Get Daily Perf Analyte";
                                break;
                            case EnumCommandType.cmdTSTGetDailyPerfComparator:
                                typeName = "Get Daily Perf Comparator";
                                break;
                            case EnumCommandType.cmdTSTGetDailyPerfTarget:
                                typeName = "Get Daily Perf Target";
                                break;
                            case EnumCommandType.cmdTSTGetDailyPerfRSDTarget:
                                typeName = "Get Daily Perf RSD Target";
                                break;
                            case EnumCommandType.cmdTSTSetDailyPerfTargets:
                                typeName = "Set All Daily Perf Targets";
                                break;
                            case EnumCommandType.cmdTSTSwapDailyPerfComparators:
                                typeName = "Swap All Daily Perf Comparators";
                                break;
                            case EnumCommandType.cmdTSTRemoveDailyPerfFormula:
                                typeName = "Remove Daily Perf Formula";
                                break;
                            case EnumCommandType.cmdTSTAddDailyPerfFormula:
                                typeName = "Add Daily Perf Formula";
                                break;
                            case EnumCommandType.cmdTSTSetAnalogDacValue:
                                typeName = "Set Analog Dac Value";
                                break;
                            case EnumCommandType.cmdTSTSetPulseDacValue:
                                typeName = "Set Pulse Dac Value";
                                break;
                            case EnumCommandType.cmdTSTSaveDacFile:
                                typeName = "Save Dac File";
                                break;
                            case EnumCommandType.cmdTSTCheckASLocation:
                                typeName = "Check AS Location in SmartTune";
                                break;
                            case EnumCommandType.cmdTSTSetCurrentOptimizationASLocation:
                                typeName = "Set AS Location in SmartTune";
                                break;
                            case EnumCommandType.cmdTSTSetDACValue:
                                typeName = "Set the DAC Value";
                                break;
                            case EnumCommandType.cmdTSTSetCurrentDACValue:
                                typeName = "Set the current profile DAC Value";
                                break;
                            case EnumCommandType.cmdTSTSetGasFlowDelay:
                                typeName = "Set Gas Flow Delay";
                                break;
                            case EnumCommandType.cmdTSTGetDACValue:
                                typeName = "Get the DAC Value";
                                break;
                            case EnumCommandType.cmdTSTGetCurrentDACValue:
                                typeName = "Get the current profile DAC Value";
                                break;
                            case EnumCommandType.cmdTSTGetCurrentDACMaxValue:
                                typeName = "Get the current profile DAC Max Value";
                                break;
                            case EnumCommandType.cmdTSTGetSmartTuneResult:
                                typeName = "Get SmartTune Result";
                                break;
                            case EnumCommandType.cmdTSTGetSmartTuneSummary:
                                typeName = "Get SmartTune Summary";
                                break;
                            case EnumCommandType.cmdTSTSmartTuneUseManualSampling:
                                typeName = "Smart Tune Use Manual Sampling";
                                break;
                            case EnumCommandType.cmdTSTOpenDatasetFolder:
                                typeName = "Open Dataset Folder";
                                break;
                            case EnumCommandType.cmdTSTDefaultMassRange:
                                typeName = "Get Minimum/Maximum mass";
                                break;
                            case EnumCommandType.cmdTSTGetMethodData:
                                typeName = "Get Method Data";
                                break;
                            case EnumCommandType.cmdTSTGetCurrentMethodAnalytes:
                                typeName = "Get Current Method Analytes";
                                break;
                            case EnumCommandType.cmdTSTGetSampleData:
                                typeName = "Get Sample Data";
                                break;
                            case EnumCommandType.cmdTSTGetSmartTuneData:
                                typeName = "Get SmartTune Data";
                                break;
                            case EnumCommandType.cmdTSTTorchXYValidation:
                                typeName = "Get valid torch XY position";
                                break;
                            case EnumCommandType.cmdTSTIsRetryRun:
                                typeName = "Check if Retry was run or not";
                                break;
                            case EnumCommandType.cmdTSTIsNewSmartTuneFile:
                                typeName = "Is New SmartTune File Created";
                                break;
                            case EnumCommandType.cmdTSTSetSpinBoxValue:
                                typeName = "Set spin box value";
                                break;
                            case EnumCommandType.cmdTSTGetSpinBoxValue:
                                typeName = "Get spin box value";
                                break;
                            case EnumCommandType.cmdTSTSpinBoxIncrement:
                                typeName = "Increment spin box";
                                break;
                            case EnumCommandType.cmdTSTDestroySpinBoxForTest:
                                typeName = "Destroy spin box for test";
                                break;
                            case EnumCommandType.cmdTSTCreateSpinBoxForTest:
                                typeName = "Create spin box for test";
                                break;
                            case EnumCommandType.cmdTSTSetSpinBoxStepSize:
                                typeName = "set spin box step size";
                                break;
                            case EnumCommandType.cmdTSTSetSpinBoxMaximumValue:
                                typeName = "set spin box maximum value";
                                break;
                            case EnumCommandType.cmdTSTSetSpinBoxMinimumValue:
                                typeName = "set spin box manimum value";
                                break;
                            case EnumCommandType.cmdTSTSpinBoxDecrement:
                                typeName = "decrement spin box";
                                break;
                            case EnumCommandType.cmdTSTSetSpinBoxValueWithoutEnterKey:
                                typeName = "Set Spin Box Value without Enter Key";
                                break;
                            case EnumCommandType.cmdTSTAddTask:
                                typeName = "Add a task to scheduler";
                                break;
                            case EnumCommandType.cmdTSTGetSchedulerData:
                                typeName = "Get default scheduler content";
                                break;
                            case EnumCommandType.cmdTSTSchedulerUILogic:
                                typeName = "Test the scheduler UI logic";
                                break;
                            case EnumCommandType.cmdTSTGetDacData:
                                typeName = "Get dac file content";
                                break;
                            case EnumCommandType.cmdTstValidMethod:
                                typeName = "Valid pieces in method file";
                                break;
                            case EnumCommandType.cmdTstValidSampleFile:
                                typeName = "Valid sample file";
                                break;
                            case EnumCommandType.cmdTSTOpenSampleFile:
                                typeName = "Open Sample File";
                                break;
                            case EnumCommandType.cmdTSTNewSampleFile:
                                typeName = "New Sample File";
                                break;
                            case EnumCommandType.cmdTSTWashOverride:
                                typeName = "Get WashOverride values from sample file as a string";
                                break;
                            case EnumCommandType.cmdTSTGetDACValueFromSmartTune:
                                typeName = "Get value for the DAC of the first optimization in Smarttune";
                                break;
                            case EnumCommandType.cmdTSTGetMassCalibrationDACValue:
                                typeName = "Get MassCalibration DAC Value from tuning";
                                break;
                            case EnumCommandType.cmdTSTGetResolutionDACValue:
                                typeName = "Get Resolution DAC Value from tuning";
                                break;
                            case EnumCommandType.cmdTSTSetTuningMassAndResolutionDACValue:
                                typeName = "Set MassCalibration DAC Value and Resolution DAC Value to tuning data";
                                break;
                            case EnumCommandType.cmdTSTSaveTuneFile:
                                typeName = "Save Tuning File";
                                break;
                            case EnumCommandType.cmdTSTSetSchedulerState:
                                typeName = "Set Scheduler State";
                                break;
                            case EnumCommandType.cmdTSTStartMessageListener:
                                typeName = "Start Message Listener";
                                break;
                            case EnumCommandType.cmdTSTAnalyzeSample:
                                typeName = "Analyze Sample";
                                break;
                            case EnumCommandType.cmdTSTAnalyzeBatch:
                                typeName = "Analyze Batch";
                                break;
                            case EnumCommandType.cmdTstValidSmartTuneFileForOptimize:
                                typeName = "Validate SmartTune file for Optimize";
                                break;
                            case EnumCommandType.cmdTstSetDRCMDWindowControlsStatus:
                                typeName = "Get the status of the controls in the DRCMD window";
                                break;
                            case EnumCommandType.cmdTstValidSmartTuneFileForQuickOptimize:
                                typeName = "Validate SmartTune file for QuickOptimize";
                                break;
                            case EnumCommandType.cmdTstValidSmartTuneFileForSave:
                                typeName = "Validate SmartTune file for Save";
                                break;
                            case EnumCommandType.cmdTSTDoTuning:
                                typeName = "Do Tuning";
                                break;
                            case EnumCommandType.cmdTSTLoadE4ConfigFile:
                                typeName = "Load ElanConfig File";
                                break;
                            case EnumCommandType.cmdTSTSkipDelays:
                                typeName = "Skip the damn delays";
                                break;
                            case EnumCommandType.cmdTSTAnalyzeSampleManual:
                                typeName = "Start analyzing the sample";
                                break;
                            case EnumCommandType.cmdTSTAddAnalyte:
                                typeName = "Add analyte to method";
                                break;
                            case EnumCommandType.cmdTSTCalibrationSampleDefaultWeight:
                                typeName = "Set Calibration Sample Default Weight";
                                break;
                            case EnumCommandType.cmdTSTCalibrationSpikeMassWeightUnit:
                                typeName = "Set Calibration Spike Mass Weight Unit";
                                break;
                            case EnumCommandType.cmdTSTCalibrationSampleDefaultUnit:
                                typeName = "Set Calibration Sample Default Unit";
                                break;
                            case EnumCommandType.cmdTSTAddMassRange:
                                // The text ends with a space, and Description stores it exactly as
                                // written. A string comparison against this description must
                                // include that trailing space.
                                typeName = "Add the Mass Range to ";
                                break;
                            case EnumCommandType.cmdTSTGetCurrentSamplePumpSettings:
                                typeName = "Get the Current sample pump settings";
                                break;
                            case EnumCommandType.cmdTSTSetBlankWashTime:
                                typeName = "Set Blank Wash Override Time for method";
                                break;
                            case EnumCommandType.cmdTSTCreateNewMethodFile:
                                typeName = "Create a new method File";
                                break;
                            case EnumCommandType.cmdTSTEnableQC:
                                typeName = "Enable QC Check in Method";
                                break;
                            case EnumCommandType.cmdTSTDetector:
                                typeName = "Set the Detector for Method";
                                break;
                            case EnumCommandType.cmdTSTLoadBatchFile:
                                typeName = "Load the Batch File";
                                break;
                            case EnumCommandType.cmdTSTAutoLens:
                                typeName = "Set the AutoLens for Method";
                                break;
                            case EnumCommandType.cmdTSTQCStandard1Concentration:
                                typeName = "Set the QC Standard 1 Concentration";
                                break;
                            case EnumCommandType.cmdTSTQCMeasurementFrequency:
                                typeName = "Set the QC Measurement Frequency";
                                break;
                            case EnumCommandType.cmdTSTCalibrationSampleAdditionData:
                                typeName = "Set the Calibration External Addition Data";
                                break;
                            case EnumCommandType.cmdTSTCalibrationExternalStandardData:
                                typeName = "Set the Calibration External Standard Data";
                                break;
                            case EnumCommandType.cmdTSTCalibrationStandardRatio:
                                typeName = "Set the Calibration Standard Ratio";
                                break;
                            case EnumCommandType.cmdTSTCalibrationStandard1Concentration:
                                typeName = "Set the Calibration Standard 1 Concentration";
                                break;
                            case EnumCommandType.cmdTSTSampleType:
                                typeName = "Set the Sample Type";
                                break;
                            case EnumCommandType.cmdTSTSetStandardWashTime:
                                typeName = "Set the Standard Wash Override time for Methods";
                                break;
                            case EnumCommandType.cmdTSTLoadFileFromDataset:
                                typeName = "Load the File from Dataset";
                                break;
                            case EnumCommandType.cmdTSTSelectDatasetRow:
                                typeName = "Select the row in the Dataset";
                                break;
                            case EnumCommandType.cmdTSTOpenWorkspace:
                                typeName = "Open the Workspace file";
                                break;
                            case EnumCommandType.cmdTSTSaveWorkspace:
                                typeName = "Save the Workspace file";
                                break;
                            case EnumCommandType.cmdTSTEnableMeasurementStatusSleep:
                                typeName = "Enable or disable Measurement status Window sleep during simulation";
                                break;
                            case EnumCommandType.cmdTSTCompareDRCMDDatasets:
                                typeName = "Compare DRCMD Datasets";
                                break;
                            case EnumCommandType.cmdTSTDRCCreateMethod:
                                typeName = "Create Method From DRC";
                                break;
                            case EnumCommandType.cmdTSTGetDRCMD_UI_Info:
                                typeName = "Get UI information from DRC_MD";
                                break;
                            case EnumCommandType.cmdTSTGetAnalyteIndexFromMethod:
                                typeName = "Get analyte index from method";
                                break;
                            case EnumCommandType.cmdTSTIsQuantAnalysisMethod:
                                typeName = "Checks if currently loaded method is Quant";
                                break;
                            case EnumCommandType.cmdTSTGetSchedulerStatusBarState:
                                typeName = "Get the Statusbar String in the Scheduler pane";
                                break;
                            case EnumCommandType.cmdTSTSetOtherCellGasValue:
                                typeName = "Set the cell gas constant";
                                break;
                            case EnumCommandType.cmdTSTSetOtherRejectionValue:
                                typeName = "Set the rejection constant";
                                break;
                            case EnumCommandType.cmdTSTGetOptimunCellGasA:
                                typeName = "Get the Optimum Cell Gas A from DRC";
                                break;
                            case EnumCommandType.cmdTSTGetOptimunCellGasB:
                                typeName = "Get the Optimum Cell Gas B from DRC";
                                break;
                            case EnumCommandType.cmdTSTGetOptimunRejectionA:
                                typeName = "Get the Optimum Rejection A from DRC";
                                break;
                            case EnumCommandType.cmdTSTGetOptimunRejectionQ:
                                typeName = "Get the Optimum Rejection Q from DRC";
                                break;
                            case EnumCommandType.cmdTSTGetBECforAnalyte:
                                typeName = "Get the BEC from DRC";
                                break;
                            case EnumCommandType.cmdTSTGetBEC:
                                typeName = "Get BEC";
                                break;
                            case EnumCommandType.cmdTSTGetSensitivity:
                                typeName = "Get Sensitivity";
                                break;
                            case EnumCommandType.cmdTSTGetRelativeBECDifference:
                                typeName = "Get Relative BEC Difference";
                                break;
                            case EnumCommandType.cmdTSTGetFlatnessOptimum:
                                typeName = "Get Flatness Optimum";
                                break;
                            case EnumCommandType.cmdTSTGetRelativeBECDiff:
                                typeName = "Get Relative BEC Diff";
                                break;
                            case EnumCommandType.cmdTSTStopMessageListener:
                                typeName = "Stop messageListener";
                                break;
                            case EnumCommandType.cmdTSTGetPersistedZ:
                                typeName = "Get Persisted Z position";
                                break;
                            case EnumCommandType.cmdTSTGetApplytoDRCmode:
                                typeName = "Get the ApplytoDRCMode checkbox state";
                                break;
                            case EnumCommandType.cmdTSTSetApplytoDRCmode:
                                typeName = "Set the ApplytoDRCMode checkbox state";
                                break;
                            case EnumCommandType.cmdTSTGetConstants:
                                typeName = "Get the Constants as String";
                                break;
                            case EnumCommandType.cmdTSTGetMatrixFile:
                                typeName = "Get the Matrix File Name";
                                break;
                            case EnumCommandType.cmdTSTSetDRCMD_SpikeFile:
                                typeName = "Set the Spike File Name";
                                break;
                            case EnumCommandType.cmdTSTSetDRCMD_MatrixFile:
                                typeName = "Set the Matrix File Name";
                                break;
                            case EnumCommandType.cmdTSTGetSpikedMatrixFile:
                                typeName = "Get the Spiked matrix File Name";
                                break;
                            case EnumCommandType.cmdTSTGetMatrixDateTime:
                                typeName = "Get the Matrix Date Time";
                                break;
                            case EnumCommandType.cmdTSTGetSpikedMatrixDateTime:
                                typeName = "Get the Spiked Matrix Date Time";
                                break;
                            case EnumCommandType.cmdTSTIsMatrixFileValid:
                                typeName = "Is Matrix File Valid";
                                break;
                            case EnumCommandType.cmdTSTIsSpikedMatrixFileValid:
                                typeName = "Is Spiked Matrix File Valid";
                                break;
                            case EnumCommandType.cmdTSTCheckReprocessWithOriginal:
                                typeName = "Check reprocess with original conditions checkbox";
                                break;
                            // Both this case and cmdTSTReprocessUI below get "Run reprocess", so
                            // the description alone does not show which of the two was sent.
                            case EnumCommandType.cmdTSTRunReprocessFromDataset:
                                typeName = "Run reprocess";
                                break;
                            case EnumCommandType.cmdTSTReporterReprocessFromDataset:
                                typeName = "Reporter Reprocess From Dataset";
                                break;
                            // Same text as cmdTSTRunReprocessFromDataset above.
                            case EnumCommandType.cmdTSTReprocessUI:
                                typeName = "Run reprocess";
                                break;
                            case EnumCommandType.cmdTSTSetCellGasStartValue:
                                typeName = "Set Start Value for Cell Gas cell in Grid ";
                                break;
                            case EnumCommandType.cmdTSTSetRejectionParamStartValue:
                                typeName = "Set Start Value for Rejection Parameter Cell in Grid";
                                break;
                            case EnumCommandType.cmdTSTSetCellGasEndValue:
                                typeName = "Set End cell value for Cell Gas in DRC Range grid";
                                break;
                            case EnumCommandType.cmdTSTSetRejectionParamEndValue:
                                typeName = "Set End cell value for Rejection in DRC Range grid";
                                break;
                            case EnumCommandType.cmdTSTResetDRCMethodDevelopment:
                                typeName = "Reset DRC Optimization";
                                break;
                            case EnumCommandType.cmdTSTLoadDRCMethodDevelopmentDatasets:
                                typeName = "Load DRC Method Development Datasets";
                                break;
                            case EnumCommandType.cmdTSTSetCellGasConstant:
                                typeName = "Set the Cell gas constant in advanced dialog";
                                break;
                            case EnumCommandType.cmdTSTSetRejectionParameterGasConstant:
                                typeName = "Set the Rejection Parameter constant in advanced dialog";
                                break;
                            case EnumCommandType.cmdTSTSetThresholdSensitivity:
                                typeName = "Set the Threshold Sensitivity in advanced dialog";
                                break;
                            case EnumCommandType.cmdTSTSetThresholdBEC:
                                typeName = "Set the Threshold BEC in advanced dialog";
                                break;
                            case EnumCommandType.cmdTSTSetAutoSamplerLocation:
                                typeName = "Set the DRC AS Location";
                                break;
                            case EnumCommandType.cmdTSTSetDRCMDConcentration:
                                typeName = "Set the DRC Analyte Concentration";
                                break;
                            case EnumCommandType.cmdTSTSetCellGasStepValue:
                                typeName = "Set DRC MD Cell Gas Step Value";
                                break;
                            case EnumCommandType.cmdTSTSetRejectionParamStepValue:
                                typeName = "Set DRC MD Rejection Parameter Step Value";
                                break;
                            case EnumCommandType.cmdTSTSetSMTWindowPos:
                                typeName = "Set the smarttune window position";
                                break;
                            case EnumCommandType.cmdTSTGetSMTWindowPos:
                                typeName = "Get the smarttune window position";
                                break;
                            case EnumCommandType.cmdTSTGetSMTFileLoaded:
                                typeName = "Get the smarttune file loaded";
                                break;
                            case EnumCommandType.cmdTSTSendSetCoveringData:
                                typeName = "Send set covering Data for Grouping Algorithm";
                                break;
                            case EnumCommandType.cmdTSTSendRegionData:
                                typeName = "Send Region data to Set Covering Algorithm";
                                break;
                            case EnumCommandType.cmdTSTSendGroups:
                                typeName = "Send Groups to Set Covering Algorithm";
                                break;
                            case EnumCommandType.cmdTSTSetDescription:
                                typeName = "Set the Description of DRCMD";
                                break;
                            case EnumCommandType.cmdTSTSetAutoSamplerLocations:
                                typeName = "Set the AutoSamplerLocations of DRCMD";
                                break;
                            case EnumCommandType.cmdTSTSetUseManualSampling:
                                typeName = "Set the UseManualSampling checkbox";
                                break;
                            case EnumCommandType.cmdTSTAcquisitionID:
                                typeName = "Get the AcquisitionID of DRCMD";
                                break;
                            case EnumCommandType.cmdTSTDescription:
                                typeName = "Get the Description of DRCMD";
                                break;
                            case EnumCommandType.cmdTSTCellGas:
                                typeName = "Get the Current CellGas Selection";
                                break;
                            case EnumCommandType.cmdTSTCellGasStartEndStepValue:
                                typeName = "Get the Cellgas Start-end-s Selectiontep value";
                                break;
                            case EnumCommandType.cmdTSTRejectionParameter:
                                typeName = "Get the Rejection Parameter";
                                break;
                            case EnumCommandType.cmdTSTRejectionParamStartEndStepValue:
                                typeName = "Get the Rejection Start-End-Step value";
                                break;
                            case EnumCommandType.cmdTSTAutoSamplerLocations:
                                typeName = "get Autosampler locations";
                                break;
                            case EnumCommandType.cmdTSTUseManualSampling:
                                typeName = "Get the Use manual Smapling Checkbox state";
                                break;
                            case EnumCommandType.cmdTSTDRCMDConcentration:
                                typeName = "get the Concentration in DRCMD";
                                break;
                            case EnumCommandType.cmdTSTCellGasConstant:
                                typeName = "Get the cellgas Constant";
                                break;
                            case EnumCommandType.cmdTSTRejectionParameterGasConstant:
                                typeName = "Get the rejection paramegter constant";
                                break;
                            case EnumCommandType.cmdTSTThresholdSensitivity:
                                typeName = "Get the Threshold Sensitivity";
                                break;
                            case EnumCommandType.cmdTSTThresholdBEC:
                                typeName = "Get the Threshold BEC";
                                break;
                            case EnumCommandType.cmdTSTSetConcentrations:
                                typeName = "Set the Concentrations for DRCMD";
                                break;
                            case EnumCommandType.cmdTSTSetFixedCellGas:
                                typeName = "Set the Fixed cell Gas for DRCMD";
                                break;
                            case EnumCommandType.cmdTSTSetFixedRejectionParameter:
                                typeName = "Set the Fixed Rejection Parameter for DRCMD";
                                break;
                            case EnumCommandType.cmdTSTSetSensitivityThreshold:
                                typeName = "Set the Sensitivity Threshold for DRCMD";
                                break;
                            case EnumCommandType.cmdTSTSetBECThreshold:
                                typeName = "Set the BEC Threshold for DRCMD";
                                break;
                            case EnumCommandType.cmdTSTOverrideOptimumCellGasAndRP:
                                typeName = "Override Optimum Cell Gas And RP";
                                break;
                            case EnumCommandType.cmdTSTGetRegion:
                                typeName = "Get Region Data";
                                break;
                            case EnumCommandType.cmdTSTGetGrouping:
                                typeName = "Get Grouping";
                                break;
                            case EnumCommandType.cmdTSTGetBestGrouping:
                                typeName = "Get Best Grouping";
                                break;
                            case EnumCommandType.cmdTSTGetDRCMDWindowControlStatus:
                                typeName = "Get DRCMD Window Control Status";
                                break;
                            case EnumCommandType.cmdTSTCalculateSensitivityAndBEC:
                                typeName = "Calculate Sensitivity and BEC";
                                break;
                            case EnumCommandType.cmdTSTGetAnalyteParameterIndices:
                                typeName = "Get Analyte Parameter Indices";
                                break;
                            case EnumCommandType.cmdTSTGetAnalyteIndices:
                                typeName = "Get Analyte Indices";
                                break;
                            case EnumCommandType.cmdTSTSetBECPercentDifferenceThreshold:
                                typeName = "Set Flatness Threshold";
                                break;
                            case EnumCommandType.cmdTSTSetMaxBECThreshold:
                                typeName = "Set High BEC Threshold";
                                break;
                            case EnumCommandType.cmdTSTGetThresholdIndicators:
                                typeName = "Get Threshold Indicators";
                                break;
                            case EnumCommandType.cmdTSTGetNumberOfRegions:
                                typeName = "Get region count";
                                break;
                            case EnumCommandType.cmdTSTGetNumberOfGroupings:
                                typeName = "Get Number Of Groupings";
                                break;
                            case EnumCommandType.cmdTSTGetAllAnalytesGraph:
                                typeName = "Get AllAnalytes Graph";
                                break;
                            case EnumCommandType.cmdTSTGetAllAnalyteLegends:
                                typeName = "Get AllAnalytes Legends";
                                break;
                            case EnumCommandType.cmdTSTGetNumberOfRPs:
                                typeName = "Get Number Of RPs";
                                break;
                            case EnumCommandType.cmdTSTGetAnalyteData:
                                typeName = "Get Analyte Data";
                                break;
                            case EnumCommandType.cmdTSTOptimalRangeFactor:
                                typeName = "Optimal Range Factor";
                                break;
                            case EnumCommandType.cmdTSTSetAnalytes:
                                typeName = "Set Analytes";
                                break;
                            case EnumCommandType.cmdTSTLoadDRCDataSetFiles:
                                typeName = "Load the dataset files for DRC MD";
                                break;
                            case EnumCommandType.cmdTSTDoGrouping:
                                typeName = "Do Grouping";
                                break;
                            case EnumCommandType.cmdTSTSetAnalyteConcentrations:
                                typeName = "Set Analyte Concentrations";
                                break;
                            case EnumCommandType.cmdTSTValidateOptimalRangeFactor:
                                typeName = "Validate the Optimal Range Factor thru Advanced Window";
                                break;
                            case EnumCommandType.cmdTSTSetDRCOptimalRangeFactor:
                                typeName = "Set the Optimal Range Factor for DRCMD";
                                break;
                            case EnumCommandType.cmdTSTGetDRCOptimalRangeFactor:
                                typeName = "Get the DRC Optimal Range Factor";
                                break;
                            case EnumCommandType.cmdTSTGetBECPercentDifferenceThreshold:
                                typeName = "Get BECPercentDifferenceThreshold";
                                break;
                            case EnumCommandType.cmdTSTGetMaxBECThreshold:
                                typeName = "Get MaxBECThreshold";
                                break;
                            case EnumCommandType.cmdTSTGetDRCMDAlgorithmParametersFromFile:
                                typeName = "Get DRCMDAlgorithmParameters From File";
                                break;
                            case EnumCommandType.cmdTSTGPIBSupported:
                                typeName = "Check whether GPIB is supported for an autosampler";
                                break;
                            case EnumCommandType.cmdTSTCOMSupported:
                                typeName = "Check whether COM is supported for an autosampler";
                                break;
                            case EnumCommandType.cmdTSTGetDefaultDiagParams:
                                typeName = "Get the Default Diagnostics parameters loaded from XML";
                                break;
                            case EnumCommandType.cmdTSTGetInstrumentGraphics:
                                typeName = "Get Instrument Graphics loaded from XML";
                                break;
                            // The diagnostics filter cases that follow differ only in their text.
                            // Creating, opening, saving, validating and deleting filters all
                            // produce a header with no payload from this method.
                            case EnumCommandType.cmdTSTDiagnosticsFilterCreateNew:
                                typeName = "Create a new filter file";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsFilterOpen:
                                typeName = "Open a existing filter file";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsFilterSave:
                                typeName = "Save the filter file";
                                break;
                            case EnumCommandType.cmdTSTCheckMinMaxRangeForSetValue:
                                typeName = "Check Whether the Readback value is in between Minimum and Maximum Values";
                                break;
                            case EnumCommandType.cmdTSTSetSendToPrinter:
                                typeName = "Set Checkbox send to printer";
                                break;
                            case EnumCommandType.cmdTSTSetSendToFile:
                                typeName = "Set Check send to file";
                                break;
                            case EnumCommandType.cmdTSTSetROPTemplateForPrinter:
                                typeName = "Set ROP Remplate to send to printer";
                                break;
                            case EnumCommandType.cmdTSTSetROPTemplateForFile:
                                typeName = "Set ROP Remplate to send to file";
                                break;
                            case EnumCommandType.cmdTSTSetROPNameForSendToFile:
                                typeName = "Set ROP filename for send to file";
                                break;
                            case EnumCommandType.cmdTSTSetOverwriteRepFile:
                                typeName = "Set Overwrite Rep File";
                                break;
                            case EnumCommandType.cmdTSTGetROPTemplateForPrinter:
                                typeName = "Get ROP template to send to printer";
                                break;
                            case EnumCommandType.cmdTSTGetROPTemplateSendToFile:
                                typeName = "Get ROP template to send to file";
                                break;
                            case EnumCommandType.cmdTSTOpenReportOptionFile:
                                typeName = "Open ROP";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsFilterValidation:
                                typeName = "Filter file validation for diagnostics";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsFilterDelete:
                                typeName = "Delete diagnostics filter file";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsGetFilters:
                                typeName = "Get filters";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsGetParameterValues:
                                typeName = "Get Parameter Values";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsSetCurrentFilterFile:
                                typeName = "Set the Specified filter file";
                                break;
                            case EnumCommandType.cmdTSTGetMainUIData:
                                typeName = "Get the Diagnostics main ui data";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsSetStateTableFile:
                                typeName = "Set the Specified State Table file";
                                break;
                            case EnumCommandType.cmdTSTGetAlertGridUIData:
                                typeName = "Get the Alert Grid Data";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsSetStateTableFileForAlert:
                                typeName = "Load the State Table for the Alert Grid";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsLoggerSetStartDateAndTime:
                                typeName = "Set the start date and time for logger";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsGetNextLoggerFileName:
                                typeName = "Get the next logger filename";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsGetExportNowLoggerFileName:
                                typeName = "Get the exportnow logger filename";
                                break;
                            case EnumCommandType.cmdTSTDiagLoggerFrequency:
                                typeName = "Get the Logger Frequency";
                                break;
                            case EnumCommandType.cmdTSTDiagLoggerDuration:
                                typeName = "Get the Logger Duration";
                                break;
                            case EnumCommandType.cmdTSTDiagLoggerFilterFile:
                                typeName = "Get the Logger Filter File";
                                break;
                            case EnumCommandType.cmdTSTDiagLoggerOutPutFolder:
                                typeName = "Get the Logger Output File";
                                break;
                            case EnumCommandType.cmdTSTCheckLoggerExportFolderErrorMsg:
                                typeName = "Check the Error message returned by Diagnostics Logging Validation";
                                break;
                            case EnumCommandType.cmdTSTDiagLoggerInitiateLogging:
                                typeName = "Initializes the Logging";
                                break;
                            case EnumCommandType.cmdTSTDiagLogParameters:
                                typeName = "Takes the State Table file and Starts logging from storytest";
                                break;
                            case EnumCommandType.cmdTSTDiagActualGeneratedFile:
                                typeName = "Checks the out put file generated after Logging";
                                break;
                            case EnumCommandType.cmdTSTDiagStopLogger:
                                typeName = "Stops the Logger";
                                break;
                            case EnumCommandType.cmdTstGetAutoLensParameters:
                                typeName = "Gets Formula;R2;Intercept;and Dac Value for Autoles Algorithm";
                                break;
                            case EnumCommandType.cmdTSTSetStateTableReadbacks:
                                typeName = "Set StateTable Readbacks";
                                break;
                            case EnumCommandType.cmdTSTGetIntegratedGetterTemperature:
                                typeName = "Get Integrated Getter Temperature";
                                break;
                            case EnumCommandType.cmdTSTGetIntegratedGetterRemainingConditioningTime:
                                typeName = "Get Integrated Getter Remaining Conditioning Time";
                                break;
                            case EnumCommandType.cmdTSTGetIntegratedGetterState:
                                typeName = "Get Integrated Getter State";
                                break;
                            case EnumCommandType.cmdTSTStartGetterRegeneration:
                                typeName = "Start Getter Regeneration";
                                break;
                            case EnumCommandType.cmdTSTStopGetterRegeneration:
                                typeName = "Stop Getter Regeneration";
                                break;
                            case EnumCommandType.cmdTSTCheckDigTestValidationError:
                                typeName = "Check Diagnostics Validation Error";
                                break;
                            case EnumCommandType.cmdTSTGetterConditioningTime:
                                typeName = "Getter Conditioning Time";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsRefreshRate:
                                typeName = "Diagnostics Refresh Rate";
                                break;
                            case EnumCommandType.cmdTSTPercentageOfTimeWithinRange:
                                typeName = "Percentage Of Time Within Range";
                                break;
                            case EnumCommandType.cmdTSTGetCorrelationCoefficient:
                                typeName = "Get the Correlation coefficient";
                                break;
                            case EnumCommandType.cmdTSTGetIntercept:
                                typeName = "Get the Intercept";
                                break;
                            case EnumCommandType.cmdTSTEnableCellChangeMonitoring:
                                typeName = "Enable/disable Cell transition monitoring";
                                break;
                            case EnumCommandType.cmdTSTRetrieveDRCGroupAnalytes:
                                typeName = "Retriece DRC groups Analytes";
                                break;
                            case EnumCommandType.cmdTSTCreateConfigTable:
                                typeName = "Create either Real or fake Config Table";
                                break;
                            case EnumCommandType.cmdTSTGetNumberOfSamples:
                                typeName = "Get Number Of Samples";
                                break;
                            case EnumCommandType.cmdTSTGetSample:
                                typeName = "Get Sample";
                                break;
                            case EnumCommandType.cmdTstGetPulseOptimization:
                                typeName = "Get Pulse Optimization Algorithm Result";
                                break;
                            case EnumCommandType.cmdTSTGetDacCriterionValue:
                                typeName = "Get current view optimizing DAC criterion value";
                                break;
                            case EnumCommandType.cmdTSTGetOfflineOverrideDetails:
                                typeName = "Get diagnostics offline Override Details";
                                break;
                            case EnumCommandType.cmdTSTGetDiagnosticsOverrideData:
                                typeName = "Get the Diagnostics Override Data";
                                break;
                            case EnumCommandType.cmdTSTSetDiagnosticsOverrideParameter:
                                typeName = "Get the Diagnostics Override Parameter";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsResetAllOverrides:
                                typeName = "Reset All Overrides";
                                break;
                            case EnumCommandType.cmdTSTGetMainWndVacuumState:
                                typeName = "Get the MainWindow Vacuum State";
                                break;
                            case EnumCommandType.cmdTSTGetMainWndPlasmaState:
                                typeName = "Get the MainWindow Plasma State";
                                break;
                            case EnumCommandType.cmdTSTGetMainWndConeState:
                                typeName = "Get the MainWindow Cone State";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsPopulateXML:
                                typeName = "Populate the diagnostics.xml";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsPersistStepValues:
                                typeName = "Persist the step values in the file";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsSetStepValues:
                                typeName = "Set the Step Value for the given Mnemonic in the StateTableData";
                                break;
                            case EnumCommandType.cmdTSTGetStepValue:
                                typeName = "Get the Step Value for the given Mnemonic from the StateTableData";
                                break;
                            case EnumCommandType.cmdTSTGetMainWndVacuumProgress:
                                typeName = "Get the Vacuum Progress";
                                break;
                            case EnumCommandType.cmdTSTGetMainWndPlasmaProgress:
                                typeName = "Get the Plasma Progress";
                                break;
                            case EnumCommandType.cmdTSTStartStopPlasma:
                                typeName = "Start or Stop Plasma";
                                break;
                            case EnumCommandType.cmdTSTGetMainWndConeProgress:
                                typeName = "Get the Cone Progress";
                                break;
                            case EnumCommandType.cmdTSTOpenInputPacketFile:
                                typeName = "Open Input Packet File";
                                break;
                            case EnumCommandType.cmdTSTWriteToEthernet:
                                typeName = "Write Ethernet Packet";
                                break;
                            // The maintenance reminder cases that follow set descriptions only;
                            // any reminder data has to be attached by the caller after
                            // CreateCommand returns.
                            case EnumCommandType.cmdTSTGetMaintenanceReminderDetails:
                                typeName = "Get Maintenance Reminder Details";
                                break;
                            case EnumCommandType.cmdTSTGetMaintenanceReminderFileData:
                                typeName = "Get Maintenance Reminder File Data";
                                break;
                            case EnumCommandType.cmdTSTReminderItemDetails:
                                typeName = "Set Maintenance Reminder Item Details";
                                break;
                            case EnumCommandType.cmdTSTSaveMaintenanceReminderFile:
                                typeName = "Save the Maitainance reminder file";
                                break;
                            case EnumCommandType.cmdTSTGetMainWndPlasmaProgressValue:
                                typeName = "Gets the plasma progress bar range";
                                break;
                            case EnumCommandType.cmdTSTGetAutoOptimizePageOptList:
                                typeName = "Get the optimization list in AutoOptimize page";
                                break;
                            case EnumCommandType.cmdTSTAutoOptimizeSetStartEndStepValues:
                                typeName = "Set the StartStopEnd Values in AutoOptimize Tab";
                                break;
                            case EnumCommandType.cmdTSTAutoOptimizeSetOptimizationCriteria:
                                typeName = "Set the Optimization Criteria in AutoOptimize Tab";
                                break;
                            case EnumCommandType.cmdTSTAutoOptimizeValidateStartStepEndValues:
                                typeName = "Validate the Start Ens Step Values in AutoOptimize Tab";
                                break;
                            case EnumCommandType.cmdTSTInitialXYPoints_Intensities:
                                typeName = "Initial XY points and intensities";
                                break;
                            case EnumCommandType.cmdTSTSetTolerance:
                                typeName = "Set the tolerance for XY";
                                break;
                            case EnumCommandType.cmdTSTGetXYPoints:
                                typeName = "Get the new XY points";
                                break;
                            case EnumCommandType.cmdTSTSetXYIntensity:
                                typeName = "Set the XY intensity";
                                break;
                            case EnumCommandType.cmdTSTEnableOxygenGasFlow:
                                typeName = "Enable/Disable Oxygen/Secondary Gas Flow";
                                break;
                            case EnumCommandType.cmdTSTGetMaintenanceReminderICPPowerTubeDetails:
                                typeName = "Get the Maintenance reminder ICP Power Tube report Details";
                                break;
                            case EnumCommandType.cmdTSTMREventTurnedOff:
                                typeName = "Send Item Turned Off Event";
                                break;
                            case EnumCommandType.cmdTSTMREventTurnedOn:
                                typeName = "Send Item Turned On Event";
                                break;
                            case EnumCommandType.cmdTSTMREventModifiedSettings:
                                typeName = "Send Event for modified settings";
                                break;
                            case EnumCommandType.cmdTSTMREventEnterAlert:
                                typeName = "Send Event for Enter Alert";
                                break;
                            case EnumCommandType.cmdTSTDefaultMROpenFile:
                                typeName = "Open the MaintenanceReminder File";
                                break;
                            case EnumCommandType.cmdTSTGetMRErrorMessage:
                                typeName = "Get the Maintenance Reminder ErrorMessage";
                                break;
                            case EnumCommandType.cmdTSTMREventReset:
                                typeName = "Send Event for Enter Reset";
                                break;
                            // This text is reused unchanged by cmdTSTGetReadTypeForDatasetRow and
                            // cmdTSTChangeReadTypeForDatasetRow further down, so three commands
                            // share one description.
                            case EnumCommandType.cmdTSTGetOptimizationIndex:
                                typeName = "Get the Optimziation index based on name";
                                break;
                            case EnumCommandType.cmdTSTSelectMaintenanceSettingComponent:
                                typeName = "Select Settings Component";
                                break;
                            case EnumCommandType.cmdTSTSetMaintenanceSettingAlertState:
                                typeName = "Set Settings Alert State";
                                break;
                            case EnumCommandType.cmdTSTSetMaintenanceSettingAlertValue:
                                typeName = "Set Settings Alert Value";
                                break;
                            case EnumCommandType.cmdTSTSetMaintenanceSettingAlertWarningValue:
                                typeName = "Set Settings Warning Value";
                                break;
                            case EnumCommandType.cmdTSTGetMaintenanceSettingDefaults:
                                typeName = "Get Settings Defaults";
                                break;
                            case EnumCommandType.cmdTSTMaintenanceSettingOK:
                                typeName = "Close Dialog";
                                break;
                            case EnumCommandType.cmdTSTGetMaintenanceSettingAlertState:
                                typeName = "Get Settings Alert State";
                                break;
                            case EnumCommandType.cmdTSTGetMaintenanceSettingAlertValue:
                                typeName = "Get Settings Alert Value";
                                break;
                            case EnumCommandType.cmdTSTGetMaintenanceSettingAlertWarningValue:
                                typeName = "Get Settings Warning Value";
                                break;
                            case EnumCommandType.cmdTSTGetMRVacuumGaugeDetails:
                                typeName = "Get the vacuum gauge reminder details";
                                break;
                            case EnumCommandType.cmdTSTGetMRDetectorDetails:
                                typeName = "Get the Detector reminder details";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsSetFWReadbackValue:
                                typeName = "Set the FWReadback Value for mnemonic";
                                break;
                            case EnumCommandType.cmdTSTSetStroyTestCurrentDate:
                                typeName = "Set Current Date for Storytest";
                                break;
                            case EnumCommandType.cmdTSTSetMRInitialValue:
                                typeName = "Set Maintenance Reminder Intitial Value";
                                break;
                            case EnumCommandType.cmdTSTSetMRAlertValue:
                                typeName = "Set Maintenance Reminder Alert Value";
                                break;
                            case EnumCommandType.cmdTSTSetMRAlertWarningValue:
                                typeName = "Set Maintenance Reminder Alert Warning Value";
                                break;
                            case EnumCommandType.cmdTSTMRAlertOff:
                                typeName = "Set Maintenance Reminder Alert Off";
                                break;
                            case EnumCommandType.cmdTSTMRAlertOn:
                                typeName = "Set Maintenance Reminder Alert On";
                                break;
                            case EnumCommandType.cmdTSTGetMRCurrentValue:
                                typeName = "Get Maintenance Reminder Current Value";
                                break;
                            case EnumCommandType.cmdTSTSetRFFilamentHours:
                                typeName = "Set Maintenance Reminder Filament Hours";
                                break;
                            case EnumCommandType.cmdTSTMRReset:
                                typeName = "Reset Maintenance Reminder";
                                break;
                            case EnumCommandType.cmdTSTGetMRResetWarningMessage:
                                typeName = "Get Maintenance Reminder Reset Warning Message";
                                break;
                            case EnumCommandType.cmdTSTGetMRInitialValue:
                                typeName = "Get Maintenance Reminder Initial Value after Reset";
                                break;
                            case EnumCommandType.cmdTSTGetMaximumXYIntensity:
                                typeName = "Get Maximum XY Intensity";
                                break;
                            case EnumCommandType.cmdTSTSendXYData:
                                typeName = "Send XY Table data for storytesting";
                                break;
                            case EnumCommandType.cmdTSTSetDetectorOptimizationType:
                                typeName = "Select the Type of Optimization for detector";
                                break;
                            case EnumCommandType.cmdTSTGetSystemStatusMessages:
                                typeName = "Get the System Status Messages for the given ID";
                                break;
                            case EnumCommandType.cmdTSTGetSystemStatusData:
                                typeName = "Get the System Status Data";
                                break;
                            case EnumCommandType.cmdTSTSetCurrentDateAndTime:
                                typeName = "Set Current Date And Time";
                                break;
                            case EnumCommandType.cmdTSTUpdateMaintenanceReminders:
                                typeName = "Update the Maintenance Reminder Model";
                                break;
                            case EnumCommandType.cmdTSTFakeXYSMTOptimize:
                                typeName = "Fake a XY SmartTune run Optimziation";
                                break;
                            case EnumCommandType.cmdTSTSetCommunicationStatus:
                                typeName = "Sets The Communication Status to On or Off";
                                break;
                            case EnumCommandType.cmdTSTGetMaintenanceReminderModelData:
                                typeName = "Get Maintenance Reminder Model Data";
                                break;
                            case EnumCommandType.cmdTSTEnableMGFForMeteor:
                                typeName = "Enable MGF for Meteor Instrument";
                                break;
                            case EnumCommandType.cmdTSTAddAnalyteInExistingMethod:
                                typeName = "Inserts the analytes in the existing method";
                                break;
                            case EnumCommandType.cmdTSTRemoveAnalyteFromExistingMethod:
                                typeName = "Removes the analytes from the existing method";
                                break;
                            case EnumCommandType.cmdTSTBrowseMethod:
                                typeName = "Browse the method for Smart tune optiization";
                                break;
                            case EnumCommandType.cmdTSTEnableOxygenGas:
                                typeName = "Enables the Oxygen Gas";
                                break;
                            case EnumCommandType.cmdTSTEnableMakeupgas:
                                typeName = "Enables the Makeup Gas";
                                break;
                            case EnumCommandType.cmdTSTEnablePlasmaAndAuxiliarygas:
                                typeName = "Enables the Plasma / Auxillary Gas";
                                break;
                            case EnumCommandType.cmdTSTGetConfigStatusMessage:
                                typeName = "Get Configuration MFC status messages ";
                                break;
                            case EnumCommandType.cmdTSTLoadConfigFile:
                                typeName = "Loads the Configuration File";
                                break;
                            case EnumCommandType.cmdTSTGetMFCWarningMessageAtStartUp:
                                typeName = "Get the Configuration MFC warning messages at Start up";
                                break;
                            case EnumCommandType.cmdTSTPopulateMaintenanceRemindersFile:
                                typeName = "Repopulates the MaintenanceReminders File";
                                break;
                            case EnumCommandType.cmdTSTGetTorchBoxCtrlModelData:
                                typeName = "Get Torch Control Model Data";
                                break;
                            case EnumCommandType.cmdTSTGetDiagnosticsTorchBoxCtrlProgress:
                                typeName = "Get Diagnostics Torch Box Control Progress bar info";
                                break;
                            case EnumCommandType.cmdTSTDiscriminatorThresholdSmartTuneOptimize:
                                typeName = "Set Optimization Raw Data";
                                break;
                            case EnumCommandType.cmdTstGetTorchBoxCtrlBtnState:
                                typeName = "Get the Troch Box Control Button State";
                                break;
                            case EnumCommandType.cmdTstCloseDiagTorchControlDlg:
                                typeName = "Close the diagnostics torch control dialog";
                                break;
                            case EnumCommandType.cmdTstShowDiagTorchControlDlg:
                                typeName = "Show the diagnostics torch control dialog";
                                break;
                            case EnumCommandType.cmdTSTGetDRCMDAnalyteGridData:
                                typeName = "Get the Analyte and Concentration List in DRC MD Window";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsOverrideUILogic:
                                typeName = "Diagnostics Override UI Logic";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsGetReadbackValue:
                                typeName = "Diagnostics Get Readback Value";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsOverrideParameter:
                                typeName = "Diagnostics Override Parameter";
                                break;
                            case EnumCommandType.cmdTSTGetAlertMessage:
                                typeName = "Get Diagnostics Detail Window Alert Messages";
                                break;
                            case EnumCommandType.cmdTSTGetRptOptions:
                                typeName = "Get Report Option Sections";
                                break;
                            case EnumCommandType.cmdTSTGetReportOptionSectionField:
                                typeName = "Get Report Option Fields for Section";
                                break;
                            case EnumCommandType.cmdTSTSelectReportOptionSection:
                                typeName = "Select the report option section";
                                break;
                            case EnumCommandType.cmdTSTGetRptOptionAllSections:
                                typeName = "Get Report Option All Sections";
                                break;
                            case EnumCommandType.cmdTSTGetReportOptionAppendSectionFields:
                                typeName = "Append a section to Report Options";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensPointsAcquired:
                                typeName = "Get Autolens Acquired points";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensCorrelationCoefficient:
                                typeName = "Get Autolens Correlation Coefficient";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensIntercept:
                                typeName = "Get Autolens Intercept";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensTable:
                                typeName = "Get Standard Autolens Table";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensKEDTable:
                                typeName = "Get DRC Autolens Table";
                                break;
                            case EnumCommandType.cmdTSTCreateNewROPFile:
                                typeName = "Creates new ROP File";
                                break;
                            case EnumCommandType.cmdTSTClearCalibration:
                                typeName = "Clear AutoLens Calibration";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensDatasetPathname:
                                typeName = "Get Autolens Dataset Pathname";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensSampleFilename:
                                typeName = "Get Autolens Sample Filename";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensDate:
                                typeName = "Get Autolens Date";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensUITable:
                                typeName = "Get Autolens Standard Table from Optimize Window";
                                break;
                            case EnumCommandType.cmdTSTGetAutoLensKEDUITable:
                                typeName = "Get Autolens DRC Table from Optimize Window";
                                break;
                            case EnumCommandType.cmdTSTCalibrateFromDataset:
                                typeName = "Optimize Window AutoLens Tab Calibrate From Dataset";
                                break;
                            case EnumCommandType.cmdTSTReceiveFault:
                                typeName = "Receive Fault";
                                break;
                            case EnumCommandType.cmdTSTReceiveEvent:
                                typeName = "Receive Event";
                                break;
                            case EnumCommandType.cmdTSTReceiveOneFault:
                                typeName = "Receive One Fault";
                                break;
                            case EnumCommandType.cmdTSTReceiveOneEvent:
                                typeName = "Receive One Event";
                                break;
                            case EnumCommandType.cmdTSTGetAutolensErrorMessage:
                                typeName = "Get Autolens Error Message";
                                break;
                            case EnumCommandType.cmdTSTSetSummaryBySample:
                                typeName = "Set Summary By Sample";
                                break;
                            case EnumCommandType.cmdTSTEnableCrossTab:
                                typeName = "Enable/Disable Cross Tab";
                                break;
                            case EnumCommandType.cmdTSTCrossTabSignificantFigures:
                                typeName = "Cross Tab Significant Figures";
                                break;
                            case EnumCommandType.cmdTSTEnableSummaryReportSendToPrinter:
                                typeName = "Enable/Disable Summary Report Send to printer";
                                break;
                            case EnumCommandType.cmdTSTEnableSummaryReportSendToFile:
                                typeName = "Enable/Disable Summary Report Send to File";
                                break;
                            case EnumCommandType.cmdTSTEnableSummaryReportUnicode:
                                typeName = "Enable/Disable Summary Report Unicode";
                                break;
                            case EnumCommandType.cmdTSTSummaryReportFilename:
                                typeName = "Enable/Disable Summary Report File name";
                                break;
                            case EnumCommandType.cmdTSTAttachObserverToRunList:
                                typeName = "Attach Observer to RunList";
                                break;
                            case EnumCommandType.cmdTSTDeleteDatasetFiles:
                                typeName = "Delete Dataset Files";
                                break;
                            case EnumCommandType.cmdTSTReprocessAllDatasets:
                                typeName = "Reprocess All Datasets";
                                break;
                            case EnumCommandType.cmdTSTSetSummaryByAnalyte:
                                typeName = "Set Summary By Analyte";
                                break;
                            case EnumCommandType.cmdTSTGetReportView:
                                typeName = "Get Report View";
                                break;
                            case EnumCommandType.cmdTSTSendInstrumentGraphicData:
                                typeName = "Send Instrument Graphic Data";
                                break;
                            case EnumCommandType.cmdTSTSendDiagnosticsParametersData:
                                typeName = "Send Diagnostics Parameters Data";
                                break;
                            case EnumCommandType.cmdTSTGetInstrumentGraphicLayers:
                                typeName = "Get Instrument Graphic Layers";
                                break;
                            case EnumCommandType.cmdTSTGetGaugesModelData:
                                typeName = "Get Gauges Model Data";
                                break;
                            case EnumCommandType.cmdTSTUpdateGauges:
                                typeName = "Update the gauges";
                                break;
                            case EnumCommandType.cmdTSTSetResolutionforXYRamping:
                                typeName = "Set resolution for XY ramping";
                                break;
                            case EnumCommandType.cmdTSTRunManualSampleForMaintenanceReminderDetector:
                                typeName = "Run a sample for Maintenance reminder detector";
                                break;
                            case EnumCommandType.cmdTSTResetMaintenanceReminderDetectorIonCounts:
                                typeName = "reset the Detector Maintenance Reminder";
                                break;
                            case EnumCommandType.cmdTSTGetTunData:
                                typeName = "Get Default.tun File Content";
                                break;
                            case EnumCommandType.cmdTSTSetIntensityCriterion:
                                typeName = "Set the intensity criteia for the optimization item along with analyte";
                                break;
                            case EnumCommandType.cmdTSTSetFormulaCriterion:
                                typeName = "Set the formula criteia for the optimization item along with analyte";
                                break;
                            case EnumCommandType.cmdTSTInstrumentMode:
                                typeName = "Instrument Mode";
                                break;
                            case EnumCommandType.cmdTSTRunManualSample:
                                typeName = "Run Manual Sample";
                                break;
                            case EnumCommandType.cmdTSTReloadCurrentConditionsFile:
                                typeName = "Reload Current conditions file";
                                break;
                            case EnumCommandType.cmdTSTReadDelayInProgress:
                                typeName = "Read delay in progress";
                                break;
                            case EnumCommandType.cmdTSTOptimizeWithValidation:
                                typeName = "Optimize with Validation";
                                break;
                            case EnumCommandType.cmdTstGetSmartTuneFileDatasetRowsNeeded:
                                typeName = "Gets the no of dataset rows needed when this SMT file is run";
                                break;
                            case EnumCommandType.cmdTSTSkipOptimizationDelays:
                                typeName = "Skip the Optimization Delays";
                                break;
                            case EnumCommandType.cmdTSTAltitudeValue:
                                typeName = "Get the default altitude value";
                                break;
                            case EnumCommandType.cmdTSTReloadCurrentMassCalFile:
                                typeName = "Reload the current Mass Cal File";
                                break;
                            case EnumCommandType.cmdTSTGetRunlistItemsCount:
                                typeName = "Gets the number of run list items";
                                break;
                            case EnumCommandType.cmdTSTDeadtimeValue:
                                typeName = "Retrieves the Deadtime value from the ElanConfiguration";
                                break;
                            case EnumCommandType.cmdTSTPressurizeDelayValue:
                                typeName = "Retrieves the Pressurize delay value from the ElanConfiguration";
                                break;
                            case EnumCommandType.cmdTSTExhaustDelayValue:
                                typeName = "Retrieves the Exhaust delay value from the ElanConfiguration";
                                break;
                            case EnumCommandType.cmdTSTFlowDelayValue:
                                typeName = "Retrieves the Flow delay value from the ElanConfiguration";
                                break;
                            case EnumCommandType.cmdTSTChannelDelayValue:
                                typeName = "Retrieves the Channel delay value from the ElanConfiguration";
                                break;
                            case EnumCommandType.cmdTSTValidateSchedulerTasks:
                                typeName = "Validates the tasks in the scheduler";
                                break;
                            case EnumCommandType.cmdTSTCurrentNumberOfDatasets:
                                typeName = "Sets or Reset the current dataset row count";
                                break;
                            case EnumCommandType.cmdTSTOpenDefaultWorkspace:
                                typeName = "Open Default.wrk workspace";
                                break;
                            case EnumCommandType.cmdTSTOpenConfigFile:
                                typeName = "Open Config file";
                                break;
                            case EnumCommandType.cmdTSTQPSRFVoltageCalibration:
                                typeName = "Get the default QPS RF Voltage Calibration value";
                                break;
                            case EnumCommandType.cmdTSTDeflectorEntranceLensVoltage:
                                typeName = "Get the default Deflector Entrance Lens Voltage value";
                                break;
                            case EnumCommandType.cmdTSTDeflectorBoxVoltage:
                                typeName = "Get the default Deflector Box Voltage value";
                                break;
                            case EnumCommandType.cmdTSTDeflectorAttractorVoltage:
                                typeName = "Get the default Deflector Attractor Voltage value";
                                break;
                            case EnumCommandType.cmdTSTClearCalibrationAndBlank:
                                typeName = "Clear Calibration & Blank";
                                break;
                            case EnumCommandType.cmdTSTGetBlankFileName:
                                typeName = "Get Blank File name";
                                break;
                            case EnumCommandType.cmdTSTNumberofMoredatasetneeded:
                                typeName = "Get the Number of More dataset needed";
                                break;
                            case EnumCommandType.cmdTSTGetPrioritySampleErrorMessage:
                                typeName = "Get Priority Sample Error Message";
                                break;
                            case EnumCommandType.cmdTSTNumberofMoredatasetneededafterAppendsamples:
                                typeName = "Get the Number of More dataset needed for Append samples";
                                break;
                            case EnumCommandType.cmdTSTWaitTillSampleAnalysisStarts:
                                typeName = "Wait Till Sample Analysis Starts";
                                break;
                            case EnumCommandType.cmdTSTSetTrayRange:
                                typeName = "Sets the min and max tray range";
                                break;
                            case EnumCommandType.cmdTSTSetDeadTimeValue:
                                typeName = "Set the DeadTime Value";
                                break;
                            case EnumCommandType.cmdTSTGetDRCMDDefaults:
                                typeName = "Gets DRCMD setup page default values";
                                break;
                            case EnumCommandType.cmdTSTGetDefaultForAdvancedButtonDRCMD:
                                typeName = "Gets DRCMD Advanced button page default values";
                                break;
                            case EnumCommandType.cmdTSTOpenAdvancedWindow:
                                typeName = "Display the advanced page in DRCMD";
                                break;
                            case EnumCommandType.cmdTSTAdvancedOk:
                                typeName = "Press OK of Advanced DRCMD page";
                                break;
                            case EnumCommandType.cmdTSTRestartClient:
                                typeName = "Restart the remote client";
                                break;
                            case EnumCommandType.cmdTSTEnableRequestForCellGasTransitions:
                                typeName = "Enable Request fof Cell Gas Transitions";
                                break;
                            case EnumCommandType.cmdTSTRequestCellGasTransition:
                                typeName = "Request Cell Gas Transitions";
                                break;
                            case EnumCommandType.cmdTSTFlushDRC_EnableFlush:
                                typeName = "Get the value of EnableFlush";
                                break;
                            case EnumCommandType.cmdTSTFlushDRC_PauseTime:
                                typeName = "Get the value of PauseTime";
                                break;
                            case EnumCommandType.cmdTSTFlushDRC_FlushTime:
                                typeName = "Get the value of FlushTime";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsGetLoggerOutput:
                                typeName = "Get Logger output for a single log line";
                                break;
                            case EnumCommandType.cmdTSTGetWorkspaceFileContents:
                                typeName = "Get Workspace File Contents";
                                break;
                            case EnumCommandType.cmdTSTEnableSchedulerObserver:
                                typeName = "Enable/Disable Scheduler Observer";
                                break;
                            case EnumCommandType.cmdTSTGetLoggerAlertOutput:
                                typeName = "Get Logger Alert Value";
                                break;
                            case EnumCommandType.cmdTSTGetTotalQuantResponseData:
                                typeName = "Get TotalQuant Response Data";
                                break;
                            case EnumCommandType.cmdTSTCreateQAMethod:
                                typeName = "Create a QA with the information provided";
                                break;
                            case EnumCommandType.cmdTSTCreateDataOnlyMethod:
                                typeName = "Create a dataonly method with the information provided";
                                break;
                            case EnumCommandType.cmdTSTCreateIsotopeDilutionMethod:
                                typeName = "Create a Isotope Dilution method with the information provided";
                                break;
                            case EnumCommandType.cmdTSTCreateIsotopeRatioMethod:
                                typeName = "Create a Isotope Ratio method with the information provided";
                                break;
                            case EnumCommandType.cmdTSTCreateTotalQuantMethod:
                                typeName = "Create a Total Quant method with the information provided";
                                break;
                            // A label without the TST part sits among the test labels. Its
                            // position has no effect, because the order of constant case labels
                            // does not change which branch runs.
                            case EnumCommandType.cmdRunSampleAnalysisForAllMethodinFolder:
                                typeName = "Run Sample analysis for all the methods in the selected folder";
                                break;
                            case EnumCommandType.cmdTSTGetReadTypeForDatasetRow:
                                typeName = "Get the Optimziation index based on name";
                                break;
                            case EnumCommandType.cmdTSTChangeReadTypeForDatasetRow:
                                typeName = "Get the Optimziation index based on name";
                                break;
                            case EnumCommandType.cmdTSTSelectMultipleDatasetRow:
                                typeName = "Select Multiple Dataset Rows";
                                break;
                            case EnumCommandType.cmdTSTSelectMultipleBatchRows:
                                // The text begins with a space, as does the one for
                                // cmdTSTBuildRunListForSelectedSamples below; Description keeps
                                // that space unchanged.
                                typeName = " Select Multiple Batch Rows";
                                break;
                            case EnumCommandType.cmdTSTDeleteDatasetRowSelection:
                                typeName = "Delete dataset rows selected";
                                break;
                            case EnumCommandType.cmdTSTOpenCalibrationFile:
                                typeName = "Open Calibration File";
                                break;
                            case EnumCommandType.cmdTSTGetQCReagentDataAvailable:
                                typeName = "Check QC Reagent Blank is cleared";
                                break;
                            case EnumCommandType.cmdTSTSaveCalibrationFile:
                                typeName = "Save Calibration File";
                                break;
                            case EnumCommandType.cmdTSTCreateNewCalibrationFile:
                                typeName = "Create New Calibration File";
                                break;
                            case EnumCommandType.cmdTSTBuildRunList:
                                typeName = "Build RunList Dialog";
                                break;
                            case EnumCommandType.cmdTSTBuildRunListForSelectedSamples:
                                typeName = " Build Run List For Selected Samples";
                                break;
                            case EnumCommandType.cmdTSTPauseAfterEverySample:
                                typeName = "Click Pause After Every Sample checkbox in the runlist dialog";
                                break;
                            case EnumCommandType.cmdTSTContinueBatch:
                                typeName = "Continue running batch";
                                break;
                            case EnumCommandType.cmdTSTGetExternalTriggerWaitTime:
                                typeName = "Get External Trigger Wait Time";
                                break;
                            case EnumCommandType.cmdTSTGetExternalTriggerType:
                                typeName = "Get External Trigger Type";
                                break;
                            case EnumCommandType.cmdTSTGetExternalTriggerReadDelay:
                                typeName = "Get External Trigger Read Delay";
                                break;
                            case EnumCommandType.cmdTSTGetExternalTriggerAction:
                                typeName = "Get External Trigger Action";
                                break;
                            case EnumCommandType.cmdTSTGetExternalTriggerFrequency:
                                typeName = "Get External Trigger Frequency";
                                break;
                            case EnumCommandType.cmdTSTSetExternalTriggerWaitTime:
                                typeName = "Set External Trigger Wait Time";
                                break;
                            case EnumCommandType.cmdTSTGetPerformCellGasChangesBeforeTrigger:
                                typeName = "Get Perform Cell Gas Changes Before Trigger";
                                break;
                            case EnumCommandType.cmdTSTSetPerformCellGasChangesBeforeTrigger:
                                typeName = "Set Perform Cell Gas Changes Before Trigger";
                                break;
                            case EnumCommandType.cmdTSTSetExternalTriggerType:
                                typeName = "Set External Trigger Type";
                                break;
                            case EnumCommandType.cmdTSTSetExternalTriggerReadDelay:
                                typeName = "Set External Trigger Read Delay";
                                break;
                            case EnumCommandType.cmdTSTSetExternalTriggerAction:
                                typeName = "Set External Trigger Action";
                                break;
                            case EnumCommandType.cmdTSTSetExternalTriggerFrequency:
                                typeName = "Set External Trigger Frequency";
                                break;
                            case EnumCommandType.cmdTSTAnalyzeBatchFromRunList:
                                typeName = "Analyze Batch from Runlist";
                                break;
                            case EnumCommandType.cmdTSTGetBlankStructure:
                                typeName = "Get Blank Structure";
                                break;
                            case EnumCommandType.cmdTSTGetStandardStructure:
                                typeName = "Get Standard Structure";
                                break;
                            case EnumCommandType.cmdTSTGetQCReagentStructure:
                                typeName = "Get QC Reagent Structure";
                                break;
                            case EnumCommandType.cmdTSTSetBatchAutoStop:
                                typeName = "Set Batch Auto Stop";
                                break;
                            case EnumCommandType.cmdTstSetRunListAutoStopWindowControlsStatus:
                                typeName = "Set RunList Auto Stop Window Controls Status";
                                break;
                            case EnumCommandType.cmdTSTGetBatchAutoStop:
                                typeName = "Get Batch Auto Stop";
                                break;
                            case EnumCommandType.cmdTSTCloseRunlist:
                                typeName = "Close RunList";
                                break;
                            case EnumCommandType.cmdTSTGetBatchAutoStopWashTime:
                                typeName = "Get Batch AutoStop Wash Time";
                                break;
                            case EnumCommandType.cmdTSTSetBatchAutoStopWashTime:
                                typeName = "Set Batch AutoStop Wash Time";
                                break;
                            case EnumCommandType.cmdTSTGetBatchAutoStopWashSpeed:
                                typeName = "Get Batch AutoStop Wash Speed";
                                break;
                            case EnumCommandType.cmdTSTSetBatchAutoStopWashSpeed:
                                typeName = "Set Batch AutoStop Wash Speed";
                                break;
                            case EnumCommandType.cmdTSTAutoStopStatusMessage:
                                typeName = "Get Batch window Auto Stop Status Message";
                                break;
                            case EnumCommandType.cmdTSTCheckSaveReprocessedData:
                                typeName = "Check Save Reprocessed data is checked";
                                break;
                            case EnumCommandType.cmdTSTGetMassFractionStructure:
                                typeName = "Get Mass Fraction Structure";
                                break;
                            case EnumCommandType.cmdTSTGetQASummaryReportFields:
                                typeName = "Get QA Summary Report Fields";
                                break;
                            case EnumCommandType.cmdTSTGetQAMeanValuesReportFields:
                                typeName = "Get QA Mean Values Report Fields";
                                break;
                            case EnumCommandType.cmdTstValidateAnalyteString:
                                typeName = "Validate the AnalyteString";
                                break;
                            case EnumCommandType.cmdTSTAnalyzeSampleStopOptimize:
                                typeName = "Analyze Sample and Stop Optimization";
                                break;
                            case EnumCommandType.cmdTSTGetPeakVectorData:
                                typeName = "Get PeakVector Data";
                                break;
                            case EnumCommandType.cmdTSTGetRawData:
                                typeName = "Get Raw Data";
                                break;
                            case EnumCommandType.cmdTSTQAGetReportViewIntensity:
                                typeName = "Get Report View Intensities";
                                break;
                            case EnumCommandType.cmdTSTGetConcentrationMeanStructure:
                                typeName = "Get Concentration Mean Structure";
                                break;
                            case EnumCommandType.cmdTSTSetDataSetAttributes:
                                typeName = "Set DataSet Attributes";
                                break;
                            case EnumCommandType.cmdTSTReportOptionFileModified:
                                typeName = "Check whether the current report option file is modified or not";
                                break;
                            case EnumCommandType.cmdTSTGetSendToSerialPortData:
                                typeName = "Get Send To Serial Port Data:";
                                break;
                            case EnumCommandType.cmdTSTSetSendToSerialPort:
                                typeName = "Set Send To Serial Port";
                                break;
                            case EnumCommandType.cmdTSTAddNewDacsToDacFile:
                                typeName = "Add New Dacs To Dac File";
                                break;
                            case EnumCommandType.cmdTSTEnableCellGasB:
                                typeName = "Enable CellGasB";
                                break;
                            case EnumCommandType.cmdTSTGetFilesCompatibilityErrorMsg:
                                typeName = "Gets the File comparision Error Message.";
                                break;
                            case EnumCommandType.cmdTSTDOGetReportViewIntensity:
                                typeName = "Get Data only report view Intensities";
                                break;
                            case EnumCommandType.cmdTSTAnalyzeSampleWithInstrumentData:
                                typeName = "Analyze Sample with instrument data";
                                break;
                            case EnumCommandType.cmdTSTSetMethodItemMode:
                                typeName = "Set Method Mode";
                                break;
                            case EnumCommandType.cmdTSTGetMethodItemList:
                                typeName = "Get Method Items";
                                break;
                            case EnumCommandType.cmdTSTSortMethodByMode:
                                typeName = "Sort Method by Mode";
                                break;
                            case EnumCommandType.cmdTSTSetInstrumentMode:
                                typeName = "Set the instrument mode";
                                break;
                            case EnumCommandType.cmdTSTSetInstrumentModeDetails:
                                typeName = "Set Instrument Mode Details";
                                break;
                            // The manual adjust cases that follow only name the request. The row,
                            // column or DAC value they refer to has to travel in a payload such as
                            // CmdTestData.
                            case EnumCommandType.cmdTSTGetDACOptimizeUIData:
                                typeName = "Get the Manual Adjust Page SpreadSheet Data";
                                break;
                            case EnumCommandType.cmdTSTManualAdjustCurrentDacControlValue:
                                typeName = "Get the Manual Adjust Current Dac Control Value";
                                break;
                            case EnumCommandType.cmdTSTManualAdjustCurrentDacDescription:
                                typeName = "Get the Manual Adjust Current Dac Description";
                                break;
                            case EnumCommandType.cmdTSTManualAdjustCurrentDacControlStep:
                                typeName = "Get the Manual Adjust Current Dac Control Step";
                                break;
                            case EnumCommandType.cmdTSTManualAdjustCurrentMode:
                                typeName = "Get the Manual Adjust Current Mode";
                                break;
                            case EnumCommandType.cmdTSTManualAdjustIsActiveView:
                                typeName = "Get Manual Adjust Current View Details";
                                break;
                            case EnumCommandType.cmdTSTSetManualAdjustValue:
                                typeName = "Set the value in ManualAdjust SpreadSheet";
                                break;
                            case EnumCommandType.cmdTSTGetDacValueForMnemonic:
                                typeName = "Get the DacValue For Mnemonic in Current Dac File";
                                break;
                            case EnumCommandType.cmdTSTSetManualAdjustSelectedRow:
                                typeName = "Set the Selected row in the Manual Adjust Page";
                                break;
                            case EnumCommandType.cmdTSTSetModeParameters:
                                typeName = "Set Mode Parameters";
                                break;
                            case EnumCommandType.cmdTSTGetValidationMessage:
                                typeName = "Get Validation Message";
                                break;
                            case EnumCommandType.cmdTSTGetHighlightedCells:
                                typeName = "Get Highlighted Cells";
                                break;
                            case EnumCommandType.cmdTSTSetConditionsFileToMethod:
                                typeName = "Set Conditions File Name To Method";
                                break;
                            case EnumCommandType.cmdTSTSetAnalyteName:
                                typeName = "Set Analyte Name In Method";
                                break;
                            case EnumCommandType.cmdTSTValidateAndSaveMethodFile:
                                typeName = "Validate and Save Method File";
                                break;
                            case EnumCommandType.cmdTSTGetDACOptimizeUIDataWithEditProp:
                                typeName = "Get DAC OptimizeUIData With Edit Prop";
                                break;
                            case EnumCommandType.cmdTSTManualAdjustCurrentDacControlEnabled:
                                typeName = "Check whether the Manual Adjust Current Dac Control is Enabled";
                                break;
                            case EnumCommandType.cmdTSTSetManualAdjustActiveView:
                                typeName = "Set Manual Adjust Active View";
                                break;
                            case EnumCommandType.cmdTSTGetManualAdjustSelectedRow:
                                typeName = "Get Manual Adjust Selected Row";
                                break;
                            case EnumCommandType.cmdTSTSetManualAdjustCurrentDacValue:
                                typeName = "Set Manual Adjust Current Dac Value";
                                break;
                            case EnumCommandType.cmdTSTCurrentGasFlows:
                                typeName = "Get Current Gas Flows";
                                break;
                            case EnumCommandType.cmdTSTSetFWCommandRecord:
                                typeName = "Start/Stop FWCommand Recording";
                                break;
                            case EnumCommandType.cmdTSTGetFWCommands:
                                typeName = "Get Recorded FWCommands";
                                break;
                            case EnumCommandType.cmdTSTGetManualAdjustCurrentDacMinMaxValue:
                                typeName = "Get Current Dac Min Max Values";
                                break;
                            case EnumCommandType.cmdTSTGetSettlingTimeValueForMnemonic:
                                typeName = "Get settling time for the dac mnemonic";
                                break;
                            case EnumCommandType.cmdTSTValidateManualAdjustDacValue:
                                typeName = "Validate Manual Adjust Dac Value";
                                break;
                            case EnumCommandType.cmdTSTValidateManualAdjustStepValue:
                                typeName = "Validate Manual Adjust Step Value";
                                break;
                            case EnumCommandType.cmdTSTValidateManualAdjustSettlingTime:
                                typeName = "Validate Manual Adjust Settling Time";
                                break;
                            case EnumCommandType.cmdTSTGetDACOptimizeLinkInfo:
                                typeName = "Get manual adjust DAC Optimize Link Info";
                                break;
                            case EnumCommandType.cmdTSTGetTextOutMessage:
                                typeName = "Get the Textout messages";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsSetMainGridSelectedRow:
                                typeName = "Set row selection in diagnostics main grid";
                                break;
                            case EnumCommandType.cmdTSTDiagnosticsGetMainGridSelectedRowDetails:
                                typeName = "Get row details for selected row in diagnostics main grid";
                                break;
                            case EnumCommandType.cmdTSTCurrentTuneFileinWorkspace:
                                typeName = "Get Current Tune File in Workspace";
                                break;
                            case EnumCommandType.cmdTSTCurrentResponseFileinWorkspace:
                                typeName = "Get Current Response File in Workspace";
                                break;
                            case EnumCommandType.cmdTSTOpenResponseFile:
                                typeName = "Open Response File";
                                break;
                            case EnumCommandType.cmdTSTGetResponseData:
                                typeName = "Get Response File Data";
                                break;
                            case EnumCommandType.cmdTSTCurrentConditionsFileinWorkspace:
                                typeName = "Get Current Conditions File in Workspace";
                                break;
                            case EnumCommandType.cmdTSTGetCurrentSmartTuneData:
                                typeName = "Get Currently Opened SmartTune Data";
                                break;
                            case EnumCommandType.cmdTSTCurrentSmarttuneFileinWorkspace:
                                typeName = "Get Current Smarttune File in Workspace";
                                break;
                            case EnumCommandType.cmdTSTCurrentCalibrationFileinWorkspace:
                                typeName = "Get Current Calibration File in Workspace";
                                break;
                            case EnumCommandType.cmdTSTGetCalibrationData:
                                typeName = "Get Calibration Data";
                                break;
                            case EnumCommandType.cmdTSTGetAnalyteListInDualDetectorTab:
                                typeName = "Get Analyte List in Dual Detector Tab";
                                break;
                            case EnumCommandType.cmdTSTCalibrateFromDatasetInDualDetectorTab:
                                typeName = "Calibrate from dataset in Dual Detector Tab";
                                break;
                            case EnumCommandType.cmdTSTGetCellParametersList:
                                typeName = "Get Cell Parameter List";
                                break;
                            case EnumCommandType.cmdTSTSetValuesInCellParametersGrid:
                                typeName = "Set Values in Cell Parameter Grid";
                                break;
                            case EnumCommandType.cmdTSTSendParametersToMethod:
                                typeName = "Send Cell Parameters to Method";
                                break;
                            case EnumCommandType.cmdTSTSelectMultipleCellParamRow:
                                typeName = "Select Multiple Cell Param Rows";
                                break;
                            case EnumCommandType.cmdTSTResetCellParams:
                                typeName = "Reset Cell Params";
                                break;
                            case EnumCommandType.cmdTSTGetMiniCellParametersGrid:
                                typeName = "Get Mini CellParameters Grid";
                                break;
                            case EnumCommandType.cmdTSTSetValueInCellParametersGrid:
                                typeName = "Set Value In CellParameters Grid";
                                break;
                            case EnumCommandType.cmdTSTSelectAnalyteInAdvancedOptimize:
                                typeName = "Select Analyte In AdvancedOptimize";
                                break;
                            case EnumCommandType.cmdTSTGetAdvOptAnalyteList:
                                typeName = "Get Mini Grid Analyte List";
                                break;
                            case EnumCommandType.cmdTSTGetOptimizeButtonUIState:
                                typeName = "Get Optimize button UI State";
                                break;
                            case EnumCommandType.cmdTSTGetOtherControlsUIState:
                                typeName = "Get Other controls UI State";
                                break;
                            case EnumCommandType.cmdTSTGetFormulaCriteriaAnalyteSelection:
                                typeName = "Get Formula criteria analyte selection";
                                break;
                            case EnumCommandType.cmdTSTGetRightFormulaCriteriaAnalyteList:
                                typeName = "Get Right Formula Criteria analyte List";
                                break;
                            case EnumCommandType.cmdTSTGetLeftFormulaCriteriaAnalyteList:
                                typeName = "Get Left Formula Criteria analyte List";
                                break;
                            case EnumCommandType.cmdTSTGetConditionsCellParametersLibrary:
                                typeName = "Get Conditions Cell Parameters Library";
                                break;
                            case EnumCommandType.cmdTSTGetAdvancedOptimizeCriteriaSelection:
                                typeName = "Get Criteria Selection";
                                break;
                            case EnumCommandType.cmdTSTGetAdvancedOptimizeDacInfo:
                                typeName = "Get Advanced Optimize DacId";
                                break;
                            case EnumCommandType.cmdTSTGetStartEndStepValues:
                                typeName = "Get Start End Step Values";
                                break;
                            case EnumCommandType.cmdTSTSelectedParameter:
                                typeName = "Get Selected Parameter in parameter description";
                                break;
                            case EnumCommandType.cmdTSTAdvancedOptimizeUIState:
                                typeName = "Get Advanced Optimize UI State";
                                break;
                            case EnumCommandType.cmdTSTSetAdvancedOptimizeThreshold:
                                typeName = "Set Advanced Optimize Threshold";
                                break;
                            case EnumCommandType.cmdTSTSetValueInMiniCellParameterGrid:
                                typeName = "Set Value In Mini Cell Parameter Grid";
                                break;
                            case EnumCommandType.cmdTSTAdvancedOptimizeGetDefaults:
                                typeName = "Get Advanced Optimize Get Defaults";
                                break;
                            case EnumCommandType.cmdTSTIsCellGasBEnabled:
                                typeName = "Is Cell Gas B Enabled";
                                break;
                            case EnumCommandType.cmdTSTGetManualAdjustSelectedColumn:
                                typeName = "Get Manual Adjust Selected Column";
                                break;
                            case EnumCommandType.cmdTSTStartNebAndTorchGasTest:
                                typeName = "Start or Stop the Neb And Torch gas Test";
                                break;
                            case EnumCommandType.cmdTSTGetDACOptimizeUIDataForDescription:
                                typeName = "Get the manual adjust contents for the given description";
                                break;
                            case EnumCommandType.cmdTSTValidateCellParamOptimizeInInteractiveWindow:
                                typeName = "Validate 2 datasets which is used in cell param optimize";
                                break;
                            case EnumCommandType.cmdTSTGetCurrentDACSelection:
                                typeName = "Get Current DAC selection";
                                break;
                            case EnumCommandType.cmdTSTSetModeGasAndFlow:
                                typeName = "Set Mode, Gas and Flow";
                                break;
                            case EnumCommandType.cmdTSTSetGasFlow:
                                typeName = "Set flow for gas";
                                break;
                            case EnumCommandType.cmdTSTIsConnected:
                                typeName = "Is Connected to instrument";
                                break;
                            case EnumCommandType.cmdTSTSetCellValue:
                                typeName = "Set Cell Value";
                                break;
                            case EnumCommandType.cmdTSTGetDatasetDiagnosticsParameters:
                                typeName = "Get dataset diagnostics parameters";
                                break;
                            case EnumCommandType.cmdTSTGetDatasetServiceMode:
                                typeName = "Get dataset Service Mode";
                                break;
                            case EnumCommandType.cmdTSTMaximizeWindow:
                                typeName = "Maximize Pelsara Window";
                                break;
                            case EnumCommandType.cmdTSTLoadSystemXml:
                                typeName = "Load PelsaRa System Xml";
                                break;
                            // Reporter labels without the TST part, like this one and
                            // cmdSelectTableOfInterest, are handled exactly like the test labels:
                            // only Description is set.
                            case EnumCommandType.cmdAttachReporterGridObserver:
                                typeName = "De/Attach Reporter Observer";
                                break;
                            case EnumCommandType.cmdTSTGetSerialCommands:
                                typeName = "Get Serial commands";
                                break;
                            case EnumCommandType.cmdTSTInitializeAutosampler:
                                typeName = "Initialize Autosampler";
                                break;
                            case EnumCommandType.cmdTSTClearAutosampler:
                                typeName = "Clear Autosampler";
                                break;
                            case EnumCommandType.cmdTSTGetDataOnlySummaryReportFields:
                                typeName = "Get Data Only summary report data";
                                break;
                            case EnumCommandType.cmdTSTGetInteractiveOptimizationGraphTitle:
                                typeName = "Get the Interactive Window Optimization Graph Title";
                                break;
                            case EnumCommandType.cmdTSTSetMethodProcessingSpectralPeak:
                                typeName = "Set the Method Processing Spectral Peak option";
                                break;
                            case EnumCommandType.cmdTSTSetDualDetectorCalibrationPulseThreshold:
                                typeName = "Set Dual Detector Calibration Pulse Threshold";
                                break;
                            case EnumCommandType.cmdTSTClearDatasetRows:
                                typeName = "Clear Dataset Rows";
                                break;
                            case EnumCommandType.cmdTSTGetDatasetData:
                                typeName = "Get Dataset Rows";
                                break;
                            case EnumCommandType.cmdTSTSelectAutosampler:
                                typeName = "Select Autosampler";
                                break;
                            case EnumCommandType.cmdTSTSelectTrayFile:
                                typeName = "Select Tray file";
                                break;
                            case EnumCommandType.cmdTSTCheckComPort:
                                typeName = "Check Comport";
                                break;
                            case EnumCommandType.cmdTSTGetVacuumManifold:
                                typeName = "Get Vacuum Manifold from Configuration";
                                break;
                            case EnumCommandType.cmdTSTGetConfigurationWarningMessage:
                                typeName = "Get Configuration Warning Message";
                                break;
                            case EnumCommandType.cmdTSTGetPlasmaAux:
                                typeName = "Get PlasmaAux value";
                                break;
                            case EnumCommandType.cmdTSTSetPlasmaAux:
                                typeName = "Set PlasmaAux value";
                                break;
                            case EnumCommandType.cmdTSTSaveConfigurationFile:
                                typeName = "Save Config.dat";
                                break;
                            case EnumCommandType.cmdTSTSetSimulatedInstrumentFirmwareVersions:
                                typeName = "Set simulated instrument firmware files";
                                break;
                            case EnumCommandType.cmdTSTSetSamplePrepVariables:
                                typeName = "Set Sample Prep Variables";
                                break;
                            case EnumCommandType.cmdSelectTableOfInterest:
                                typeName = "Select the reporter Data Table to focus on";
                                break;
                            case EnumCommandType.cmdTSTGrabReporterTableData:
                                typeName = "Grab Reporter TableData of interest";
                                break;
                            case EnumCommandType.cmdAttachReporterGraphObserver:
                                typeName = "Set Reporter Graph Observer";
                                break;
                            case EnumCommandType.cmdTSTGrabRSDReporterTableData:
                                typeName = "Grab RSD TableData Reporter Data";
                                break;
                            case EnumCommandType.cmdTSTNumberOfReporterGridTables:
                                typeName = "Grab number of reporter grid tables";
                                break;
                            case EnumCommandType.cmdTSTNumberOfReporterGraphRows:
                                typeName = "Grab number of reporter graph rows";
                                break;
                            case EnumCommandType.cmdTSTNumberOfReporterGraphColumns:
                                typeName = "Grab number of reporter graph column";
                                break;
                            case EnumCommandType.cmdTSTClearReporter:
                                typeName = "Clear Reporter";
                                break;
                            case EnumCommandType.cmdTSTSetSampleReporterTab:
                                typeName = "Set Sample Reporter Tab";
                                break;
                            case EnumCommandType.cmdTSTExportReporter:
                                typeName = "Export Reporter";
                                break;
                            case EnumCommandType.cmdTSTLearnPlasmaMenuItemVisible:
                                typeName = "Check learn plasma menu item is visible";
                                break;
                            case EnumCommandType.cmdTSTShowRSDs:
                                typeName = "Show RSDs";
                                break;
                            case EnumCommandType.cmdTSTReporterSampleLimit:
                                typeName = "Reporter Sample Limit";
                                break;
                            case EnumCommandType.cmdTSTVacuumManifoldFromStateTable:
                                typeName = "Vacuum Manifold from State Table";
                                break;
                            case EnumCommandType.cmdTSTReporterSortReporter:
                                typeName = "Reporter sort by analyte";
                                break;
                            case EnumCommandType.cmdTSTReporterDisplayAcquisitionTime:
                                typeName = "Reporter Display Acquisition Time";
                                break;
                            case EnumCommandType.cmdTSTReporterResetAcquisitionTime:
                                typeName = "Reporter Reset Acquisition Time";
                                break;
                            case EnumCommandType.cmdTSTReporterSetFirstRowIndexNumber:
                                typeName = "Set the first row index number of the grid";
                                break;
                            case EnumCommandType.cmdTSTReporterGetPersistantData:
                                typeName = "Reporter Get Persistant Data";
                                break;
                            case EnumCommandType.cmdTSTReporterSetPersistantData:
                                typeName = "Reporter Set Persistant Data";
                                break;
                            case EnumCommandType.cmdTSTGrabReporterGridData:
                                typeName = "Grab Reporter grid data";
                                break;
                            case EnumCommandType.cmdTSTGrabRSDReporterGridData:
                                typeName = "Grab Reporter Rsd grid data";
                                break;
                            case EnumCommandType.cmdTSTGrabReporterGraphData:
                                typeName = "Grab Reporter graph data";
                                break;
                            case EnumCommandType.cmdTSTClickClearBlank:
                                typeName = "Click the clear blank menu item";
                                break;
                            case EnumCommandType.cmdTSTClickClearCalibrationAndBlank:
                                typeName = "Click the clear calibration and blank menu item";
                                break;
                            case EnumCommandType.cmdTSTAddTuningAnalyte:
                                typeName = "Add Tuning Analyte";
                                break;
                            case EnumCommandType.cmdTSTPlotLastSmartTuneResultsAnalyte:
                                typeName = "Plot Last SmartTune Results Analyte";
                                break;
                            case EnumCommandType.cmdTSTReporterDisplayQcColumn:
                                typeName = "Reporter Display Qc Column";
                                break;
                            case EnumCommandType.cmdSelectQcTableOfInterest:
                                typeName = "Select the Qc Data Table to focus on";
                                break;
                            case EnumCommandType.cmdTSTGrabQcReporterTableData:
                                typeName = "Grab Reporter Qc TableData of interest";
                                break;
                            case EnumCommandType.cmdTSTGrabQcRSDReporterTableData:
                                typeName = "Grab Qc RSD TableData Reporter Data";
                                break;
                            case EnumCommandType.cmdTSTGrabQcPercentRecoveryReporterTableData:
                                typeName = "Grab Qc % Recovery TableData Reporter Data";
                                break;
                            case EnumCommandType.cmdTSTNumberOfQcGridTables:
                                typeName = "Number Of Qc Grid Tables";
                                break;
                            case EnumCommandType.cmdAttachReporterQcGridObserver:
                                typeName = "Attach Reporter Qc Grid Observer";
                                break;
                            case EnumCommandType.cmdTSTGrabQcBlankStdSampleReporterTableData:
                                typeName = "Grab Blank Std Sample TableData Reporter Data";
                                break;
                            case EnumCommandType.cmdTSTGrabQcSampleChildPercentRecoveryTableData:
                                typeName = "Grab Blank Std Sample Child Percent Recovery TableData Reporter Data";
                                break;
                            case EnumCommandType.cmdTSTGrabQcSampleRsdTableData:
                                typeName = "Grab Blank Std Sample Child Rsd TableData Reporter Data";
                                break;
                            case EnumCommandType.cmdTSTGrabQcStdTableCount:
                                typeName = "Qc Std Table Count";
                                break;
                            case EnumCommandType.cmdTSTGrabQcPairSampleReporterTableData:
                                typeName = "Qc Pair Sample TableData Reporter Data";
                                break;
                            case EnumCommandType.cmdTSTGrabQcTableCount:
                                typeName = "Grab Qc Table Count";
                                break;
                            case EnumCommandType.cmdTSTGrabQcCalibrationTableData:
                                typeName = "Grab Qc calibration Table data";
                                break;
                            case EnumCommandType.cmdTSTReporterInitializeRowIndexNumber:
                                typeName = "Initialize Row Index";
                                break;
                            case EnumCommandType.cmdTSTGrabQcSpikeDilutionPercentDifferenceTableData:
                                typeName = "Grab Qc Spike Dilution Percent Difference";
                                break;
                            // The cmdApp and cmdNano labels that follow set descriptions for the
                            // simulation-file and nano commands; like every case, they only choose
                            // text.
                            case EnumCommandType.cmdAppSetSimulationFile:
                                typeName = "Set either Nano or SingleCell Simulation File";
                                break;
                            case EnumCommandType.cmdNanoAnalyze:
                                typeName = "Start nano Analysis";
                                break;
                            case EnumCommandType.cmdNanoSetConcentration:
                                typeName = "set concentration";
                                break;
                            case EnumCommandType.cmdNanoAddConcentration:
                                typeName = "add concentration";
                                break;
                            case EnumCommandType.cmdNanoRetrieveHistogramData:
                                typeName = "retrieve histogram data";
                                break;
                            case EnumCommandType.cmdNanoEnableLinearThruZero:
                                typeName = "Enable Linear Thru zero";
                                break;
                            case EnumCommandType.cmdNanoGetCalibrationPoint:
                                typeName = "Get calibration point";
                                break;
                            case EnumCommandType.cmdNanoClearCalibration:
                                typeName = "clear nano calibration";
                                break;
                            case EnumCommandType.cmdNanoSaveCalibrationFile:
                                typeName = "save calibration file";
                                break;
                            case EnumCommandType.cmdNanoLoadCalibrationFile:
                                typeName = "load calibration file";
                                break;
                            case EnumCommandType.cmdNanoSetupMethod:
                                typeName = "setup nano method";
                                break;
                            case EnumCommandType.cmdTSTGrabReporterCalibrationCurveData:
                                typeName = "Grab Reporter Calibration Curve Data";
                                break;
                            case EnumCommandType.cmdSelectCalibrationCell:
                                typeName = "Select Calibration Cell";
                                break;
                            case EnumCommandType.cmdNanoSetFlowRate:
                                typeName = "set nano flow rate";
                                break;
                            case EnumCommandType.cmdNanoGetTransportEfficiency:
                                typeName = "get transport efficiency";
                                break;
                            case EnumCommandType.cmdNanoSetDensity:
                                typeName = "Set density";
                                break;
                            case EnumCommandType.cmdNanoSetMassFraction:
                                typeName = "set mass fraction";
                                break;
                            case EnumCommandType.cmdNanoSetIonizationEfficiency:
                                typeName = "set ionization efficiency";
                                break;
                            case EnumCommandType.cmdNanoGetResultsCalTable:
                                typeName = "get results calibration table";
                                break;
                            case EnumCommandType.cmdNanoSetCalibrationType:
                                typeName = "set calibration type";
                                break;
                            case EnumCommandType.cmdNanoRetrieveSizeByDissolvedHistogramData:
                                typeName = "get size by dissolved histogram";
                                break;
                            case EnumCommandType.cmdTSTRunManualSampleWithSampleName:
                                typeName = "Run manual sample with sample name";
                                break;
                            case EnumCommandType.cmdNanoNewMethod:
                                typeName = "new nano method";
                                break;
                            case EnumCommandType.cmdNanoGetNanoMethodData:
                                typeName = "retrieve the nano method data";
                                break;
                            case EnumCommandType.cmdNanoGetCalibrationCount:
                                typeName = "get calibration count";
                                break;
                            case EnumCommandType.cmdNanoStandard1:
                                typeName = "get standard 1";
                                break;
                            case EnumCommandType.cmdNanoStandard2:
                                typeName = "get standard 2";
                                break;
                            case EnumCommandType.cmdNanoStandard3:
                                typeName = "get standard 3";
                                break;
                            case EnumCommandType.cmdNanoSaveMethod:
                                typeName = "save nano method";
                                break;
                            case EnumCommandType.cmdNanoOpenMethod:
                                typeName = "open nano method";
                                break;
                            case EnumCommandType.cmdTSTGrabReporterCalibrationStatisticsData:
                                typeName = "Grab Reporter Calibration Statistics Data";
                                break;
                            case EnumCommandType.cmdNanoExport:
                                typeName = "Export nano to file";
                                break;
                            case EnumCommandType.cmdNanoChangeNanoTab:
                                typeName = "Select nano tab";
                                break;
                            case EnumCommandType.cmdNanoCopyTransportEfficiencyCalibration:
                                typeName = "Copy transport efficiency calibration";
                                break;
                            case EnumCommandType.cmdNanoSelectTransportEfficiencyType:
                                typeName = "Select transport efficiency type";
                                break;
                            case EnumCommandType.cmdNanoSetParticleConcentration:
                                typeName = "Set particle concentration";
                                break;
                            case EnumCommandType.cmdTSTGrabUncorrectedCalibrationTableData:
                                typeName = "Grab Reporter Uncorrected Calibration Table Data";
                                break;
                            case EnumCommandType.cmdNanoSetWorkflowCalibrationType:
                                typeName = "Set workflow Calibration type";
                                break;
                            case EnumCommandType.cmdNanoResetAllData:
                                typeName = "Reset all Nano data";
                                break;
                            case EnumCommandType.cmdNanoRetrieveSizeByParticleHistogramData:
                                typeName = "get size by particle histogram";
                                break;
                            case EnumCommandType.cmdNanoGetRealTimeData:
                                typeName = "get realtime data";
                                break;
                            case EnumCommandType.cmdNanoSetPumpSettings:
                                typeName = "set nano pump settings";
                                break;
                            case EnumCommandType.cmdNanoGetPumpSettings:
                                typeName = "get nano pump settings";
                                break;
                            case EnumCommandType.cmdNanoWorkflowTETransportEfficiency:
                                typeName = "get workflow TE transport Efficiency";
                                break;
                            case EnumCommandType.cmdNanoWorkflowSampleTransportEfficiency:
                                typeName = "get workflow sample Transport Efficiency";
                                break;
                            case EnumCommandType.cmdTSTNanoGetSampleResultRow:
                                typeName = "get nano sample result row";
                                break;
                            case EnumCommandType.cmdNanoSetSampleId:
                                typeName = "set nano sample id";
                                break;
                            case EnumCommandType.cmdNanoSetFittingType:
                                typeName = "set nano fitting type";
                                break;
                            case EnumCommandType.cmdNanoSetTransportEfficiency:
                                typeName = "set method results transport Efficiency";
                                break;
                            case EnumCommandType.cmdNanoSetMassConcentration:
                                typeName = "set mass concentration";
                                break;
                            case EnumCommandType.cmdNanoResultsCalEnableBlankSubtraction:
                                typeName = "Results calibration enable/disable blank subtraction";
                                break;
                            case EnumCommandType.cmdNanoMethodResultsDensity:
                                typeName = "set method results density";
                                break;
                            case EnumCommandType.cmdNanoMethodResultsMassFraction:
                                typeName = "set method results mass fraction";
                                break;
                            case EnumCommandType.cmdNanoMethodResultsIonizationEfficiency:
                                typeName = "set method results ionization efficiency";
                                break;
                            case EnumCommandType.cmdNanoResultsCalEnableLinearThruZero:
                                typeName = "set results calibration enable linear thru zero";
                                break;
                            case EnumCommandType.cmdNanoApplyTEToSample:
                                typeName = "apply TE to sample";
                                break;
                            case EnumCommandType.cmdNanoGetAnalysisCalTable:
                                typeName = "get analysis calibration table";
                                break;
                            case EnumCommandType.cmdNanoGetResultsCalInfo:
                                typeName = "get results calibration info";
                                break;
                            case EnumCommandType.cmdNanoGetAnalysisCalInfo:
                                typeName = "get analysis calibration info";
                                break;
                            case EnumCommandType.cmdNanoApplyBlankSubtraction:
                                typeName = "Apply blank Subtraction to analysis cal";
                                break;
                            case EnumCommandType.cmdNanoRevertModifications:
                                typeName = "Revert results modifications";
                                break;
                            case EnumCommandType.cmdNanoAnalyzeBatch:
                                typeName = "Analyze Nano Batch";
                                break;
                            // The cmdLogBook group follows. Several of its texts end with a
                            // period, and that period is part of the stored string.
                            case EnumCommandType.cmdLogBookSetActiveMode:
                                typeName = "Log book set active mode.";
                                break;
                            case EnumCommandType.cmdLogBookGetPCCount:
                                typeName = "Log book get performance check count.";
                                break;
                            case EnumCommandType.cmdLogBookGetGridColumns:
                                typeName = "get the column names of the log book grid.";
                                break;
                            case EnumCommandType.cmdLogBookGetGridData:
                                typeName = "get the data in the log book grid.";
                                break;
                            case EnumCommandType.cmdLogBookModeSelectorVisible:
                                typeName = "get the visibility of the condition mode selector";
                                break;
                            case EnumCommandType.cmdLogBookSetSelConditionMode:
                                typeName = "set selected condition mode";
                                break;
                            case EnumCommandType.cmdLogBookGetVisibleConditionMode:
                                typeName = "get visible condition modes";
                                break;
                            case EnumCommandType.cmdLogBookGetVisiblePerformanceCheckMode:
                                typeName = "get visible performance check modes";
                                break;
                            case EnumCommandType.cmdLogBookDeleteRecord:
                                typeName = "delete selected record";
                                break;
                            case EnumCommandType.cmdLogBookSelectRecord:
                                typeName = "select performance check record";
                                break;
                            case EnumCommandType.cmdLogBookUndoDeleteRecord:
                                typeName = "undo delete.";
                                break;
                            case EnumCommandType.cmdLogBookQueryUndoDeleteStatus:
                                typeName = "query if undo delete is enabled";
                                break;
                            case EnumCommandType.cmdLogBookAddToStatistic:
                                typeName = "add selected record to statistic";
                                break;
                            case EnumCommandType.cmdLogBookRemoveFromStatistic:
                                typeName = "remove selected record from statistic";
                                break;
                            case EnumCommandType.cmdLogBookShowFailedRecord:
                                typeName = "show failed records";
                                break;
                            case EnumCommandType.cmdLogBookChangeDiagnosticFilter:
                                typeName = "change diagnostic filter";
                                break;
                            case EnumCommandType.cmdLogBookResetData:
                                typeName = "reset log book data.";
                                break;
                            case EnumCommandType.cmdLogBookFocus:
                                typeName = "focus logbook view";
                                break;
                            case EnumCommandType.cmdLogBookSetActiveInstrumentParameterTab:
                                typeName = "active instrument parameter tab";
                                break;
                            case EnumCommandType.cmdLogBookSelectGridColumn:
                                typeName = "select grid column";
                                break;
                            case EnumCommandType.cmdLogBookGetSelectedColumns:
                                typeName = "get selected column information";
                                break;
                            case EnumCommandType.cmdLogBookGetYAxisUnit:
                                typeName = "get information of Y Axis of the graph";
                                break;
                            case EnumCommandType.cmdLogBookGetXAxisValue:
                                typeName = "get x axis value of the graph";
                                break;
                            case EnumCommandType.cmdLogBookGetYAxisValue:
                                typeName = "get y axis value of the graph";
                                break;
                            case EnumCommandType.cmdShowClassicView:
                                typeName = "Show classic view";
                                break;
                            case EnumCommandType.cmdLogBookMockAddRecord:
                                typeName = "Mock add performance check";
                                break;
                            case EnumCommandType.cmdLogBookRefreshAllData:
                                typeName = "refresh all data";
                                break;
                            case EnumCommandType.cmdTSTStressTestAnalyzeBatchFromRunList:
                                typeName = "StressTest Analyze Batch from Runlist";
                                break;
                            case EnumCommandType.cmdTSTEnableFakeInstrumentRequired:
                                typeName = "Enable Request for Fake Instrument";
                                break;
                            case EnumCommandType.cmdTSTGetPressurizeDelay:
                                typeName = "Get Pressurize Delay";
                                break;
                            case EnumCommandType.cmdTSTGetExhaustDelay:
                                typeName = "Get Exhaust Delay";
                                break;
                            case EnumCommandType.cmdTSTGetChannelDelay:
                                typeName = "Get Channel Delay";
                                break;
                            case EnumCommandType.cmdTSTGetGasConfigurations:
                                typeName = "Get Gas configurations";
                                break;
                            case EnumCommandType.cmdTSTEnableSecondChannel:
                                typeName = "Enable second channel";
                                break;
                            case EnumCommandType.cmdTSTSendGasConfigurationSettings:
                                typeName = "Send gas configuration settings";
                                break;
                            case EnumCommandType.cmdTSTEnableMixedGas:
                                typeName = "enable/disable mixed gas";
                                break;
                            case EnumCommandType.cmdTSTResetGasSettings:
                                typeName = "reset gas settings";
                                break;
                            case EnumCommandType.cmdTSTGetInstrumentSettings:
                                typeName = "get instrument settings";
                                break;
                            case EnumCommandType.cmdTSTGetMethodItemGases:
                                typeName = "get method item gas data";
                                break;
                            case EnumCommandType.cmdTSTClearGases:
                                typeName = "clear gases from configuration";
                                break;
                            case EnumCommandType.cmdTSTAddAcqEnvItem:
                                typeName = "Add Acq Env to configuration";
                                break;
                            case EnumCommandType.cmdTSTAssignAcqEnvItem:
                                typeName = "Assign Acq Env Item";
                                break;
                            case EnumCommandType.cmdTSTRemoveAcqEnvItem:
                                typeName = "Remove Acq Env Item";
                                break;
                            case EnumCommandType.cmdNanoAddBatchAction:
                                typeName = "Add Nano batch action";
                                break;
                            case EnumCommandType.cmdNanoClearBatch:
                                typeName = "clear Nano batch";
                                break;
                            case EnumCommandType.cmdNanoSubscribeToAcquisition:
                                typeName = "Subscribe to acquisition";
                                break;
                            case EnumCommandType.cmdNanoUnsubscribeToAcquisition:
                                typeName = "Unsubscribe to acquisition";
                                break;
                            case EnumCommandType.cmdNanoContinueBatch:
                                typeName = "Continue nano batch";
                                break;
                            case EnumCommandType.cmdTSTSetConversionData:
                                typeName = "Set conversion data";
                                break;
                            case EnumCommandType.cmdTSTUpgradeMethodFile:
                                typeName = "Upgrade Method File";
                                break;
                            case EnumCommandType.cmdTSTUpgradeDacFile:
                                typeName = "Upgrade Dac File";
                                break;
                            case EnumCommandType.cmdTSTGetFailedRpxMsg:
                                typeName = "Get failed Rpx Msg";
                                break;
                            case EnumCommandType.cmdTSTGetAcqEnvCommonGasDelays:
                                typeName = "Get AcqEnv Common Gas Delays";
                                break;
                            case EnumCommandType.cmdTSTGetAcqEnvItemsInfo:
                                typeName = "Get AcqEnvItems Info";
                                break;
                            case EnumCommandType.cmdTSTSetAMSGas:
                                typeName = "Set AMS Gas";
                                break;
                            case EnumCommandType.cmdTSTSetMfcForAms:
                                typeName = "Enable/Disable MFC for AMS";
                                break;
                            // The cmdSc group follows, with descriptions that name Single Cell
                            // explicitly.
                            case EnumCommandType.cmdScResetAllData:
                                typeName = "Reset all Single Cell data";
                                break;
                            case EnumCommandType.cmdScChangeTab:
                                typeName = "Change tab in Single Cell";
                                break;
                            case EnumCommandType.cmdScSubscribeToAcquisition:
                                typeName = "Subscribe to Single Cell acquisition";
                                break;
                            case EnumCommandType.cmdScSelectTransportEfficiencyType:
                                typeName = "Select TE type for Single Cell";
                                break;
                            case EnumCommandType.cmdScSetFlowRate:
                                typeName = "Set flow rate for Single Cell";
                                break;
                            case EnumCommandType.cmdScOpenMethod:
                                typeName = "Open Method in Single Cell";
                                break;
                            case EnumCommandType.cmdScSetParticleConcentration:
                                typeName = "Set Particle Concentration for Single Cell";
                                break;
                            case EnumCommandType.cmdScAnalyze:
                                typeName = "Analyze Sample in Single Cell";
                                break;
                            case EnumCommandType.cmdScGetTransportEfficiency:
                                typeName = "Get TE in Single Cell";
                                break;
                            case EnumCommandType.cmdScWorkflowTETransportEfficiency:
                                typeName = "Get the TE value under the TE envirnoment in Single cell";
                                break;
                            case EnumCommandType.cmdScWorkflowSampleTransportEfficiency:
                                typeName = "Get the TE value under the Sample envirnoment in Single cell";
                                break;
                            case EnumCommandType.cmdScSetCalibrationType:
                                typeName = "Set the calibration type in Single Cell";
                                break;
                            case EnumCommandType.cmdScSetSampleId:
                                typeName = "Set the Sample Id for Single Cell";
                                break;
                            case EnumCommandType.cmdScRetrieveMassByDissolvedHistogramData:
                                typeName = "Retreive the mass histogram data by dissolved calibration for Single Cell";
                                break;
                            case EnumCommandType.cmdScExport:
                                typeName = "Export in Single Cell";
                                break;
                            case EnumCommandType.cmdScUnsubscribeToAcquisition:
                                typeName = "Unsubscribe to the acquisition in Single cell";
                                break;
                            case EnumCommandType.cmdTSTScGetSampleResultRow:
                                typeName = "Get Sample results row for Single Cell";
                                break;
                            case EnumCommandType.cmdScToggleHistogram:
                                typeName = "Toggles the results histogram between dissolved and particle for Single Cell";
                                break;
                            case EnumCommandType.cmdNanoGetForceThroughZero:
                                typeName = "Get the Force through zero state in Nano calibration";
                                break;
                            case EnumCommandType.cmdNanoGetApplyBlankSubtraction:
                                typeName = "Get the Apply blank subtraction state in Nano calibration";
                                break;
                            case EnumCommandType.cmdNanoGetBatchTable:
                                typeName = "Get the Nano Batch Table data";
                                break;
                            case EnumCommandType.cmdNanoLoadBatch:
                                typeName = "Load Nano Batch File";
                                break;
                            case EnumCommandType.cmdNanoLoadDatasetFolder:
                                typeName = "Load Nano Dataset folder";
                                break;
                            case EnumCommandType.cmdTSTNanoGetParametersData:
                                typeName = "Grab Nano Parameters data from results";
                                break;
                            case EnumCommandType.cmdTSTGetGasChannels:
                                typeName = "Grab number of gas channels";
                                break;
                            case EnumCommandType.cmdTSTInstrumentHasGetter:
                                typeName = "Returns whether or not the instrument has a getter";
                                break;
                            case EnumCommandType.cmdTSTIsInstrumentTypeX:
                                typeName = "Returns whether or not the instrument is of typeX";
                                break;
                            // Last case of the switch. Any enum value not matched by a case above
                            // leaves the switch with typeName still String.Empty.
                            case EnumCommandType.cmdTSTGetDefaultDrcGas:
                                typeName = "Returns default drc gas";
                                break;
                        }

            // Assigned after the switch so that every path, matched or not, sets Description
            // exactly once.
            command.CommandHeader.Description = typeName;
            // No payload is set here; callers that need data attach it to the returned object
            // before serializing it.
            return command;
        }

        /// <summary>
        /// Builds the start-pump command and attaches the pump data it needs. The speed is copied
        /// into PumpSpeedRPM with no range or sign check, so a zero or negative value is sent as
        /// given. Example: CreateCommandStartPump(20.5) returns a command with Description "Start
        /// Pump" and PumpSpeedRPM 20.5.
        /// </summary>
        public static NexusCommandType CreateCommandStartPump(double speed)
        {
            // CreateCommand supplies the header, version and description, so this factory only has
            // to add the payload.
            NexusCommandType command = CreateCommand(EnumCommandType.cmdStartPump);
            // A new payload object is created on every call, so two pump commands never share pump
            // data.
            command.StartPeristalticPumpData = new StartPeristalticPumpDataType();
            command.StartPeristalticPumpData.PumpSpeedRPM = speed;
            return command;
        }

        /// <summary>
        /// Base test-command factory. It builds the header through CreateCommand and attaches a
        /// CmdTestData block with all four fields set to neutral values. The overloads below start
        /// from this result and overwrite only the fields they take, so the rest keep 0, false or
        /// an empty string. Example: CreateTestCommand(cmdTSTPlasmaOn) gives TestInteger 0,
        /// TestDouble 0, TestBool false and TestString "".
        /// </summary>
        public static NexusCommandType CreateTestCommand(EnumCommandType type)
        {
            NexusCommandType command = CreateCommand(type);
            // The payload must exist before any field is set. Every overload below relies on this
            // method having created it.
            command.CmdTestData = new CmdTestDataType();
            command.CmdTestData.TestInteger = 0;
            command.CmdTestData.TestDouble = 0;
            command.CmdTestData.TestBool = false;
            // TestString starts as an empty string rather than null, so overloads that do not set
            // it still send a populated string field.
            command.CmdTestData.TestString = "";
            return command;
        }

        /// <summary>
        /// Overwrites only TestString and copies the argument as given, so passing null replaces
        /// the empty default with null.
        /// </summary>
        public static NexusCommandType CreateTestCommand(EnumCommandType type, string testString)
        {
            NexusCommandType command = CreateTestCommand(type);
            command.CmdTestData.TestString = testString;
            return command;
        }

        /// <summary>
        /// Sets TestBool and leaves the other three test fields at their defaults. Example:
        /// CreateTestCommand(cmdTSTEnableCrossTab, true) gives TestBool true, TestInteger 0,
        /// TestDouble 0 and TestString "".
        /// </summary>
        public static NexusCommandType CreateTestCommand(EnumCommandType type, bool testBool)
        {
            NexusCommandType command = CreateTestCommand(type);
            command.CmdTestData.TestBool = testBool;
            return command;
        }

        /// <summary>
        /// Sets TestInteger only. The overload is chosen by the argument's static type: an int
        /// literal such as 5 lands here, while 5.0 goes to the double overload.
        /// </summary>
        public static NexusCommandType CreateTestCommand(EnumCommandType type, int testInteger)
        {
            NexusCommandType command = CreateTestCommand(type);
            command.CmdTestData.TestInteger = testInteger;
            return command;
        }

        /// <summary>
        /// Sets TestDouble only. Arguments of type float or long also resolve to this overload,
        /// because they convert implicitly to double but not to int.
        /// </summary>
        public static NexusCommandType CreateTestCommand(EnumCommandType type, double testDouble)
        {
            NexusCommandType command = CreateTestCommand(type);
            command.CmdTestData.TestDouble = testDouble;
            return command;
        }

        /// <summary>
        /// Sets TestString and TestInteger together; TestBool stays false and TestDouble stays 0.
        /// </summary>
        public static NexusCommandType CreateTestCommand(EnumCommandType type, string testString, int testInteger)
        {
            NexusCommandType command = CreateTestCommand(type);
            command.CmdTestData.TestString = testString;
            command.CmdTestData.TestInteger = testInteger;
            return command;
        }

        /// <summary>
        /// Sets TestString and TestBool together; TestInteger and TestDouble stay 0.
        /// </summary>
        public static NexusCommandType CreateTestCommand(EnumCommandType type, string testString, bool testBool)
        {
            NexusCommandType command = CreateTestCommand(type);
            command.CmdTestData.TestString = testString;
            command.CmdTestData.TestBool = testBool;
            return command;
        }

        /// <summary>
        /// Builds on the string-and-bool overload and then adds the integer, so three fields carry
        /// caller values and TestDouble stays 0. Example: CreateTestCommand(t, "a", true, 3) yields
        /// TestString "a", TestBool true, TestInteger 3 and TestDouble 0.
        /// </summary>
        public static NexusCommandType CreateTestCommand(EnumCommandType type, string testString, bool testBool, int testInt)
        {
            // Reusing the two-field overload keeps one path for setting the string and bool, so
            // this overload only has to add TestInteger.
            NexusCommandType command = CreateTestCommand(type, testString, testBool);
            command.CmdTestData.TestInteger  = testInt;
            return command;
        }

        /// <summary>
        /// Builds the start-acquisition command with its payload. The sample ID is always the
        /// literal "sample ID", so a caller that needs a different ID must overwrite
        /// StartAcqData.SampleID on the returned object before serializing it.
        /// </summary>
        public static NexusCommandType CreateCommandStartAcquisition()
        {
            // CreateCommand sets the header, including Description "Start Acquisition", before the
            // acquisition payload is attached.
            NexusCommandType command = CreateCommand(EnumCommandType.cmdStartAcquisition);
            command.StartAcqData = new StartAcqDataType();
            command.StartAcqData.SampleID = "sample ID";
            return command;
        }

        /// <summary>
        /// Parses an XML string made by SerializeNexusCommand, or any text matching the
        /// NexusCommandType schema, back into an object. A null cmd makes the StringReader
        /// constructor throw before the try block is entered. Malformed or mismatched XML makes
        /// Deserialize throw; the reader is still closed in finally and the exception reaches the
        /// caller.
        /// </summary>
        public static NexusCommandType DeserializeNexusCommand(string cmd)
        {
            // Must be built for the same type as in SerializeNexusCommand, so that root and member
            // element names match what was written.
            XmlSerializer serializer = new XmlSerializer(typeof(NexusCommandType));
            TextReader textReader = new StringReader(cmd);
            // Reading from a TextReader means the text is already decoded. The utf-16 encoding
            // named in the declaration written by SerializeNexusCommand therefore does not have to
            // match any byte encoding here.
            XmlReader reader = XmlReader.Create(textReader);
            // Set to null only so the variable is definitely assigned. If Deserialize throws, the
            // return below is never reached.
            NexusCommandType nexusCommand = null;

            try
            {
                // The serializer expects the root element written for NexusCommandType; XML with a
                // different root element makes it throw instead of returning another type.
                nexusCommand = (NexusCommandType)serializer.Deserialize(reader);
            }
            finally
            {
                // Runs on both success and failure, so the StringReader is closed even when
                // parsing throws.
                textReader.Close();
            }
            
            // Reached only when Deserialize has completed, so the value returned is whatever
            // object it produced from cmd.
            return nexusCommand;
        }
    }
}
