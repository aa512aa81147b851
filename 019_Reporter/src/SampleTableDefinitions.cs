/*
 * Sets the export column indexes for the sample data bands and the RSD bands as two chains. Apart
 * from the starting values, each property is the previous one plus one, so inserting a link shifts
 * every column after it. The sample chain starts from RowIndexNumberColumn = 2 and SampleIdColumn
 * = 3, and the RSD chain from RsdRowIndexNumberColumn = 1.
 */
namespace Reporter {

    /// <summary>
    /// Definitions of the columns on the Samples, QC and RSD bands of the Samples level
    /// in the reporter control.
    /// 
    /// These are used by the Excel export, so that the column numbers don't need to be
    /// tied to the display grid column numbers.
    /// </summary>
    public class SampleTableDefinitions
    {
        /// <summary>
        /// Always one less than RowIndexNumberColumn, which gives 1, the same value as
        /// RsdRowIndexNumberColumn.
        /// </summary>
        public static int RsdDataRelationColumn {
            get {
                return RowIndexNumberColumn - 1;
            }
        }

        public static int RowIndexNumberColumn {
            get {
                return 2;
            }
        }

        /// <summary>
        /// Sample chain: SampleId 3, SampleType 4, SignedBy 5, ReviewedBy 6, ApprovalStatus 7,
        /// AcquisitionTime 8, DatasetFileName 9, MethodFileName 10, QcStatus 11, AnalyteData 12.
        /// SampleIdColumn is not derived from RowIndexNumberColumn, so changing that one value
        /// shifts nothing else.
        /// </summary>
        public static int SampleIdColumn {
            get {
                return 3;
            }
        }

        public static int SampleTypeColumn {
            get {
                return SampleIdColumn + 1;
            }
        }

        public static int SignedByColumn {
            get {
                return SampleTypeColumn + 1;
            }
        }

        public static int ReviewedByColumn {
            get {
                return SignedByColumn + 1;
            }
        }

        public static int ApprovalStatusColumn {
            get {
                return ReviewedByColumn + 1;
            }
        }

        public static int AcquisitionTimeColumn {
            get {
                return ApprovalStatusColumn + 1;
            }
        }

        public static int DatasetFileNameColumn {
            get {
                return AcquisitionTimeColumn + 1;
            }
        }

        public static int MethodFileNameColumn {
            get {
                return DatasetFileNameColumn + 1;
            }
        }

        public static int QcStatusColumn {
            get {
                return MethodFileNameColumn + 1;
            }
        }

        /// <summary>
        /// Last link of the sample chain. The analyte data starts here, so any column added before
        /// it moves the analyte data along by one.
        /// </summary>
        public static int AnalyteDataColumn {
            get {
                return QcStatusColumn + 1;
            }
        }

        /// <summary>
        /// RSD chain: RsdRowIndexNumber 1, Rsd 2, RsdSampleType 3, RsdSignedBy 4, RsdReviewedBy 5,
        /// RsdApprovalStatusBy 6, RsdAcquisitionTime 7, RsdDatasetFileName 8, RsdMethodFileName 9,
        /// RsdQcStatus 10, RsdAnalyteData 11. The signature columns come in a different order from
        /// the sample chain, and the analyte data starts one column earlier.
        /// </summary>
        public static int RsdRowIndexNumberColumn {
            get {
                return 1;
            }
        }

        public static int RsdColumn {
            get {
                return RsdRowIndexNumberColumn + 1;
            }
        }

        public static int RsdSampleTypeColumn {
            get {
                return RsdColumn + 1;
            }
        }

        public static int RsdSignedByColumn {
            get {
                return RsdSampleTypeColumn + 1;
            }
        }

        public static int RsdReviewedByColumn {
            get {
                return RsdSignedByColumn + 1;
            }
        }

        public static int RsdApprovalStatusByColumn {
            get {
                return RsdReviewedByColumn + 1;
            }
        }

        public static int RsdAcquisitionTimeColumn {
            get {
                return RsdApprovalStatusByColumn + 1;
            }
        }

        public static int RsdDatasetFileNameColumn {
            get {
                return RsdAcquisitionTimeColumn + 1;
            }
        }

        public static int RsdMethodFileNameColumn {
            get {
                return RsdDatasetFileNameColumn + 1;
            }
        }

        public static int RsdQcStatusColumn {
            get {
                return RsdMethodFileNameColumn + 1;
            }
        }

        public static int RsdAnalyteDataColumn {
            get {
                return RsdQcStatusColumn + 1;
            }
        }
    }

}
