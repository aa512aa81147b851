// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.IWorkbookFont), compile level.
namespace Infragistics.Documents.Excel
{
    public interface IWorkbookFont
    {
        WorkbookColorInfo ColorInfo { get; set; }
    }
}
