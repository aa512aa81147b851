// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.WorkbookFormat).
namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat
    {
        Excel97To2003,
        Excel2007
    }
}
