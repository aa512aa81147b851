using System;
using System.Xml.Serialization;
using System.ComponentModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class ReporterDataType {
    
    private ReporterDataTypeSample[] itemsField;
    
    [System.Xml.Serialization.XmlElementAttribute("Sample", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ReporterDataTypeSample[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ReporterDataTypeSample {
    
    private string sampleIdField;
    
    private string datasetFilenameField;
    
    private string methodFilenameField;
    
    private System.DateTime acquisitionTimeField;
    
    private bool acquisitionTimeFieldSpecified;
    
    private int sampleDataTypeField;
    
    private bool sampleDataTypeFieldSpecified;
    
    private bool isBlankField;
    
    private bool isBlankFieldSpecified;
    
    private int qcTypeField;
    
    private bool qcTypeFieldSpecified;
    
    private int qcStandardIndexField;
    
    private bool qcStandardIndexFieldSpecified;
    
    private ReporterDataTypeSampleAnalyte[] analyteField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SampleId {
        get {
            return this.sampleIdField;
        }
        set {
            this.sampleIdField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string DatasetFilename {
        get {
            return this.datasetFilenameField;
        }
        set {
            this.datasetFilenameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string MethodFilename {
        get {
            return this.methodFilenameField;
        }
        set {
            this.methodFilenameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
    public System.DateTime AcquisitionTime {
        get {
            return this.acquisitionTimeField;
        }
        set {
            this.acquisitionTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AcquisitionTimeSpecified {
        get {
            return this.acquisitionTimeFieldSpecified;
        }
        set {
            this.acquisitionTimeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int SampleDataType {
        get {
            return this.sampleDataTypeField;
        }
        set {
            this.sampleDataTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SampleDataTypeSpecified {
        get {
            return this.sampleDataTypeFieldSpecified;
        }
        set {
            this.sampleDataTypeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool IsBlank {
        get {
            return this.isBlankField;
        }
        set {
            this.isBlankField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IsBlankSpecified {
        get {
            return this.isBlankFieldSpecified;
        }
        set {
            this.isBlankFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int QcType {
        get {
            return this.qcTypeField;
        }
        set {
            this.qcTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool QcTypeSpecified {
        get {
            return this.qcTypeFieldSpecified;
        }
        set {
            this.qcTypeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int QcStandardIndex {
        get {
            return this.qcStandardIndexField;
        }
        set {
            this.qcStandardIndexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool QcStandardIndexSpecified {
        get {
            return this.qcStandardIndexFieldSpecified;
        }
        set {
            this.qcStandardIndexFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Analyte", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ReporterDataTypeSampleAnalyte[] Analyte {
        get {
            return this.analyteField;
        }
        set {
            this.analyteField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ReporterDataTypeSampleAnalyte {
    
    private string analyteLabelField;
    
    private double massField;
    
    private string measurementUnitField;
    
    private string sampleUnitField;
    
    private string acqEnvNameField;
    
    private string gasNameField;
    
    private float rpaField;
    
    private bool rpaFieldSpecified;
    
    private float rpqField;
    
    private bool rpqFieldSpecified;
    
    private int modeField;
    
    private bool modeFieldSpecified;
    
    private int originalOrderField;
    
    private bool originalOrderFieldSpecified;
    
    private double rawIntensityField;
    
    private bool rawIntensityFieldSpecified;
    
    private double rawIntensityRsdField;
    
    private bool rawIntensityRsdFieldSpecified;
    
    private double concentrationField;
    
    private bool concentrationFieldSpecified;
    
    private double concentrationRsdField;
    
    private bool concentrationRsdFieldSpecified;

    private double unfactoredConcentrationField;

    private bool unfactoredConcentrationFieldSpecified;

    private double unfactoredConcentrationRsdField;

    private bool unfactoredConcentrationRsdFieldSpecified;
    
    private bool isInternalStandardField;
    
    private bool isInternalStandardFieldSpecified;

    private double internalStandardIntensityField;

    private bool internalStandardIntensityFieldSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AnalyteLabel {
        get {
            return this.analyteLabelField;
        }
        set {
            this.analyteLabelField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Mass {
        get {
            return this.massField;
        }
        set {
            this.massField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string MeasurementUnit {
        get {
            return this.measurementUnitField;
        }
        set {
            this.measurementUnitField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SampleUnit {
        get {
            return this.sampleUnitField;
        }
        set {
            this.sampleUnitField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string AcqEnvName {
        get {
            return this.acqEnvNameField;
        }
        set {
            this.acqEnvNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string GasName {
        get {
            return this.gasNameField;
        }
        set {
            this.gasNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public float Rpa {
        get {
            return this.rpaField;
        }
        set {
            this.rpaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RpaSpecified {
        get {
            return this.rpaFieldSpecified;
        }
        set {
            this.rpaFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public float Rpq {
        get {
            return this.rpqField;
        }
        set {
            this.rpqField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RpqSpecified {
        get {
            return this.rpqFieldSpecified;
        }
        set {
            this.rpqFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ModeSpecified {
        get {
            return this.modeFieldSpecified;
        }
        set {
            this.modeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int OriginalOrder {
        get {
            return this.originalOrderField;
        }
        set {
            this.originalOrderField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool OriginalOrderSpecified {
        get {
            return this.originalOrderFieldSpecified;
        }
        set {
            this.originalOrderFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double RawIntensity {
        get {
            return this.rawIntensityField;
        }
        set {
            this.rawIntensityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RawIntensitySpecified {
        get {
            return this.rawIntensityFieldSpecified;
        }
        set {
            this.rawIntensityFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double RawIntensityRsd {
        get {
            return this.rawIntensityRsdField;
        }
        set {
            this.rawIntensityRsdField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RawIntensityRsdSpecified {
        get {
            return this.rawIntensityRsdFieldSpecified;
        }
        set {
            this.rawIntensityRsdFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Concentration {
        get {
            return this.concentrationField;
        }
        set {
            this.concentrationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ConcentrationSpecified {
        get {
            return this.concentrationFieldSpecified;
        }
        set {
            this.concentrationFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double ConcentrationRsd {
        get {
            return this.concentrationRsdField;
        }
        set {
            this.concentrationRsdField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ConcentrationRsdSpecified {
        get {
            return this.concentrationRsdFieldSpecified;
        }
        set {
            this.concentrationRsdFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double UnfactoredConcentration {
        get {
            return this.unfactoredConcentrationField;
        }
        set {
            this.unfactoredConcentrationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UnfactoredConcentrationSpecified {
        get {
            return this.unfactoredConcentrationFieldSpecified;
        }
        set {
            this.unfactoredConcentrationFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double UnfactoredConcentrationRsd {
        get {
            return this.unfactoredConcentrationRsdField;
        }
        set {
            this.unfactoredConcentrationRsdField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UnfactoredConcentrationRsdSpecified {
        get {
            return this.unfactoredConcentrationRsdFieldSpecified;
        }
        set {
            this.unfactoredConcentrationRsdFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool IsInternalStandard {
        get {
            return this.isInternalStandardField;
        }
        set {
            this.isInternalStandardField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IsInternalStandardSpecified {
        get {
            return this.isInternalStandardFieldSpecified;
        }
        set {
            this.isInternalStandardFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double InternalStandardIntensity
    {
        get
        {
            return this.internalStandardIntensityField;
        }
        set
        {
            this.internalStandardIntensityField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool InternalStandardIntensitySpecified
    {
        get
        {
            return this.internalStandardIntensityFieldSpecified;
        }
        set
        {
            this.internalStandardIntensityFieldSpecified = value;
        }
    }
}
