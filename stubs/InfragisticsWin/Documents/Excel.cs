// Stand-in for Infragistics Excel documents (Infragistics.Documents.Excel): a workbook of worksheets, rows,
// columns, cells with their formats, and images. Plain: the workbook is kept in memory; Save writes each
// worksheet as a "[name]" line followed by its rows as tab-separated values, which Load reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Infragistics.Win;

namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat { Excel97To2003, Excel2007, Excel2007MacroEnabled }

    public enum FillPatternStyle { Solid }

    /// <summary>The cell alignments, as the grid's own alignment values, which the exporters copy over.</summary>
    public static class HorizontalCellAlignment
    {
        public const HAlign Center = HAlign.Center;
    }

    /// <summary>The font flags, as the grid's own defaultable booleans, which the exporters copy over.</summary>
    public static class ExcelDefaultableBoolean
    {
        public const DefaultableBoolean False = DefaultableBoolean.False;
    }

    public class WorkbookColorInfo
    {
        public WorkbookColorInfo(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    public interface IWorkbookFont
    {
        Color Color { get; set; }

        WorkbookColorInfo ColorInfo { get; set; }

        DefaultableBoolean Italic { get; set; }

        DefaultableBoolean Bold { get; set; }
    }

    public interface IWorksheetCellFormat
    {
        Color FillPatternForegroundColor { get; set; }

        FillPatternStyle FillPattern { get; set; }

        HAlign Alignment { get; set; }

        VAlign VerticalAlignment { get; set; }

        string FormatString { get; set; }

        IWorkbookFont Font { get; }

        Color LeftBorderColor { get; set; }

        Color RightBorderColor { get; set; }

        Color TopBorderColor { get; set; }

        Color BottomBorderColor { get; set; }
    }

    internal class WorkbookFont : IWorkbookFont
    {
        public Color Color { get; set; }

        public WorkbookColorInfo ColorInfo { get; set; }

        public DefaultableBoolean Italic { get; set; }

        public DefaultableBoolean Bold { get; set; }
    }

    internal class WorksheetCellFormat : IWorksheetCellFormat
    {
        private readonly WorkbookFont _font = new WorkbookFont();
        private HAlign _alignment;
        private VAlign _verticalAlignment;

        public Color FillPatternForegroundColor { get; set; }

        public FillPatternStyle FillPattern { get; set; }

        public HAlign Alignment { get { return _alignment; } set { _alignment = value; } }

        public VAlign VerticalAlignment { get { return _verticalAlignment; } set { _verticalAlignment = value; } }

        public string FormatString { get; set; }

        public IWorkbookFont Font { get { return _font; } }

        public Color LeftBorderColor { get; set; }

        public Color RightBorderColor { get; set; }

        public Color TopBorderColor { get; set; }

        public Color BottomBorderColor { get; set; }
    }

    public class WorksheetCell
    {
        private readonly WorksheetCellFormat _cellFormat = new WorksheetCellFormat();

        internal WorksheetCell(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; private set; }

        public int ColumnIndex { get; private set; }

        public object Value { get; set; }

        public IWorksheetCellFormat CellFormat { get { return _cellFormat; } }

        /// <summary>Cells are laid out at the default Excel size: 64 by 20 pixels, 15 twips a pixel.</summary>
        public Rectangle GetBoundsInTwips()
        {
            // Column widths set through Worksheet.Columns are not consulted, and neither are any
            // row heights, unlike Infragistics, which measures the real sizes. For example, the
            // cell at row 2, column 3 gives x 3*64*15 = 2880, y 2*20*15 = 600, 960 wide and 300
            // high.
            return new Rectangle(ColumnIndex * 64 * 15, RowIndex * 20 * 15, 64 * 15, 20 * 15);
        }
    }

    public class WorksheetCellCollection : IEnumerable<WorksheetCell>
    {
        private readonly SortedDictionary<int, WorksheetCell> _cells = new SortedDictionary<int, WorksheetCell>();
        private readonly int _rowIndex;

        internal WorksheetCellCollection(int rowIndex)
        {
            _rowIndex = rowIndex;
        }

        public WorksheetCell this[int index]
        {
            get
            {
                WorksheetCell cell;
                if (!_cells.TryGetValue(index, out cell))
                {
                    cell = new WorksheetCell(_rowIndex, index);
                    _cells.Add(index, cell);
                }

                return cell;
            }
        }

        public IEnumerator<WorksheetCell> GetEnumerator()
        {
            return _cells.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class WorksheetRow
    {
        internal WorksheetRow(int index)
        {
            Index = index;
            Cells = new WorksheetCellCollection(index);
            CellFormat = new WorksheetCellFormat();
        }

        public int Index { get; private set; }

        public WorksheetCellCollection Cells { get; private set; }

        public IWorksheetCellFormat CellFormat { get; private set; }

        public bool Hidden { get; set; }
    }

    public class WorksheetRowCollection : IEnumerable<WorksheetRow>
    {
        private readonly SortedDictionary<int, WorksheetRow> _rows = new SortedDictionary<int, WorksheetRow>();

        public WorksheetRow this[int index]
        {
            get
            {
                WorksheetRow row;
                if (!_rows.TryGetValue(index, out row))
                {
                    row = new WorksheetRow(index);
                    _rows.Add(index, row);
                }

                return row;
            }
        }

        public IEnumerator<WorksheetRow> GetEnumerator()
        {
            return _rows.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class WorksheetColumn
    {
        public int Width { get; set; }
    }

    public class WorksheetColumnCollection
    {
        private readonly Dictionary<int, WorksheetColumn> _columns = new Dictionary<int, WorksheetColumn>();

        public WorksheetColumn this[int index]
        {
            get
            {
                WorksheetColumn column;
                if (!_columns.TryGetValue(index, out column))
                {
                    column = new WorksheetColumn();
                    _columns.Add(index, column);
                }

                return column;
            }
        }
    }

    public abstract class WorksheetShape
    {
        /// <summary>
        /// Empty in this stub, so the shape keeps no position, unlike Infragistics, which places
        /// the shape at the given twip bounds on the worksheet.
        /// </summary>
        public void SetBoundsInTwips(Worksheet worksheet, Rectangle bounds)
        {
        }
    }

    public class WorksheetImage : WorksheetShape
    {
        public WorksheetImage(Image image)
        {
            Image = image;
        }

        public Image Image { get; private set; }
    }

    public class WorksheetShapeCollection : List<WorksheetShape>
    {
    }

    /// <summary>The merged regions as first row, first column, last row, last column.</summary>
    public class WorksheetMergedCellsRegionCollection : List<int[]>
    {
        public void Add(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            Add(new[] { firstRow, firstColumn, lastRow, lastColumn });
        }
    }

    public class Worksheet
    {
        internal Worksheet(string name)
        {
            Name = name;
            Rows = new WorksheetRowCollection();
            Columns = new WorksheetColumnCollection();
            Shapes = new WorksheetShapeCollection();
            MergedCellsRegions = new WorksheetMergedCellsRegionCollection();
        }

        public string Name { get; set; }

        public WorksheetRowCollection Rows { get; private set; }

        public WorksheetColumnCollection Columns { get; private set; }

        public WorksheetShapeCollection Shapes { get; private set; }

        public WorksheetMergedCellsRegionCollection MergedCellsRegions { get; private set; }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> _worksheets = new List<Worksheet>();

        public Worksheet this[int index] { get { return _worksheets[index]; } }

        public Worksheet this[string name] { get { return _worksheets.First(w => w.Name == name); } }

        public Worksheet Add(string name)
        {
            var worksheet = new Worksheet(name);
            _worksheets.Add(worksheet);
            return worksheet;
        }

        public bool Exists(string name)
        {
            return _worksheets.Any(w => w.Name == name);
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            return _worksheets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Workbook
    {
        public Workbook()
            : this(WorkbookFormat.Excel97To2003)
        {
        }

        /// <summary>
        /// The format argument is dropped and nothing keeps it, unlike Infragistics, whose workbook
        /// keeps it as its current format and saves in it.
        /// </summary>
        public Workbook(WorkbookFormat format)
        {
            Worksheets = new WorksheetCollection();
        }

        public WorksheetCollection Worksheets { get; private set; }

        /// <summary>
        /// Empty in this stub, unlike Infragistics, which switches the workbook to the given
        /// format.
        /// </summary>
        public void SetCurrentFormat(WorkbookFormat format)
        {
        }

        /// <summary>
        /// Only worksheet names, row indexes and cell values are written, each value through
        /// Convert.ToString. Formats, column widths, hidden rows, merged regions and shapes are
        /// lost, unlike Infragistics, which writes them all into an Excel file.
        /// </summary>
        public void Save(string fileName)
        {
            using (var writer = new StreamWriter(fileName))
            {
                foreach (var worksheet in Worksheets)
                {
                    writer.WriteLine("[" + worksheet.Name + "]");
                    foreach (var row in worksheet.Rows)
                    {
                        var cells = row.Cells.ToList();
                        var values = new string[cells.Count == 0 ? 0 : cells.Max(c => c.ColumnIndex) + 1];
                        foreach (var cell in cells)
                        {
                            values[cell.ColumnIndex] = Convert.ToString(cell.Value);
                        }

                        writer.WriteLine(row.Index + "\t" + string.Join("\t", values));
                    }
                }
            }
        }

        public static Workbook Load(string fileName)
        {
            var workbook = new Workbook();
            Worksheet worksheet = null;
            foreach (var line in File.ReadAllLines(fileName))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    worksheet = workbook.Worksheets.Add(line.Substring(1, line.Length - 2));
                    continue;
                }

                var fields = line.Split('\t');
                var row = worksheet.Rows[int.Parse(fields[0])];
                for (var i = 1; i < fields.Length; i++)
                {
                    if (fields[i].Length > 0)
                    {
                        // Values come back as strings, not as the numbers or dates that were
                        // saved, and an empty field makes no cell. Infragistics instead reads
                        // typed values from the Excel file.
                        row.Cells[i - 1].Value = fields[i];
                    }
                }
            }

            return workbook;
        }
    }
}
