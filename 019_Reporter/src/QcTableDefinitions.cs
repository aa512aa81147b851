/*
 * Shared column names, data relation positions and column indexes for QC tables. The exporter
 * reads these indexes: the row index column for header shading, QC status for row failure, and QC
 * type to parse a QcType. It also unhides the sample type, acquisition time and signature columns
 * on export.
 */
namespace Reporter
{
    public class QcTableDefinitions
    {
        public static readonly string InternalStandardSymbol = "IS";

        public static readonly string QcStatusColumnName = "QcStatus";
        public static readonly string QcTypeColumnName = "QcTypeColumn";        
        public static readonly string TableRowIndexColumnName = "TableRowIndex";
        public static readonly string ParentColumn = "ParentColumn";        

        public static readonly int DataRelationParent = 1;
        public static readonly int DataRelationChild = 2;
        
        public static readonly int CategoryLabelColumn = 2;
        public static readonly int RowIndexNumberColumn = 1;
        public static readonly int QcStatusColumn = 2;
        public static readonly int SampleIdColumn = 3;
        public static readonly int SampleTypeColumn = 4;
        public static readonly int AcquisitionTimeColumn = 5;
        public static readonly int SignedByColumn = 6;
        public static readonly int QCReviewedByColumn = 7;
        public static readonly int ApprovalStatusColumn = 8;
        public static readonly int TableRowIndexColumn = 9;        
        public static readonly int QcTypeColumn = 10;       
    }
}
