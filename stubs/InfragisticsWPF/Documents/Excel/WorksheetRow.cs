// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.WorksheetRow), compile level.
namespace Infragistics.Documents.Excel
{
    public class WorksheetRow
    {
        public WorksheetRow()
        {
            Cells = new WorksheetCellCollection();
            CellFormat = new WorksheetCellFormat();
        }

        public WorksheetCellCollection Cells { get; private set; }

        public IWorksheetCellFormat CellFormat { get; private set; }
    }
}
