/*
 * Constant column widths for report grids; the acquisition time, signed-by, reviewed-by and
 * approval status widths all follow SampleIdColumnWidth, so changing it changes all five.
 */
namespace Reporter
{
	public class ColumnWidths
	{
		public const int SampleIdColumnWidth = 150;
		public const int DefaultColumnWidth = 75;
		public const int RowIndexNumberColumnWidth = 40;
		public const int SampleTypeColumnWidth = 20;

		public const int AcquisitionDateTimeColumnWidth = SampleIdColumnWidth;
		public const int SignedByColumnWidth = SampleIdColumnWidth;
		public const int ReviewedByColumnWidth = SignedByColumnWidth;
		public const int ApprovalStatusColumnWidth = SignedByColumnWidth;
	}
}
