// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.WorksheetCollection), compile level.
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    public class WorksheetCollection : List<Worksheet>
    {
        public Worksheet Add(string name)
        {
            var worksheet = new Worksheet(name);
            Add(worksheet);
            return worksheet;
        }
    }
}
