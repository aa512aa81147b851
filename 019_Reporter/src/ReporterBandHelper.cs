/*
 * Maps data-source table names to report band types. Most tables are named after their builder
 * type's full name, so almost every test is a prefix check against a type name. GetBandType runs
 * the tests in a fixed order and returns the first match. Names that match nothing, such as the
 * numbered per-standard detail tables, become QcStdData. The other public predicates group the
 * same names into RSD, child and category sets.
 */
namespace Reporter
{
    public class ReporterBandHelper
    {

        /// <summary>
        /// tableName must be non-null. The root test is an equality check, but the next tests call
        /// StartsWith on it.
        /// </summary>
        public static BandType GetBandType(string tableName)
        {
            // Order matters because one type name can be a prefix of another. "Reporter.QcSpike"
            // is a prefix of "Reporter.QcSpikeCategory" and
            // "Reporter.QcSpikePercentDifferenceTableBuilder", so those two are tested before
            // QcSpike. Dilution, duplicate and blanks categories are likewise tested before their
            // sample types.
            if (IsRootBand(tableName)) return BandType.Root;
            if (IsIntensityBand(tableName)) return BandType.Sample;
            if (IsConcentrationBand(tableName)) return BandType.Sample;
            if (IsUnfactoredConcentrationBand(tableName)) return BandType.Sample;
            if (IsRsdBand(tableName)) return BandType.RsdData;
            if (IsQcStandardsCategoryBand(tableName)) return BandType.QcStdCategory;
            // This substring test runs after the category test, so only names not already matched
            // are classed as per-standard parents.
            if (IsQcStandardParentCategoryBand(tableName)) return BandType.QcStdParentCategory;
            if (IsQcRsdBand(tableName)) return BandType.QcRsdData;
            if (IsQcStdPercentRecoveryBand(tableName)) return BandType.QcStdPercentRecoveryData;
            if (IsPercentRecoveryBand(tableName)) return BandType.QcPercentRecoveryData;
            if (IsPercentDifferenceBand(tableName)) return BandType.QcPercentDifferenceData;
            if (IsSdBand(tableName)) return BandType.QcSdData;
            if (IsQcBlanksStdSampleCategoryBand(tableName)) return BandType.QcBlankStdCalibrationCategory;
            if (IsQcBlanksStdSampleBand(tableName)) return BandType.QcBlankStdCalibration;
            if (IsQcSpikeCategoryBand(tableName)) return BandType.QcSpikeCategory;
            if (IsQcSpikeBand(tableName)) return BandType.QcSpike;
            if (IsQcDilutionCategoryBand(tableName)) return BandType.QcDilutionCategory;
            if (IsQcDilutionBand(tableName)) return BandType.QcDilution;
            if (IsQcDuplicateCategoryBand(tableName)) return BandType.QcDuplicateCategory;
            if (IsQcDuplicateBand(tableName)) return BandType.QcDuplicate;
            if (IsCalibrationBand(tableName)) return BandType.QcCalibration;
            // Default for every name not matched above, including the numbered QC standard detail
            // tables.
            return BandType.QcStdData;
        }

        /// <summary>
        /// All three calibration table kinds map to the single QcCalibration band.
        /// </summary>
        private static bool IsCalibrationBand(string tableName)
        {
            return IsCalibrationSlopeBand(tableName) || IsCalibrationInterceptBand(tableName) || IsCalibrationCorrelationCoefficientBand(tableName);
        }

        public static bool IsCalibrationSlopeBand(string tableName)
        {
            return tableName.StartsWith(typeof (QcCalibrationSlope).ToString());
        }

        public static bool IsCalibrationInterceptBand(string tableName)
        {
            return tableName.StartsWith(typeof (QcCalibrationIntercept).ToString());
        }

        public static bool IsCalibrationCorrelationCoefficientBand(string tableName)
        {
            return tableName.StartsWith(typeof (QcCalibrationCorrelationCoefficient).ToString());
        }

        public static bool IsUnfactoredConcentrationBand(string tableName)
        {
            return tableName.StartsWith(typeof(UnfactoredConcentrationsTableRelationsBuilder).ToString());
        }

        public static bool IsConcentrationBand(string tableName)
        {
            return tableName.StartsWith(typeof(ConcentrationsTableRelationsBuilder).ToString());
        }

        public static bool IsIntensityBand(string tableName)
        {
            return tableName.StartsWith(typeof(IntensitiesTableRelationsBuilder).ToString()) || tableName.StartsWith(typeof(NetIntensitiesTableRelationsBuilder).ToString());
        }

        public static bool IsQcDuplicateBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcDuplicate).ToString());
        }

        public static bool IsQcDuplicateCategoryBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcDuplicateCategory).ToString());
        }

        public static bool IsQcDilutionBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcDilution).ToString());
        }

        public static bool IsQcDilutionCategoryBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcDilutionCategory).ToString());
        }

        public static bool IsQcSpikeBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcSpike).ToString());
        }

        public static bool IsQcSpikeCategoryBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcSpikeCategory).ToString());
        }

        public static bool IsQcStandardsCategoryBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcStandardsCategory).ToString());
        }

        /// <summary>
        /// Covers both QC sample RSD tables and the RSD tables under each QC standard's detail
        /// table.
        /// </summary>
        public static bool IsQcRsdBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcSampleConcentrationRsdTableBuilder).ToString()) || tableName.StartsWith(typeof(QcStdConcentrationRsdTableBuilder).ToString());
        }

        public static bool IsQcStdPercentRecoveryBand(string tableName)
        {
            return tableName.StartsWith(typeof (QcPercentRecoveryTableBuilder).ToString());
        }

        public static bool IsRsdBand(string tableName)
        {
            // Covers the RSD tables of intensity, net intensity, concentration and unfactored
            // concentration.
            return tableName.StartsWith(typeof(IntensityRsdTableBuilder).ToString()) || tableName.StartsWith(typeof(ConcentrationRsdTableBuilder).ToString()) || tableName.StartsWith(typeof(NetIntensityRsdTableBuilder).ToString()) || tableName.StartsWith(typeof(UnfactoredConcentrationRsdTableBuilder ).ToString());
        }

        public static bool IsAnyRsdBand(string tableName)
        {
            return (IsRsdBand(tableName) || IsQcRsdBand(tableName));
        }

        public static bool IsPercentRecoveryBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcSamplePercentRecoveryTableBuilder).ToString());
        }

        public static bool IsPercentDifferenceBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcSpikePercentDifferenceTableBuilder).ToString());
        }

        public static bool IsSdBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcConcentrationSdTableBuilder).ToString());
        }

        /// <summary>
        /// Uses Contains because numbered parent names no longer start with their type's name once
        /// "x" is replaced.
        /// </summary>
        public static bool IsQcStandardParentCategoryBand(string tableName)
        {
            return tableName.Contains("Parent");
        }

        public static bool IsQcBlanksStdSampleCategoryBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcBlanksStdsSampleCategory).ToString());
        }

        public static bool IsQcBlanksStdSampleBand(string tableName)
        {
            return tableName.StartsWith(typeof(QcBlanksStdsSample).ToString());
        }

        /// <summary>
        /// Child bands are the RSD, SD, percent recovery, percent difference and calibration tables
        /// that hang under a data table.
        /// </summary>
        public static bool IsChildBand(string tableName)
        {
            return IsQcRsdBand(tableName) || IsQcStdPercentRecoveryBand(tableName)
                || IsPercentRecoveryBand(tableName) || IsRsdBand(tableName) || IsSdBand(tableName) || IsCalibrationSlopeBand(tableName)
                || IsCalibrationInterceptBand(tableName) || IsCalibrationCorrelationCoefficientBand(tableName) || IsPercentDifferenceBand(tableName);
            
        }

        /// <summary>
        /// Includes the per-standard parent tables through the "Parent" substring test.
        /// </summary>
        public static bool IsCategoryBand(string tableName)
        {
            return IsQcBlanksStdSampleCategoryBand(tableName) || IsQcDilutionCategoryBand(tableName) || IsQcDuplicateCategoryBand(tableName)
                   || IsQcSpikeCategoryBand(tableName) || IsQcStandardsCategoryBand(tableName) || IsQcStandardParentCategoryBand(tableName);
        }

        /// <summary>
        /// The root is matched exactly, not by prefix.
        /// </summary>
        public static bool IsRootBand(string tableName)
        {
            return tableName == SampleReporterDataSource.Root;
        }
    }
}
