using System;
using System.Collections.Generic;

namespace Reporter
{
    /// <summary>
    /// Class representing information about an individual sample along with a list of 
    /// summary data for all analytes measured in the sample.
    /// </summary>
    public class SampleDataModel
    {
        /// <summary>
        /// Initialize a new instance of the SampleDataModel class.
        /// </summary>
        public SampleDataModel()
        {
            // Analytes and QcData are created here so a new model can be sorted and queried at
            // once. Both setters are public, so a caller can still replace them with null.
            Analytes = new List<AnalyteData>();
            QcData = new QcData();
        }

        /// <summary>
        /// Gets or sets the sample id.
        /// </summary>
        public string SampleId { get; set; }

        /// <summary>
        /// Gets or sets the instrument serial number.
        /// </summary>
        public string InstrumentSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the dataset file name.
        /// </summary>
        public string DatasetFileName { get; set; }

        /// <summary>
        /// Gets or sets the method file name.
        /// </summary>
        public string MethodFileName { get; set; }

        /// <summary>
        /// Gets or sets the sample acquisition time.
        /// </summary>
        public DateTime AcquisitionTime { get; set; }

        /// <summary>
        /// Gets a list of Analytes contained in the sample.
        /// </summary>
        public List<AnalyteData> Analytes { get; set; }

        /// <summary>
        /// Gets or sets the sample type.
        /// </summary>
        public SampleDataType Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sample is a blank.
        /// </summary>
        public bool IsBlank { get; set; }

        
        /// <summary>
        /// Gets or sets a value indicating the QC information for this sample.
        /// </summary>
        public QcData QcData { get; set; }

        /// <summary>
        /// Gets or sets the sample index in the sample table
        /// </summary>
        public short SampleIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the parent sample index in the sample table
        /// </summary>
        public short ParentIndex { get; set; }

        /// <summary>
        /// Gets or sets the spike table index
        /// </summary>
        public short SpikeTableIndex { get; set; }

        /// <summary>
        /// Gets or sets the dilution factor
        /// </summary>
        public double DilutionFactor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sample is the last calibration standard
        /// </summary>
        public bool IsLastCalibrationStandard { get; set; }

        /// <summary>
        /// Gets or sets the value of whether this sample is a calibration standard
        /// </summary>
        public bool IsCalibrationStandard { get; set; }

        /// <summary>
        /// Gets or sets the value of whether the calibration method is Std Addition
        /// </summary>
        public bool IsMethodCalibTypeStdAddition { get; set; }

        /// <summary>
        /// Returns true if the current sample is a std addition unspiked sample
        /// </summary>
        public bool IsStdAdditionUnspikedSample { get; set; }

        /// <summary>
        /// Returns true if the method contains an internal standard
        /// </summary>
        public bool IsMethodContainingInternalStandard { get; set; }
        
        /// <summary>
        /// Gets or sets the value of who signed the sample
        /// </summary>
        public string SignedBy { get; set; }

        /// <summary>
        /// Gets or sets the value of who reviewed the sample
        /// </summary>
        public string ReviewedBy { get; set; }

        /// <summary>
        /// Gets or sets the approval status of the sample
        /// </summary>
        public string ApprovalStatus { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the qc person that reviewed the qc sample
        /// </summary>
        public string QCReviewedBy { get; set; }
        
        /// <summary>
        /// Gets or sets the data table name
        /// </summary>
        public string DataTableName { get; set; }

        /// <summary>
        /// Gets or sets the value of the QC parent index
        /// </summary>
        public string QCParentIndex { get; set; }
        
        /// <summary>
        /// Gets or sets the value of the aliquot volume
        /// </summary>
        public double AliquotVolume { get; set; }

        /// <summary>
        /// Gets or sets the value of the aliquot dilution
        /// </summary>
        public double AliquotDilution { get; set; }

        /// <summary>
        /// Gets or sets the value of the initial sample quantity
        /// </summary>
        public double InitialSampleQuantity { get; set; }

        /// <summary>
        /// Gets or sets the value of the sample prep volume
        /// </summary>
        public double SamplePrepVolume { get; set; }

        /// <summary>
        /// Gets or sets the value of the batch id
        /// </summary>
        public string BatchID { get; set; }
        
        /// <summary>
        /// Gets or sets the value of the description
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// Gets or sets the value of the qc status
        /// </summary>
        public string QCStatusText { get; set; }
        
        /// <summary>
        /// Gets or sets the value of the read type
        /// </summary>
        public string ReadType { get; set; }
        
        /// <summary>
        /// Gets or sets the value of the acqusition type
        /// </summary>
        public string AcquisitionType { get; set; }

        /// <summary>
        /// Gets or sets the cumulative auto dilution factor of the entire sample
        /// </summary>
        public uint CumulativeAutoDillutionFactor { get; set; }

        /// <summary>
        /// Sort the analytes.
        /// </summary>
        /// <param name="sortOrder">Sort order used to sort analytes</param>
        public void Sort(SortOrder sortOrder)
        {
            // List.Sort is not a stable sort, so analytes the comparer treats as equal may end up
            // in any relative order. Any other sortOrder leaves the list unchanged.
            switch (sortOrder)
            {
                case SortOrder.AnalyteAscending:
                    // This throws if Analytes has been set to null after construction.
                    Analytes.Sort(new ByAnalyteComparer());
                    break;

                case SortOrder.MassAscending:
                    Analytes.Sort(new ByMassComparer());
                    break;

                case SortOrder.Mode:
                    Analytes.Sort(new ByModeComparer());
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Class representing information about an individual analyte.
    /// </summary>
    public class AnalyteData : HeaderData
    {
        /// <summary>
        /// These are fallback shutdown levels used by the single-argument constructor. For example,
        /// the pulse default is 2,000,000.
        /// </summary>
        private const double PulseShutdownValueDefault = 2000000;
        private const double AnalogShutDownValueDefault = 180000000;
        private const double DualShutDownValueDefault = 2000000000;
        /// <summary>
        /// These values are static, so they are shared by every AnalyteData instance, not kept per
        /// analyte.
        /// </summary>
        private static double _pulseShutdownValue = PulseShutdownValueDefault;
        private static double _analogShutDownValue = AnalogShutDownValueDefault;
        private static double _dualShutDownValue = DualShutDownValueDefault;
        
        /// <summary>
        /// Gets or sets the pulse shutdown value
        /// </summary>
        public static double PulseShutDownValue
        {
            get { return _pulseShutdownValue; }
            private set { _pulseShutdownValue = value; }
        }

        /// <summary>
        /// Gets or sets the analog shut down value
        /// </summary>
        public static double AnalogShutDownValue
        {
            get { return _analogShutDownValue; }
            private set { _analogShutDownValue = value; }
        }

        /// <summary>
        /// Gets or sets the dual shut down value
        /// </summary>
        public static double DualShutDownValue
        {
            get { return _dualShutDownValue; }
            private set { _dualShutDownValue = value; }
        }

        /// <summary>
        /// Gets the double maximum
        /// </summary>
        public static double DoubleMax
        {
            get { return double.MaxValue; }
        }

        /// <summary>
        /// Initialize a new instance of the AnalyteData class.
        /// </summary>
        public AnalyteData(HeaderData headerData) :
            this(headerData, PulseShutdownValueDefault, AnalogShutDownValueDefault, DualShutDownValueDefault)
        {
        }

        /// <summary>
        /// Initialize a new instance of the AnalyteData class.
        /// </summary>
        public AnalyteData(HeaderData headerData, double pulseShutdown, double analogShutdown, double dualShutdown) 
            : base(headerData)
        {
            // Each construction overwrites the shared static shutdown values, so the most recently
            // built analyte decides the values every other instance reads. Building one with the
            // defaults resets them for all.
            PulseShutDownValue = pulseShutdown;
            AnalogShutDownValue = analogShutdown;
            DualShutDownValue = dualShutdown;

            // NaN marks a value that has not been filled in. Any comparison with NaN is false, so
            // a threshold test on an unset value neither passes nor fails. Use double.IsNaN to
            // detect it.
            RawIntensity = double.NaN;
            NetIntensity = double.NaN;
            RawIntensityRSD = double.NaN;
            NetIntensityRSD = double.NaN;

            Concentration = double.NaN;
            ConcentrationRSD = double.NaN;

            UnfactoredConcentration = double.NaN;
            UnfactoredConcentrationRSD = double.NaN;

            // This must stay after the static assignments above. It then takes the pulse shutdown
            // value just passed in, not the default. With the single-argument constructor that
            // value is 2,000,000.
            InternalStandardIntensity = PulseShutDownValue;

            // QCData
            QcStdPercentRecovery = double.NaN;              // Excel name QCPercentRecovery
            QcSampleISPercentRecovery = double.NaN;         // Excel name ISPercentRecovery
            QcSampleConcentrationRsd = double.NaN;          // Excel name EmpCCRSD
            QcSampleConcentrationSd = double.NaN;           // Necessary to calculate CCRSD and EmpCCSD
            SpikePercentRecovery = double.NaN;
            SpikePercentDifference = double.NaN;
            DilutionPercentDifference = double.NaN;
            DuplicatePercentDifference = double.NaN;
            // BlankIntensitySD and NetIntensitySD are not initialized here, so they stay at 0
            // rather than NaN. A 0 in them cannot be told apart from a measured zero.
            QcLimitDefined = false;

            // Calibration Data
            Slope = double.NaN;
            RawSlope = double.NaN;
            Intercept = double.NaN;
            RawIntercept = double.NaN;
            CorrelationCoefficient = double.NaN;
            BlankIntensity = double.NaN;

            // The three calibration lists always start empty and non-null, so callers can add to
            // or enumerate them without a null check.
            CalibrationPoints = new List<CalibrationDataPoint>();
            CalibrationAdjustedPoints = new List<CalibrationDataPoint>();
            CalibrationLinePoints = new List<CalibrationDataPoint>();
        }

        /// <summary>
        /// Gets or sets the raw intensity value.
        /// </summary>
        public double RawIntensity { get; set; }

        /// <summary>
        /// Gets or sets the net intensity value.
        /// </summary>
        public double NetIntensity { get; set; }

        /// <summary>
        /// Gets or sets the RSD of the raw intensity
        /// </summary>
        public double RawIntensityRSD { get; set; }

        /// <summary>
        /// Gets or sets the RSD of the net intensity value.
        /// </summary>
        public double NetIntensityRSD { get; set; }

        /// <summary>
        /// Gets or sets the concentration of this analyte in the sample.
        /// </summary>
        public double Concentration { get; set; }

        /// <summary>
        /// Gets or sets the RSD concentration of this analyte.
        /// </summary>
        public double ConcentrationRSD { get; set; }

        /// <summary>
        /// Gets or sets the StdDev blank intensity
        /// </summary>
        public double BlankIntensitySD { get; set; }

        /// <summary>
        /// Gets or sets the StdDev net intensity
        /// </summary>
        public double NetIntensitySD { get; set; }

        /// <summary>
        /// Gets or sets the concentration before a sample dilution correction has been applied.
        /// </summary>
        public double UnfactoredConcentration { get; set; }

        /// <summary>
        /// Gets or sets the RSD of the unfactored concentration.
        /// </summary>
        public double UnfactoredConcentrationRSD { get; set; }

        /// <summary>
        /// Gets or sets the internal standard intensity.
        /// </summary>
        public double InternalStandardIntensity { get; set; }

        /// <summary>
        /// Gets or sets the percent recovery for standards used for QC.
        /// </summary>
        public double QcStdPercentRecovery { get; set; }

        /// <summary>
        /// Gets or sets the percent recovery of the internal standard used in this sample.
        /// </summary>
        public double QcSampleISPercentRecovery { get; set; }

        /// <summary>
        /// Gets or sets the RSD of concentrations for samples with average concentration.
        /// </summary>
        public double QcSampleConcentrationRsd { get; set; }

        /// <summary>
        /// Gets or sets the StdDev of concentrations for samples with average concentration.
        /// </summary>
        public double QcSampleConcentrationSd { get; set; }

        /// <summary>
        /// Gets or sets the percent recovery for spike samples.
        /// </summary>
        public double SpikePercentRecovery { get; set; }

        /// <summary>
        /// Gets or sets the percent difference for spike samples.
        /// </summary>
        public double SpikePercentDifference { get; set; }

        /// <summary>
        /// Gets or sets the percent difference for dilution samples.
        /// </summary>
        public double DilutionPercentDifference { get; set; }

        /// <summary>
        /// Gets or sets the percent difference for duplicate samples.
        /// </summary>
        public double DuplicatePercentDifference { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether QCLimits have been defined for this analyte.
        /// </summary>
        public bool QcLimitDefined { get; set; }

        /// <summary>
        /// Gets or sets a value specifying the reason for a QC Failure.
        /// Its a bit-mask so more than one cause is possible.
        /// </summary>
        public QcFailureType QcFailureType { get; set; }

        /// <summary>
        /// Gets or sets the slope of the calibration curve.
        /// </summary>
        public double Slope { get; set; }

        /// <summary>
        /// Gets or sets the slope of the calibration curve.
        /// </summary>
        public double RawSlope { get; set; }
        
        /// <summary>
        /// Gets or sets the intercept of the calibration curve.
        /// </summary>
        public double Intercept { get; set; }

        /// <summary>
        /// Gets or sets the intercept of the calibration curve.
        /// </summary>
        public double RawIntercept { get; set; }
        
        /// <summary>
        /// Gets or sets the correlation coefficient of the calibration curve.
        /// </summary>
        public double CorrelationCoefficient { get; set; }
        
        /// <summary>
        /// Gets or sets the calibration curve's raw calibration points.
        /// </summary>
        public List<CalibrationDataPoint> CalibrationPoints { get; set; }

        /// <summary>
        /// Gets or sets the calibration curve's raw adjusted calibration points.
        /// </summary>
        public List<CalibrationDataPoint> CalibrationAdjustedPoints { get; set; }
        
        /// <summary>
        /// Gets or sets the calibration curve's line points.
        /// </summary>
        public List<CalibrationDataPoint> CalibrationLinePoints { get; set; }
        
        /// <summary>
        /// Gets or sets the blank intensity.
        /// </summary>
        public double BlankIntensity { get; set; }

        /// <summary>
        /// Gets or sets the name of the analyte within the calibrated data
        /// </summary>
        public string CalibrationAnalyteName { get; set; }

        /// <summary>
        /// Gets or sets the units of the calibrated data
        /// </summary>
        public string CalibrationUnits { get; set; }
    }

    /// <summary>
    /// Represents a sample.
    /// </summary>
    public class Sample
    {
        /// <summary>
        /// Initialize a new instance of the Sample class.
        /// </summary>
        public Sample()
        {
            // Every per-analyte collection starts empty and non-null. QcData is not created here
            // and stays null until it is assigned.
            RawIntensities = new List<double>();
            RawIntensitiesRSDs = new List<double>();
            NetIntensities = new List<double>();
            NetIntensitiesRSDs = new List<double>();
            Concentrations = new List<double>();
            ConcentrationsRSDs = new List<double>();
            BlankIntensitySDs = new List<double>();
            NetIntensitySDs = new List<double>();
            UnfactoredConcentrations = new List<double>();
            UnfactoredConcentrationsRSDs = new List<double>();
            QcStdPercentRecoveries = new List<double>();
            ConcentrationsISPercentRecovery = new List<double>();
            QcSampleISPercentRecovery = new List<double>();
            QcSampleConcentrationRsd = new List<double>();
            QcSampleConcentrationSd = new List<double>();
            SpikePercentRecoveries = new List<double>();
            SpikePercentDifferences = new List<double>();
            DilutionPercentDifferences = new List<double>();
            DuplicatePercentDifferences = new List<double>();
            // AnalyteFailedQc holds one failure mask per analyte, each possibly with several bits
            // set.
            AnalyteFailedQc = new List<QcFailureType>();
            IsAnalyteInternalStandard = new List<bool>();
            CorrelationCoefficient = new List<double>();
            // The dictionaries are keyed by analyte index, so they may hold entries for only some
            // analytes. Use TryGetValue or ContainsKey rather than the indexer for an analyte that
            // may be absent.
            Intercept = new Dictionary<int, double>();
            RawIntercept = new Dictionary<int, double>();
            Slope = new Dictionary<int, double>();
            RawSlope = new Dictionary<int, double>();
            BlankIntensities = new Dictionary<int, double>();
            CalibrationPoints = new Dictionary<int, List<CalibrationDataPoint>>();
            CalibrationAdjustedPoints = new Dictionary<int, List<CalibrationDataPoint>>();
            CalibrationLinePoints = new Dictionary<int, List<CalibrationDataPoint>>();
            CalibrationAnalyteName = new Dictionary<int, string>();
            CalibrationUnits = new Dictionary<int, string>();
        }

        /// <summary>
        /// Gets or sets the sample id.
        /// </summary>
        public string SampleId{ get; set; }

        /// <summary>
        /// Gets or sets the sample type.
        /// </summary>
        public SampleDataType SampleType { get; set; }

        /// <summary>
        /// Gets or sets the data file name.
        /// </summary>
        public string DatasetFileName { get; set; }

        /// <summary>
        /// Gets or sets the method file name.
        /// </summary>
        public string MethodFileName { get; set; }

        /// <summary>
        /// Gets or sets the QC status text.
        /// </summary>
        public string QcStatusText { get; set; }

        /// <summary>
        /// Gets or sets the acquisition time.
        /// </summary>
        public DateTime AcquisitionTime { get; set; }

        /// <summary>
        /// Gets a list of analyte raw intensities.
        /// </summary>
        public List<double> RawIntensities { get; set; }

        /// <summary>
        /// Gets a list of analyte corrected intensities.
        /// </summary>
        public List<double> NetIntensities { get; set; }

        /// <summary>
        /// Gets a list of analyte raw intensity RSDs.
        /// </summary>
        public List<double> RawIntensitiesRSDs { get; set; }

        /// <summary>
        /// Gets a list of analyte net intensity RSDs.
        /// </summary>
        public List<double> NetIntensitiesRSDs { get; set; }

        /// <summary>
        /// Gets a list of analyte concentration values.
        /// </summary>
        public List<double> Concentrations { get; set; }

        /// <summary>
        /// Gets a list of analyte relative standard deviations.
        /// </summary>
        public List<double> ConcentrationsRSDs { get; set; }

        /// <summary>
        /// Gets a list of analyte blank intensity standard deviations.
        /// </summary>
        public List<double> BlankIntensitySDs { get; set; }

        /// <summary>
        /// Gets a list of analyte net intensity standard deviations.
        /// </summary>
        public List<double> NetIntensitySDs { get; set; }

        /// <summary>
        /// Gets a list of analyte unfactored concentration values.
        /// </summary>
        public List<double> UnfactoredConcentrations { get; set; }

        /// <summary>
        /// Gets a analyte unfactored concentration relative standard deviations.
        /// </summary>
        public List<double> UnfactoredConcentrationsRSDs { get; set; }

        /// <summary>
        /// Gets a list of analyte QC Standard percent recoveries.
        /// </summary>
        public List<double> QcStdPercentRecoveries { get; set; }

        /// <summary>
        /// Gets a list of analyte concentration internal standard percent recoveries.
        /// </summary>
        public List<double> ConcentrationsISPercentRecovery { get; set; }

        /// <summary>
        /// Gets a list of QC sample internal standard percent recoveries.
        /// </summary>
        public List<double> QcSampleISPercentRecovery { get; set; }

        /// <summary>
        /// Gets a list of QC sample concentration relative standard deviations.
        /// </summary>
        public List<double> QcSampleConcentrationRsd { get; set; }

        /// <summary>
        /// Gets a list of QC sample concentration standard deviations.
        /// </summary>
        public List<double> QcSampleConcentrationSd { get; set; }

        /// <summary>
        /// Gets a list of QC spike sample percent recoveries.
        /// </summary>
        public List<double> SpikePercentRecoveries { get; set; }

        /// <summary>
        /// Gets a list of QC spike sample percent differences.
        /// </summary>
        public List<double> SpikePercentDifferences { get; set; }

        /// <summary>
        /// Gets a list of QC dilution sample percent differences.
        /// </summary>
        public List<double> DilutionPercentDifferences { get; set; }

        /// <summary>
        /// Gets a list of duplicate sample percent differences.
        /// </summary>
        public List<double> DuplicatePercentDifferences { get; set; }
        
        /// <summary>
        /// Gets a list of analyte correlation coefficients.
        /// </summary>
        public List<double> CorrelationCoefficient { get; set; }

        /// <summary>
        /// Gets a list of analyte intercept slopes.
        /// </summary>
        public Dictionary<int, double> Intercept { get; set; }

        /// <summary>
        /// Gets a list of analyte intercept slopes.
        /// </summary>
        public Dictionary<int, double> RawIntercept { get; set; }

        /// <summary>
        /// Gets a list of analyte  calibration curve determined slopes.
        /// </summary>
        public Dictionary<int, double> Slope { get; set; }

        /// <summary>
        /// Gets a list of analyte  calibration curve determined slopes.
        /// </summary>
        public Dictionary<int, double> RawSlope { get; set; }

        /// <summary>
        /// Gets a list of analyte  blankintensities.
        /// </summary>
        public Dictionary<int, double> BlankIntensities { get; set; }

        /// <summary>
        /// Gets a dictionary of calibration point lists associated with the Sample
        /// indexed by analyte.
        /// </summary>
        public Dictionary<int, List<CalibrationDataPoint>> CalibrationPoints { get; set; }

        /// <summary>
        /// Gets a dictionary of calibration adjusted point lists associated with the Sample
        /// indexed by analyte.
        /// </summary>
        public Dictionary<int, List<CalibrationDataPoint>> CalibrationAdjustedPoints { get; set; }

        /// <summary>
        /// Gets a dictionary of calibration line points associated with the Sample indexed
        /// by analyte.
        /// </summary>
        public Dictionary<int, List<CalibrationDataPoint>> CalibrationLinePoints { get; set; }

        /// <summary>
        /// Gets a dictionary of copies of the calibration analytes names 
        /// indexed by analyte.
        /// </summary>
        public  Dictionary<int, string> CalibrationAnalyteName { get; set; }
        
        /// <summary>
        /// Gets a dictionary of copies of  the calibration units 
        /// indexed by analyte.
        /// </summary>
        public  Dictionary<int, string> CalibrationUnits { get; set; }
        
        /// <summary>
        /// Gets or sets the sample row index.
        /// </summary>
        public int SampleRowIndex { get; set; }

        /// <summary>
        /// Gets or sets the parent sample row index.
        /// </summary>
        public int ParentRowIndex { get; set; }

        /// <summary>
        /// Gets or sets the spike table index
        /// </summary>
        public int SpikeTableIndex { get; set; }

        /// <summary>
        /// Gets or sets the dilution factor.
        /// </summary>
        public double DilutionFactor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sample is a blank.
        /// </summary>
        public bool IsBlank { get; set; }

        /// <summary>
        /// Gets a value indicating whether each analyte is defined as an IS.
        /// </summary>
        public List<bool> IsAnalyteInternalStandard { get; set; }

        /// <summary>
        /// Gets or sets the quality control data for this sample.
        /// </summary>
        public QcData QcData { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this sample is the last calibration standard.
        /// </summary>
        public bool IsLastCalibrationStandard { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sample is a calibration standard.
        /// </summary>
        public bool IsCalibrationStandard { get; set; }

        /// <summary>
        /// Returns true if the sample method is std addition
        /// </summary>
        public bool IsMethodCalibTypeStdAddition { get; set; }

        /// <summary>
        /// Returns true if the current sample is a std addition unspiked sample
        /// </summary>
        public bool IsStdAdditionUnspikedSample { get; set; }

        /// <summary>
        /// Returns true if the method contains an internal standard
        /// </summary>
        public bool IsMethodContainingInternalStandard { get; set; }

        /// <summary>
        /// Gets or sets the who signed the sample
        /// </summary>
        public string SignedBy { get; set; }

        /// <summary>
        /// Gets or sets who reviewed the sample
        /// </summary>
        public string ReviewedBy { get; set; }

        /// <summary>
        /// Gets or sets the approval status of the sample
        /// </summary>
        public string ApprovalStatus { get; set; }

        /// <summary>
        /// Gets or sets the name of the qc person that reviewed the qc sample
        /// </summary>
        public string QCReviewedBy { get; set; }

        /// <summary>
        /// Gets or sets the data table name
        /// </summary>
        public string DataTableName { get; set; }

        /// <summary>
        /// Gets or sets the qc parent index.
        /// </summary>
        public string QCParentIndex { get; set; }

        /// <summary>
        /// If sameple is a dilution sample, returns the name for the sample.
        /// </summary>
        public string DilutionSampleName
        {
            get
            {
                // DilutionFactor is a double formatted with the current culture, so the decimal
                // separator in the name follows the machine's regional settings.
                return string.Format(
                    Strings.FormattedDilutionName,
                    SampleId,
                    DilutionFactor,
                    ParentRowIndex);
            }
        }

        /// <summary>
        /// If sample is a duplicate sample, returns the name for the sample.
        /// </summary>
        public string DuplicateSampleName
        {
            get
            {
                return string.Format(
                    Strings.FormattedDuplicateName,
                    SampleId,
                    ParentRowIndex);
            }
        }

        /// <summary>
        /// If sample is a spike sample, returns the name for the sample.
        /// </summary> 
        public string SpikeSampleName
        {
            get
            {
                // This reads QcData.QcType, so it throws a NullReferenceException if QcData has
                // not been assigned. The dilution and duplicate names do not touch QcData.
                if (QcData.QcType != QcType.DuplicateSpike)
                {
                    // An ordinary spike name uses only the sample ID and parent row index. The
                    // spike table index is left out.
                    return GetSampleIdWithParent(Strings.FormattedSpikeIdName);
                }
                // A duplicate spike name places the spike table index between the sample ID and
                // the parent row index, so the format string needs three placeholders in that
                // order.
                return string.Format(
                    Strings.FormattedDuplicateSpikeIdName,
                    SampleId,
                    SpikeTableIndex,
                    ParentRowIndex);
            }
        }
        
        /// <summary>
        /// Gets a list of QC cause for analytes in this sample.
        /// </summary>
        public List<QcFailureType> AnalyteFailedQc { get;  set;  }

        /// <summary>
        /// Gets the sample name with parent id appened in parenthesis.
        /// </summary>
        /// <param name="format">Child/parent sample name string format.</param>
        /// <returns>A string representing the sample ID and parent index formatting based on the "format" argument.</returns>
        private string GetSampleIdWithParent(string format)
        {
            // The format must take the sample ID as {0} and the parent row index as {1}.
            // string.Format throws a FormatException if the format refers to a higher index.
            return string.Format(format, SampleId, ParentRowIndex);
        }
    }
}
