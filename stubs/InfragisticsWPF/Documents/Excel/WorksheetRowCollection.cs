// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.WorksheetRowCollection), compile
// level: a row is made when first read.
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    public class WorksheetRowCollection
    {
        private readonly Dictionary<int, WorksheetRow> _rows = new Dictionary<int, WorksheetRow>();

        public WorksheetRow this[int index]
        {
            get
            {
                WorksheetRow row;
                if (!_rows.TryGetValue(index, out row))
                {
                    row = new WorksheetRow();
                    _rows[index] = row;
                }

                return row;
            }
        }
    }
}
