// Stand-in for Infragistics Documents.Excel: the cell format a row hands out, compile level.
namespace Infragistics.Documents.Excel
{
    internal class WorksheetCellFormat : IWorksheetCellFormat
    {
        public WorksheetCellFormat()
        {
            Font = new WorkbookFont();
        }

        public IWorkbookFont Font { get; private set; }
    }
}
