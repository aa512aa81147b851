// Stand-in for Infragistics Documents.Excel: the font a cell format hands out, compile level.
namespace Infragistics.Documents.Excel
{
    internal class WorkbookFont : IWorkbookFont
    {
        public WorkbookColorInfo ColorInfo { get; set; }
    }
}
