// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.WorksheetMergedCellsRegionCollection),
// compile level: the merged regions as first row, first column, last row, last column.
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    public class WorksheetMergedCellsRegionCollection : List<int[]>
    {
        public void Add(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            Add(new[] { firstRow, firstColumn, lastRow, lastColumn });
        }
    }
}
