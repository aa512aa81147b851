// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.Workbook), compile level: the
// worksheets keep what is written into them, but no Excel file can be written here.
using System;

namespace Infragistics.Documents.Excel
{
    public class Workbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection();
        }

        public WorksheetCollection Worksheets { get; private set; }

        public WorkbookFormat CurrentFormat { get; private set; }

        public void SetCurrentFormat(WorkbookFormat format)
        {
            CurrentFormat = format;
        }

        public void Save(string fileName)
        {
            throw new NotSupportedException("The Infragistics Documents.Excel stand-in writes no Excel file: " + fileName);
        }
    }
}
