// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.WorksheetCell), compile level.
namespace Infragistics.Documents.Excel
{
    public class WorksheetCell
    {
        public object Value { get; set; }
    }
}
