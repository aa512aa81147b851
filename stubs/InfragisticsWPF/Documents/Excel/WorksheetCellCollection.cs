// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.WorksheetCellCollection), compile
// level: a cell is made when first read.
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    public class WorksheetCellCollection
    {
        private readonly Dictionary<int, WorksheetCell> _cells = new Dictionary<int, WorksheetCell>();

        public WorksheetCell this[int index]
        {
            get
            {
                WorksheetCell cell;
                if (!_cells.TryGetValue(index, out cell))
                {
                    cell = new WorksheetCell();
                    _cells[index] = cell;
                }

                return cell;
            }
        }
    }
}
