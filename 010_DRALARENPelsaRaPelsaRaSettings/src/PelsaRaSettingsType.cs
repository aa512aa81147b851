#pragma warning disable 1591

namespace DRALAREN.PelsaRa.PelsaRaSettings
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public partial class IntensityCriterion
    {
        private bool enabledField;

        private string analyte1Field;

        private string comparatorField;

        private double criterionField;

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool Enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                this.enabledField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Analyte1
        {
            get
            {
                return this.analyte1Field;
            }
            set
            {
                this.analyte1Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Comparator
        {
            get
            {
                return this.comparatorField;
            }
            set
            {
                this.comparatorField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public double Criterion
        {
            get
            {
                return this.criterionField;
            }
            set
            {
                this.criterionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PerformanceCheckCriteria
    {

        private IntensityCriterion[] intensityCriteriaField;

        private FormulaCriterion[] formulaCriteriaField;

        private RsdCriterion[] rsdCriteriaField;

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IntensityCriterion")]
        public IntensityCriterion[] IntensityCriteria
        {
            get
            {
                return this.intensityCriteriaField;
            }
            set
            {
                this.intensityCriteriaField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FormulaCriterion")]
        public FormulaCriterion[] FormulaCriteria
        {
            get
            {
                return this.formulaCriteriaField;
            }
            set
            {
                this.formulaCriteriaField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RsdCriterion")]
        public RsdCriterion[] RsdCriteria
        {
            get
            {
                return this.rsdCriteriaField;
            }
            set
            {
                this.rsdCriteriaField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public partial class FormulaCriterion
    {

        private bool enabledField;

        private string analyte1Field;

        private string operatorField;

        private string analyte2Field;

        private string comparatorField;

        private double criterionField;

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool Enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                this.enabledField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Analyte1
        {
            get
            {
                return this.analyte1Field;
            }
            set
            {
                this.analyte1Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Operator
        {
            get
            {
                return this.operatorField;
            }
            set
            {
                this.operatorField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Analyte2
        {
            get
            {
                return this.analyte2Field;
            }
            set
            {
                this.analyte2Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Comparator
        {
            get
            {
                return this.comparatorField;
            }
            set
            {
                this.comparatorField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public double Criterion
        {
            get
            {
                return this.criterionField;
            }
            set
            {
                this.criterionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public partial class RsdCriterion
    {

        private bool enabledField;

        private string analyte1Field;

        private double criterionField;

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public bool Enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                this.enabledField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Analyte1
        {
            get
            {
                return this.analyte1Field;
            }
            set
            {
                this.analyte1Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public double Criterion
        {
            get
            {
                return this.criterionField;
            }
            set
            {
                this.criterionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("PelsaRaSettings", Namespace = "", IsNullable = false)]
    public partial class PelsaRaSettingsType
    {

        private string servicePasswordField;

        private string pumpTypeField;

        private bool pumpKinkOnField;

        private double pumpKinkDelayField;

        private bool pumpStartWithPlasmaOnField;

        private double pumpIdleSpeedField;

        private bool pumpStayOnField;

        private int sampleFlushTimeField;

        private double sampleFlushSpeedField;

        private int readDelayTimeField;

        private double readAndAnalysisSpeedField;

        private int washTimeField;

        private double washSpeedField;

        private string autoSamplerNameField;

        private string trayNameField;

        private int portIDField;

        private string filterFileNameField;

        private bool getterCompletedField;

        private double? lastCompletedRegenerationDateField;

        private bool lastCompletedRegenerationDateFieldSpecified;

        private string diagLoggerExportFolderField;

        private int diagLoggerFrequencyField;

        private string diagLoggerFrequencyUnitField;

        private string diagLoggerDurationUnitField;

        private int diagLoggerDurationField;

        private string diagLoggerFilterFileField;

        private bool torchBoxStateField;

        private bool nebAndTorchGasTestField;

        private bool parametersOfflineFlagField;

        private int batchAutoStopWashTimeField;

        private int? batchAutoStopWashSpeedField;

        private bool batchAutoStopWashSpeedFieldSpecified;

        private string ethernetInstrumentIPField;

        private int? eSIMaxDilutionFactorField;

        private bool eSIMaxDilutionFactorFieldSpecified;

        private bool? customConfigurationTableField;

        private bool customConfigurationTableFieldSpecified;

        private int? eXR8CommsTimeoutSecondsField;

        private bool eXR8CommsTimeoutSecondsFieldSpecified;

        private bool? smartTuneExpressRunStdField;

        private bool smartTuneExpressRunStdFieldSpecified;

        private bool? smartTuneExpressRunDrcField;

        private bool smartTuneExpressRunDrcFieldSpecified;

        private bool? smartTuneExpressRunKedField;

        private bool smartTuneExpressRunKedFieldSpecified;

        private double? smartTuneExpressKedHighFlowField;

        private bool smartTuneExpressKedHighFlowFieldSpecified;

        private double? smartTuneExpressKedLowFlowField;

        private bool smartTuneExpressKedLowFlowFieldSpecified;

        private double? smartTuneExpressDrcFlowField;

        private bool smartTuneExpressDrcFlowFieldSpecified;

        private int logBookMaxRecordsEachModeField;

        private string installAddressField;

        private PerformanceCheckCriteria stdPerformanceCheckCriteriaField;

        private PerformanceCheckCriteria kedPerformanceCheckCriteriaField;

        private PerformanceCheckCriteria drcPerformanceCheckCriteriaField;

        private bool? isPC3AutomaticTurnOnOffwithPlasma;

        private int? setpointTemperatureForPC3;

        private bool? useRemoteDiagnosticField;

        private bool useRemoteDiagnosticFieldSpecified;

        public PelsaRaSettingsType()
        {
            this.logBookMaxRecordsEachModeField = 1000;
        }

        public string ServicePassword
        {
            get
            {
                return this.servicePasswordField;
            }
            set
            {
                this.servicePasswordField = value;
            }
        }

        public string PumpType
        {
            get
            {
                return this.pumpTypeField;
            }
            set
            {
                this.pumpTypeField = value;
            }
        }

        public bool PumpKinkOn
        {
            get
            {
                return this.pumpKinkOnField;
            }
            set
            {
                this.pumpKinkOnField = value;
            }
        }

        public double PumpKinkDelay
        {
            get
            {
                return this.pumpKinkDelayField;
            }
            set
            {
                this.pumpKinkDelayField = value;
            }
        }

        public bool PumpStartWithPlasmaOn
        {
            get
            {
                return this.pumpStartWithPlasmaOnField;
            }
            set
            {
                this.pumpStartWithPlasmaOnField = value;
            }
        }

        public double PumpIdleSpeed
        {
            get
            {
                return this.pumpIdleSpeedField;
            }
            set
            {
                this.pumpIdleSpeedField = value;
            }
        }

        public bool PumpStayOn
        {
            get
            {
                return this.pumpStayOnField;
            }
            set
            {
                this.pumpStayOnField = value;
            }
        }

        public int SampleFlushTime
        {
            get
            {
                return this.sampleFlushTimeField;
            }
            set
            {
                this.sampleFlushTimeField = value;
            }
        }

        public double SampleFlushSpeed
        {
            get
            {
                return this.sampleFlushSpeedField;
            }
            set
            {
                this.sampleFlushSpeedField = value;
            }
        }

        public int ReadDelayTime
        {
            get
            {
                return this.readDelayTimeField;
            }
            set
            {
                this.readDelayTimeField = value;
            }
        }

        public double ReadAndAnalysisSpeed
        {
            get
            {
                return this.readAndAnalysisSpeedField;
            }
            set
            {
                this.readAndAnalysisSpeedField = value;
            }
        }

        public int WashTime
        {
            get
            {
                return this.washTimeField;
            }
            set
            {
                this.washTimeField = value;
            }
        }

        public double WashSpeed
        {
            get
            {
                return this.washSpeedField;
            }
            set
            {
                this.washSpeedField = value;
            }
        }

        public string AutoSamplerName
        {
            get
            {
                return this.autoSamplerNameField;
            }
            set
            {
                this.autoSamplerNameField = value;
            }
        }

        public string TrayName
        {
            get
            {
                return this.trayNameField;
            }
            set
            {
                this.trayNameField = value;
            }
        }

        public int PortID
        {
            get
            {
                return this.portIDField;
            }
            set
            {
                this.portIDField = value;
            }
        }

        public string FilterFileName
        {
            get
            {
                return this.filterFileNameField;
            }
            set
            {
                this.filterFileNameField = value;
            }
        }

        public bool GetterCompleted
        {
            get
            {
                return this.getterCompletedField;
            }
            set
            {
                this.getterCompletedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? LastCompletedRegenerationDate
        {
            get
            {
                return this.lastCompletedRegenerationDateField;
            }
            set
            {
                this.lastCompletedRegenerationDateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastCompletedRegenerationDateSpecified
        {
            get
            {
                return this.lastCompletedRegenerationDateFieldSpecified;
            }
            set
            {
                this.lastCompletedRegenerationDateFieldSpecified = value;
            }
        }

        public string DiagLoggerExportFolder
        {
            get
            {
                return this.diagLoggerExportFolderField;
            }
            set
            {
                this.diagLoggerExportFolderField = value;
            }
        }

        public int DiagLoggerFrequency
        {
            get
            {
                return this.diagLoggerFrequencyField;
            }
            set
            {
                this.diagLoggerFrequencyField = value;
            }
        }

        public string DiagLoggerFrequencyUnit
        {
            get
            {
                return this.diagLoggerFrequencyUnitField;
            }
            set
            {
                this.diagLoggerFrequencyUnitField = value;
            }
        }

        public string DiagLoggerDurationUnit
        {
            get
            {
                return this.diagLoggerDurationUnitField;
            }
            set
            {
                this.diagLoggerDurationUnitField = value;
            }
        }

        public int DiagLoggerDuration
        {
            get
            {
                return this.diagLoggerDurationField;
            }
            set
            {
                this.diagLoggerDurationField = value;
            }
        }

        public string DiagLoggerFilterFile
        {
            get
            {
                return this.diagLoggerFilterFileField;
            }
            set
            {
                this.diagLoggerFilterFileField = value;
            }
        }

        public bool TorchBoxState
        {
            get
            {
                return this.torchBoxStateField;
            }
            set
            {
                this.torchBoxStateField = value;
            }
        }

        public bool NebAndTorchGasTest
        {
            get
            {
                return this.nebAndTorchGasTestField;
            }
            set
            {
                this.nebAndTorchGasTestField = value;
            }
        }

        public bool ParametersOfflineFlag
        {
            get
            {
                return this.parametersOfflineFlagField;
            }
            set
            {
                this.parametersOfflineFlagField = value;
            }
        }

        public int BatchAutoStopWashTime
        {
            get
            {
                return this.batchAutoStopWashTimeField;
            }
            set
            {
                this.batchAutoStopWashTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public int? BatchAutoStopWashSpeed
        {
            get
            {
                return this.batchAutoStopWashSpeedField;
            }
            set
            {
                this.batchAutoStopWashSpeedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BatchAutoStopWashSpeedSpecified
        {
            get
            {
                return this.batchAutoStopWashSpeedFieldSpecified;
            }
            set
            {
                this.batchAutoStopWashSpeedFieldSpecified = value;
            }
        }

        public string EthernetInstrumentIP
        {
            get
            {
                return this.ethernetInstrumentIPField;
            }
            set
            {
                this.ethernetInstrumentIPField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public int? ESIMaxDilutionFactor
        {
            get
            {
                return this.eSIMaxDilutionFactorField;
            }
            set
            {
                this.eSIMaxDilutionFactorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ESIMaxDilutionFactorSpecified
        {
            get
            {
                return this.eSIMaxDilutionFactorFieldSpecified;
            }
            set
            {
                this.eSIMaxDilutionFactorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public bool? CustomConfigurationTable
        {
            get
            {
                return this.customConfigurationTableField;
            }
            set
            {
                this.customConfigurationTableField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomConfigurationTableSpecified
        {
            get
            {
                return this.customConfigurationTableFieldSpecified;
            }
            set
            {
                this.customConfigurationTableFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public int? EXR8CommsTimeoutSeconds
        {
            get
            {
                return this.eXR8CommsTimeoutSecondsField;
            }
            set
            {
                this.eXR8CommsTimeoutSecondsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EXR8CommsTimeoutSecondsSpecified
        {
            get
            {
                return this.eXR8CommsTimeoutSecondsFieldSpecified;
            }
            set
            {
                this.eXR8CommsTimeoutSecondsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public bool? SmartTuneExpressRunStd
        {
            get
            {
                return this.smartTuneExpressRunStdField;
            }
            set
            {
                this.smartTuneExpressRunStdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmartTuneExpressRunStdSpecified
        {
            get
            {
                return this.smartTuneExpressRunStdFieldSpecified;
            }
            set
            {
                this.smartTuneExpressRunStdFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public bool? SmartTuneExpressRunDrc
        {
            get
            {
                return this.smartTuneExpressRunDrcField;
            }
            set
            {
                this.smartTuneExpressRunDrcField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmartTuneExpressRunDrcSpecified
        {
            get
            {
                return this.smartTuneExpressRunDrcFieldSpecified;
            }
            set
            {
                this.smartTuneExpressRunDrcFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public bool? SmartTuneExpressRunKed
        {
            get
            {
                return this.smartTuneExpressRunKedField;
            }
            set
            {
                this.smartTuneExpressRunKedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmartTuneExpressRunKedSpecified
        {
            get
            {
                return this.smartTuneExpressRunKedFieldSpecified;
            }
            set
            {
                this.smartTuneExpressRunKedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? SmartTuneExpressKedHighFlow
        {
            get
            {
                return this.smartTuneExpressKedHighFlowField;
            }
            set
            {
                this.smartTuneExpressKedHighFlowField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmartTuneExpressKedHighFlowSpecified
        {
            get
            {
                return this.smartTuneExpressKedHighFlowFieldSpecified;
            }
            set
            {
                this.smartTuneExpressKedHighFlowFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? SmartTuneExpressKedLowFlow
        {
            get
            {
                return this.smartTuneExpressKedLowFlowField;
            }
            set
            {
                this.smartTuneExpressKedLowFlowField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmartTuneExpressKedLowFlowSpecified
        {
            get
            {
                return this.smartTuneExpressKedLowFlowFieldSpecified;
            }
            set
            {
                this.smartTuneExpressKedLowFlowFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public double? SmartTuneExpressDrcFlow
        {
            get
            {
                return this.smartTuneExpressDrcFlowField;
            }
            set
            {
                this.smartTuneExpressDrcFlowField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmartTuneExpressDrcFlowSpecified
        {
            get
            {
                return this.smartTuneExpressDrcFlowFieldSpecified;
            }
            set
            {
                this.smartTuneExpressDrcFlowFieldSpecified = value;
            }
        }

        public int LogBookMaxRecordsEachMode
        {
            get
            {
                return this.logBookMaxRecordsEachModeField;
            }
            set
            {
                this.logBookMaxRecordsEachModeField = value;
            }
        }

        public string InstallAddress
        {
            get
            {
                return this.installAddressField;
            }
            set
            {
                this.installAddressField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public PerformanceCheckCriteria StdPerformanceCheckCriteria
        {
            get
            {
                return this.stdPerformanceCheckCriteriaField;
            }
            set
            {
                this.stdPerformanceCheckCriteriaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public PerformanceCheckCriteria KedPerformanceCheckCriteria
        {
            get
            {
                return this.kedPerformanceCheckCriteriaField;
            }
            set
            {
                this.kedPerformanceCheckCriteriaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public PerformanceCheckCriteria DrcPerformanceCheckCriteria
        {
            get
            {
                return this.drcPerformanceCheckCriteriaField;
            }
            set
            {
                this.drcPerformanceCheckCriteriaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public bool? IsPC3AutomaticTurnOnOffwithPlasma
        {
            get
            {
                return this.isPC3AutomaticTurnOnOffwithPlasma;
            }
            set
            {
                this.isPC3AutomaticTurnOnOffwithPlasma = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public int? SetpointTemperatureForPC3
        {
            get
            {
                return this.setpointTemperatureForPC3;
            }
            set
            {
                this.setpointTemperatureForPC3 = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public bool? UseRemoteDiagnostic
        {
            get
            {
                return this.useRemoteDiagnosticField;
            }
            set
            {
                this.useRemoteDiagnosticField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseRemoteDiagnosticSpecified
        {
            get
            {
                return this.useRemoteDiagnosticFieldSpecified;
            }
            set
            {
                this.useRemoteDiagnosticFieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
