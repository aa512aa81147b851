// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.IWorksheetCellFormat), compile level.
namespace Infragistics.Documents.Excel
{
    public interface IWorksheetCellFormat
    {
        IWorkbookFont Font { get; }
    }
}
