/*
 * Declares the enums used across the sample reporter for control and table kinds, RSD counting, QC
 * categories and outcomes, sample data origins and report band kinds.
 */
using System;
using CommonControls;
using System.Windows.Forms;

namespace Reporter
{
    public enum SampleReporterControlType { SampleGrids, Graph, Qc }
    public enum SampleReporterTableType { Intensities, NetIntensities, Concentrations, UnfactoredConcentrations, InternalStandards, Qc }
    public enum CountRsdOption { PerMass, PerAnalyte }
    public enum QcType { None, QcStandard, QcSample, Blank, Standard, Spike, DuplicateSpike, Duplicate, Dilution }
    /// <summary>
    /// Each failure has its own bit, so several can be combined with OR: QcStdPercentRecovery |
    /// BlankSd is 1 + 32 = 33, and None (0) means no bit is set.
    /// </summary>
    [Flags]
    public enum QcFailureType
    {
        None = 0,
        QcStdPercentRecovery = 1 << 0,
        QcStdConcRsd = 1 << 1,
        SampleIntStdPercentRecovery = 1 << 2,
        SampleConcentrationRsd = 1 << 3,
        SampleConcentrationSd = 1 << 4,
        BlankSd = 1 << 5,
        StandardRsd = 1 << 6,
        SampleConcentration = 1 << 7,
        SpikePercentRecovery = 1 << 8,
        Dilution = 1 << 9,
        Duplicate = 1 << 10,
        Slope = 1 << 11,
        Intercept = 1 << 12,
        CorrelationCoefficient = 1 << 13,
        SpikePercentDifference = 1 << 14
    }
    /// <summary>
    /// Numbering starts at 1, so a default-initialised value of 0 matches none of the named
    /// members.
    /// </summary>
    public enum QcInjectedStatus { Passed = 1, Failed = 2, FailedCalibration = 3, None = 4 }

    public enum SampleDataType { Acquired, ReprocessedOriginal, ReprocessedNew, Diluted, R, A, D }

    public enum BandType
    {
        Root,
        Sample,
        RsdData,
        QcStdCategory,
        QcStdParentCategory,
        QcStdData,
        QcPercentRecoveryData,
        QcBlankStdCalibrationCategory,
        QcBlankStdCalibration,
        QcSdData,
        QcSpikeCategory,
        QcSpike,
        QcDilutionCategory,
        QcDilution,
        QcDuplicateCategory,
        QcDuplicate,
        QcRsdData,
        QcStdPercentRecoveryData,
        QcCalibration,
        QcPercentDifferenceData
    }
}
