/*
 * Identifies each tuning optimization and performance check; OptimizationResultsData uses these
 * values, through Optimization.Id, as keys of its older lookup.
 */
namespace SmartTuneResults
{
  public enum OptimizationNames
  {
    /// <summary>
    /// Set to -1 so SZ_AC_ROD_OFFSET gets 0 and each later entry counts up by one; inserting an
    /// entry mid-list shifts every value after it.
    /// </summary>
    UndefinedOptimization = -1,

    SZ_AC_ROD_OFFSET,

    /// <summary>
    /// This is referred to, in the UI, as "Autolens."
    /// </summary>
    SZ_BASIC_AUTOLENS,
    SZ_AUX_GAS_FLOW,

    SZ_AXIAL_FIELD_VOLTAGE,

    SZ_CELL_ENTRANCE_EXIT_VOLTAGE_STD,

    SZ_CRO_STD,
    SZ_BASIC_DAILY,

    SZ_DETECTOR_PULSE,
    SZ_DETECTOR_ANALOG,
    SZ_DIFFERENTIAL_APERTURE,

    SZ_DISCRIMINATOR_THRESHOLD,

    SZ_CELL_ENTRANCE_EXIT_VOLTAGE_DRC,

    SZ_DRC_MODE_CRO,
    SZ_DRC_MODE_NEB,
    SZ_DRC_MODE_QRO,
    SZ_DUAL_DETECTOR,
    SZ_ICP_RF_POWER,

    SZ_BASIC_LENS,

    SZ_BASIC_MKS,

    SZ_BASIC_MASSCAL,

    SZ_BASIC_NEB,
    SZ_PLASMA_FLOW,
    SZ_QRO_STD,
    SZ_XY_SIMPLEX_OPTIMIZATION,
    SZ_Z_OPTIMIZATION,

    SZ_DETECTOR,
    SZ_DRC_MODE_MKOE,
    SZ_SECONDARY_GAS,
    SZ_QRO,
    SZ_KED_AUTOLENS,
    SZ_XY_LINEAR_OPTIMIZATION,
    SZ_KED_MODE_QRO,
    SZ_KED_MODE_CELL_ENTRANCE_VOLTAGE,
    SZ_KED_MODE_CELL_EXIT_VOLTAGE,
    SZ_KED_MODE_CRO,

    SZ_DETECTOR_PULSE1,
    SZ_DETECTOR_PULSE2,
    SZ_DETECTOR_ANALOG2,

    // performance checks
    SZ_KED_PERFORMANCE_CHECK,
    SZ_DRC_PERFORMANCE_CHECK,
    SZ_INSTALLATION_PERFORMANCE_CHECK,
    SZ_LAB_PERFORMANCE_CHECK,

    /// <summary>
    /// Last entry, so appending after it leaves all earlier numeric values unchanged.
    /// </summary>
    SZ_CUSTOM_AUTOLENS,
    }
}
