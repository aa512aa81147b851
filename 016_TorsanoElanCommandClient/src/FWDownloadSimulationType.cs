using System.Xml.Serialization;
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlRootAttribute("FWDownloadSimulation", Namespace="", IsNullable=false)]
public class FWDownloadSimulationType {
    private string bootCodeVersionField;
    private string instrumentMainVersionField;
    private string fPGAVersionField;
    private string fPGAFlashVersionField;
    private string configurationInstrumentTypeField;
    private string configurationVersion1Field;
    private string configurationVersion2Field;
    private string firmwareWriteCommandsOutputFileField;
    private string stateTableField;
    private string configTableField;
    private string firmwareErrorTriggerField;
    private int firmwareSimulateErrorField;
    private bool firmwareSimulateErrorFieldSpecified;
    public string BootCodeVersion {
        get {
            return this.bootCodeVersionField;
        }
        set {
            this.bootCodeVersionField = value;
        }
    }
    public string InstrumentMainVersion {
        get {
            return this.instrumentMainVersionField;
        }
        set {
            this.instrumentMainVersionField = value;
        }
    }
    public string FPGAVersion {
        get {
            return this.fPGAVersionField;
        }
        set {
            this.fPGAVersionField = value;
        }
    }
    public string FPGAFlashVersion {
        get {
            return this.fPGAFlashVersionField;
        }
        set {
            this.fPGAFlashVersionField = value;
        }
    }
    public string ConfigurationInstrumentType {
        get {
            return this.configurationInstrumentTypeField;
        }
        set {
            this.configurationInstrumentTypeField = value;
        }
    }
    public string ConfigurationVersion1 {
        get {
            return this.configurationVersion1Field;
        }
        set {
            this.configurationVersion1Field = value;
        }
    }
    public string ConfigurationVersion2 {
        get {
            return this.configurationVersion2Field;
        }
        set {
            this.configurationVersion2Field = value;
        }
    }
    public string FirmwareWriteCommandsOutputFile {
        get {
            return this.firmwareWriteCommandsOutputFileField;
        }
        set {
            this.firmwareWriteCommandsOutputFileField = value;
        }
    }
    public string StateTable {
        get {
            return this.stateTableField;
        }
        set {
            this.stateTableField = value;
        }
    }
    public string ConfigTable {
        get {
            return this.configTableField;
        }
        set {
            this.configTableField = value;
        }
    }
    public string FirmwareErrorTrigger {
        get {
            return this.firmwareErrorTriggerField;
        }
        set {
            this.firmwareErrorTriggerField = value;
        }
    }
    public int FirmwareSimulateError {
        get {
            return this.firmwareSimulateErrorField;
        }
        set {
            this.firmwareSimulateErrorField = value;
        }
    }
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FirmwareSimulateErrorSpecified {
        get {
            return this.firmwareSimulateErrorFieldSpecified;
        }
        set {
            this.firmwareSimulateErrorFieldSpecified = value;
        }
    }
}
