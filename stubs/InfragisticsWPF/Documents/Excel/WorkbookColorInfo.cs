// Stand-in for Infragistics Documents.Excel (Infragistics.Documents.Excel.WorkbookColorInfo), compile level.
using System.Drawing;

namespace Infragistics.Documents.Excel
{
    public class WorkbookColorInfo
    {
        public WorkbookColorInfo(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }
}
