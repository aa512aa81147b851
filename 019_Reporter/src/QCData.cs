namespace Reporter
{
    /// <summary>
    /// Method action taken as a result of a QC Sample failure.
    /// </summary>
    public class QcMethodAction
    {
        /// <summary>
        /// Standard index of the QC standard that triggered the failure
        /// 0 Based index in ICAL Table.
        /// </summary>
        public int QcStandardIndex { get; set; }
    }

    /// <summary>
    /// Class representing information about QC for a sample, used in the the QC Summary Report.
    /// </summary>
    public class QcData
    {
        /// <summary>
        /// Gets or sets the type of QC Sample.
        /// </summary>
        public QcType QcType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the sample failed QC.
        /// </summary>
        public QcInjectedStatus QcStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating what methodic action was take because the
        /// sample failed QC.
        /// </summary>
        public QcMethodAction QcMethodAction { get; set; }

        /// <summary>
        /// Gets the QC failure cause.
        /// </summary>
        public QcFailureType QcFailureType { get; private set;  }

        /// <summary>
        /// Initialize a new instance id the QCData class.
        /// </summary>
        public QcData()
        {
            // These defaults mean a new instance reports no QC type, status or failure until the
            // caller sets them.
            QcType = QcType.None;
            QcStatus = QcInjectedStatus.None;
            // QcMethodAction always starts non-null, so callers can read QcStandardIndex without a
            // null check. Its default of 0 is also a valid 0-based index, so it cannot by itself
            // show that no standard triggered a failure.
            QcMethodAction = new QcMethodAction();
            // The setter is private, so after this the flags change only through SetQcFailureType
            // and RemoveFlag.
            QcFailureType = QcFailureType.None;
        }

        /// <summary>
        /// Set bit mask specifying the cause of the QC failure.
        /// </summary>
        /// <param name="failureType">Bit mask containing QC failure causes.</param>
        public void SetQcFailureType(QcFailureType failureType)
        {
            // Only the flags listed here are copied, so any other bit in failureType is dropped.
            // Existing bits are never cleared, so repeated calls build up the union of all causes
            // seen.
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.QcStdConcRsd);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.QcStdPercentRecovery);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.SampleIntStdPercentRecovery);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.SampleConcentration);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.SampleConcentrationRsd);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.SampleConcentrationSd);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.SpikePercentRecovery);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.Duplicate);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.Dilution);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.BlankSd);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.StandardRsd);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.Slope);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.Intercept);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.CorrelationCoefficient);
            QcFailureType |= MaskIfAllBitsSet(failureType, QcFailureType.SpikePercentDifference);
        }

        /// <summary>
        /// Removes the specified flag from QCFailureType.
        /// If the flag is not set, there is no operation.
        /// </summary>
        /// <param name="mask">Mask to remove from QCFailureType.</param>
        /// <returns>The mask removed, QcFailureType.None if it wasn't set or QcFailureType to remove if passed QcFailureType.None</returns>
        public QcFailureType RemoveFlag(QcFailureType mask)
        {
            // The return value is the mask only when every bit of it was set. The next line still
            // clears whichever of its bits were set. For example, with only Slope set and mask
            // Slope|Intercept, this returns None but Slope is still removed.
            QcFailureType failureType = MaskIfAllBitsSet(QcFailureType, mask);
            // This clears the mask's bits and leaves all other causes untouched. A mask of None
            // changes nothing.
            QcFailureType &= ~mask;
            return failureType;
        }

        /// <summary>
        /// Returns QcFailureType.None if mask is not set or the the mask if it is set.
        /// </summary>
        /// <param name="failureType">QcFailure</param>
        /// <param name="mask">Mask to test for.</param>
        /// <returns></returns>
        private static QcFailureType MaskIfAllBitsSet(QcFailureType failureType, QcFailureType mask)
        {
            // Every bit of mask must be present, not just one, for a multi-bit mask to count as
            // set. An empty mask always passes and yields None.
            if ((failureType & mask) != mask)
            {
                return QcFailureType.None; // Not Set
            }
            return mask; // Flag Set
        }

        /// <summary>
        /// Returns a value indicating whether the QC failure is due to a calibration failure only.
        /// </summary>
        /// <param name="qcFailureType">QC failure mask</param>
        /// <returns>True if the QC failure is due to a calibration failure only.</returns>
        public static bool IsQcFailureCalibrationOnly(QcFailureType qcFailureType)
        {
            // This is false for an empty mask, because a calibration failure must be present
            // first. It is also false when any cause other than Slope, Intercept or
            // CorrelationCoefficient is set alongside them.
            return QcCalibrationFailed(qcFailureType) &&
                 ((qcFailureType & ~QcFailureType.Slope & ~QcFailureType.Intercept & ~QcFailureType.CorrelationCoefficient) == 0);
        }

        /// <summary>
        /// Returns a value indicating whether the QC failure is due to a calibration failure.
        /// </summary>
        /// <param name="qcFailureType">QC failure mask</param>
        /// <returns>True if the QC failure is due to a calibration.</returns>
        public static bool QcCalibrationFailed(QcFailureType qcFailureType)
        {
            // Any one of the three calibration flags is enough to make this true.
            return ((qcFailureType & QcFailureType.Slope) == QcFailureType.Slope) ||
                   ((qcFailureType & QcFailureType.Intercept) == QcFailureType.Intercept) ||
                   ((qcFailureType & QcFailureType.CorrelationCoefficient) == QcFailureType.CorrelationCoefficient);
        }
    }
}
