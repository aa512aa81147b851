// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.Worksheet), compile level.
namespace Infragistics.Documents.Excel
{
    public class Worksheet
    {
        public Worksheet(string name)
        {
            Name = name;
            Rows = new WorksheetRowCollection();
            MergedCellsRegions = new WorksheetMergedCellsRegionCollection();
        }

        public string Name { get; private set; }

        public WorksheetRowCollection Rows { get; private set; }

        public WorksheetMergedCellsRegionCollection MergedCellsRegions { get; private set; }
    }
}
