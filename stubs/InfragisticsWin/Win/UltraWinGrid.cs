// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinGrid): the hierarchical data grid, its layout,
// bands, columns, headers, rows, cells, scroll regions, selection and events. Setting DataSource (a DataSet)
// builds the bands (the first table, then each relation's child table), the rows and cells from the data rows,
// raises InitializeLayout and then InitializeRow for each row, and shows the rows in a DataGridView inside the
// grid: each expanded row's child rows below it, a line of captions above the rows of a band that shows its
// headers, hidden columns left out, cells as the column's editor formats them, with the back and fore colours
// of the cell, row or column. Selecting there (a click or key) fills Selected and raises AfterSelectChange once
// when the selection changes to a row or cell; Expanded and a cell's Selected show in the view. Layout settings
// are plain property bags; scroll regions do nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowAddNew { No }

    public enum AllowColMoving { NotAllowed }

    public enum AllowColSizing { Free, Synchronized }

    public enum AllowColSwapping { NotAllowed }

    public enum AllowMultiCellOperation { Copy }

    public enum ColumnSizingArea { EntireColumn }

    public enum ShowExpansionIndicator { Never }

    public enum FixedHeaderIndicator { None }

    public enum HeaderClickAction { Select }

    public enum HeaderPlacement { FixedOnTop }

    public enum RowSelectorHeaderStyle { SeparateElement }

    public enum RowSizing { Fixed, AutoFree }

    public enum SelectType { Default, None, ExtendedAutoDrag }

    public enum RowConnectorStyle { None }

    public enum ScrollBounds { ScrollToFill }

    public enum ScrollStyle { Immediate }

    public enum CellClickAction { RowSelect }

    public enum Activation { NoEdit }

    public enum RefreshRow { ReloadData }

    public enum ColScrollAction { First, Last }

    public enum RowScrollAction { PageUp, PageDown, First, Last, LastRow }

    public class UltraGridOverride
    {
        private readonly Appearance _cellAppearance = new Appearance();
        private readonly Appearance _headerAppearance = new Appearance();
        private readonly Appearance _rowAppearance = new Appearance();

        public AllowAddNew AllowAddNew { get; set; }

        public AllowColMoving AllowColMoving { get; set; }

        public AllowColSizing AllowColSizing { get; set; }

        public AllowColSwapping AllowColSwapping { get; set; }

        public DefaultableBoolean AllowDelete { get; set; }

        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }

        public DefaultableBoolean AllowUpdate { get; set; }

        public UIElementBorderStyle BorderStyleRow { get; set; }

        /// <summary>
        /// The setters of the Appearance properties here ignore the value and keep the object made
        /// at construction, whereas in Infragistics assigning an Appearance replaces it.
        /// </summary>
        public Appearance CellAppearance { get { return _cellAppearance; } set { } }

        public Appearance HeaderAppearance { get { return _headerAppearance; } set { } }

        public Appearance RowAppearance { get { return _rowAppearance; } set { } }

        public DefaultableBoolean SelectedAppearancesEnabled { get; set; }

        public ColumnSizingArea ColumnSizingArea { get; set; }

        public ShowExpansionIndicator ExpansionIndicator { get; set; }

        public FixedHeaderIndicator FixedHeaderIndicator { get; set; }

        public HeaderClickAction HeaderClickAction { get; set; }

        public HeaderPlacement HeaderPlacement { get; set; }

        public int MinRowHeight { get; set; }

        public int DefaultRowHeight { get; set; }

        public int DefaultColWidth { get; set; }

        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }

        public DefaultableBoolean RowSelectors { get; set; }

        public RowSizing RowSizing { get; set; }

        public SelectType SelectTypeCell { get; set; }

        public SelectType SelectTypeCol { get; set; }

        public SelectType SelectTypeRow { get; set; }

    }

    public class ColScrollRegion
    {
        public int Position { get; set; }

        /// <summary>
        /// Scroll does nothing in this stub and Position is only stored, whereas Infragistics
        /// scrolls the column region.
        /// </summary>
        public void Scroll(ColScrollAction action)
        {
        }
    }

    public class RowScrollRegion
    {
        public int ScrollPosition { get; set; }

        /// <summary>
        /// VisibleRows stays empty in this stub, so LastRow is null, unlike Infragistics, which
        /// fills it with the rows on screen.
        /// </summary>
        public VisibleRowsCollection VisibleRows { get; } = new VisibleRowsCollection();

        /// <summary>
        /// Scroll, ScrollRowIntoView and ScrollCellIntoView do nothing here, whereas Infragistics
        /// moves the row region.
        /// </summary>
        public void Scroll(RowScrollAction action)
        {
        }

        public void ScrollRowIntoView(UltraGridRow row)
        {
        }

        public void ScrollCellIntoView(UltraGridCell cell, ColScrollRegion colScrollRegion)
        {
        }
    }

    public class VisibleRow
    {
        public UltraGridRow Row { get; set; }
    }

    public class VisibleRowsCollection : List<VisibleRow>
    {
        public VisibleRow LastRow { get { return Count == 0 ? null : this[Count - 1]; } }
    }

    public class ColScrollRegionsCollection : List<ColScrollRegion>
    {
        public ColScrollRegionsCollection()
        {
            Add(new ColScrollRegion());
        }
    }

    public class RowScrollRegionsCollection : List<RowScrollRegion>
    {
        public RowScrollRegionsCollection()
        {
            Add(new RowScrollRegion());
        }
    }

    public class BandsCollection : List<UltraGridBand>
    {
        public UltraGridBand this[string key]
        {
            get { return Find(b => b.Key == key); }
        }
    }

    public class UltraGridLayout
    {
        private readonly Appearance _appearance = new Appearance();

        public UltraGridLayout()
        {
            // The Override settings are only stored here and the view reads none of them, whereas
            // Infragistics applies them to the bands, for instance their header and row
            // appearances.
            Override = new UltraGridOverride();
            Bands = new BandsCollection();
            ColScrollRegions = new ColScrollRegionsCollection();
            RowScrollRegions = new RowScrollRegionsCollection();
        }

        public Appearance Appearance { get { return _appearance; } set { } }

        public int InterBandSpacing { get; set; }

        public int MaxColScrollRegions { get; set; }

        public int MaxRowScrollRegions { get; set; }

        public UltraGridOverride Override { get; private set; }

        public RowConnectorStyle RowConnectorStyle { get; set; }

        public ScrollBounds ScrollBounds { get; set; }

        public ScrollStyle ScrollStyle { get; set; }

        public bool UseFixedHeaders { get; set; }

        public DefaultableBoolean CaptionVisible { get; set; }

        public BandsCollection Bands { get; private set; }

        public ColScrollRegionsCollection ColScrollRegions { get; private set; }

        public RowScrollRegionsCollection RowScrollRegions { get; private set; }

        public UltraGrid Grid { get; set; }
    }

    public class HeaderBase : SubObjectBase
    {
        private readonly Appearance _appearance = new Appearance();

        public string Caption { get; set; }

        public bool Fixed { get; set; }

        public Appearance Appearance { get { return _appearance; } set { } }

        public UltraGridBand Band { get; set; }
    }

    public class ColumnHeader : HeaderBase
    {
        public UltraGridColumn Column { get; set; }
    }

    public class UltraGridColumn : SubObjectBase
    {
        private readonly Appearance _cellAppearance = new Appearance();

        internal UltraGridColumn(UltraGridBand band, DataColumn column)
        {
            Band = band;
            Key = column.ColumnName;
            Index = column.Ordinal;
            Header = new ColumnHeader { Band = band, Column = this, Caption = column.Caption };
        }

        public string Key { get; private set; }

        public int Index { get; private set; }

        public UltraGridBand Band { get; private set; }

        public ColumnHeader Header { get; private set; }

        /// <summary>
        /// Width is only stored, and the view sizes its columns itself, unlike Infragistics, which
        /// draws the column at this width.
        /// </summary>
        public int Width { get; set; }

        public bool Hidden { get; set; }

        public bool LockedWidth { get; set; }

        public Appearance CellAppearance { get { return _cellAppearance; } set { } }

        public CellClickAction CellClickAction { get; set; }

        public DefaultableBoolean CellMultiLine { get; set; }

        public EmbeddableEditorBase Editor { get; set; }

        public int ColSpan { get; set; }
    }

    public class ColumnsCollection : List<UltraGridColumn>
    {
        public UltraGridColumn this[string key]
        {
            get { return Find(c => c.Key == key); }
        }
    }

    public class UltraGridBand : SubObjectBase
    {
        internal UltraGridBand(UltraGridLayout layout, string key, UltraGridBand parentBand, DataTable table, DataRelation relation)
        {
            Layout = layout;
            Key = key;
            ParentBand = parentBand;
            Relation = relation;
            Override = new UltraGridOverride();
            ColHeadersVisible = true;
            Columns = new ColumnsCollection();
            foreach (DataColumn column in table.Columns)
            {
                Columns.Add(new UltraGridColumn(this, column));
            }
        }

        /// <summary>The relation that leads from the parent band's rows to this band's rows.</summary>
        internal DataRelation Relation { get; private set; }

        internal UltraGridLayout Layout { get; private set; }

        public string Key { get; private set; }

        public UltraGridBand ParentBand { get; private set; }

        public ColumnsCollection Columns { get; private set; }

        public UltraGridOverride Override { get; private set; }

        public bool ColHeadersVisible { get; set; }

        public bool Hidden { get; set; }

        public int Indentation { get; set; }

        public int ColHeaderLines { get; set; }
    }

    public class UltraGridCell : SubObjectBase
    {
        private readonly Appearance _appearance = new Appearance();

        public UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }

        public UltraGridColumn Column { get; private set; }

        public UltraGridBand Band { get { return Column.Band; } }

        public object Value { get; set; }

        public string Text { get { return Value == null ? "" : Value.ToString(); } }

        public Appearance Appearance { get { return _appearance; } set { } }

        public Appearance SelectedAppearance { get; } = new Appearance();

        public EmbeddableEditorBase Editor { get; set; }

        /// <summary>Whether the cell is in the grid's Selected.Cells; setting it puts it there (or takes it out) and selects it in the view.</summary>
        public bool Selected
        {
            get { return Band.Layout.Grid.Selected.Cells.Contains(this); }
            set { Band.Layout.Grid.SelectCell(this, value); }
        }

    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly List<UltraGridCell> _cells = new List<UltraGridCell>();

        public CellsCollection(UltraGridRow row)
        {
            foreach (var column in row.Band.Columns)
            {
                _cells.Add(new UltraGridCell(row, column));
            }
        }

        public int Count { get { return _cells.Count; } }

        public UltraGridCell this[int index] { get { return _cells[index]; } }

        public UltraGridCell this[string key] { get { return _cells.Find(c => c.Column.Key == key); } }

        public UltraGridCell this[UltraGridColumn column] { get { return _cells.Find(c => c.Column == column); } }

        public IEnumerator<UltraGridCell> GetEnumerator()
        {
            return _cells.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class UltraGridRow : SubObjectBase
    {
        private readonly Appearance _appearance = new Appearance();
        private CellsCollection _cells;
        private bool _expanded;

        internal UltraGridRow(UltraGridBand band, int index, UltraGridRow parentRow, DataRow dataRow)
        {
            Band = band;
            Index = index;
            ParentRow = parentRow;
            foreach (var cell in Cells)
            {
                cell.Value = dataRow[cell.Column.Index];
            }

            // Rows of a band without child bands have none (null), as the reporter's IsRsdRow expects.
            foreach (var childBand in band.Layout.Bands.Where(b => b.ParentBand == band))
            {
                ChildBands = ChildBands ?? new ChildBandsCollection();
                ChildBands.Add(new UltraGridChildBand(childBand, new RowsCollection(null, childBand, dataRow.GetChildRows(childBand.Relation), this)));
            }
        }

        public UltraGridBand Band { get; private set; }

        public int Index { get; private set; }

        public UltraGridRow ParentRow { get; private set; }

        public bool HasParent()
        {
            return ParentRow != null;
        }

        public CellsCollection Cells { get { return _cells ?? (_cells = new CellsCollection(this)); } }

        public ChildBandsCollection ChildBands { get; private set; }

        public Appearance Appearance { get { return _appearance; } set { } }

        public bool Hidden { get; set; }

        public bool HiddenResolved { get { return Hidden || Band.Hidden || (ParentRow != null && ParentRow.HiddenResolved); } }

        public Appearance CellAppearance { get; } = new Appearance();

        /// <summary>Setting it shows or hides the row's child rows in the grid's view.</summary>
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded != value)
                {
                    _expanded = value;
                    // Changing Expanded redraws the view but raises no AfterRowExpanded or
                    // AfterRowCollapsed, which Infragistics raises.
                    Band.Layout.Grid.ShowRows();
                }
            }
        }

        public UIElement GetUIElement(RowScrollRegion rowScrollRegion)
        {
            // This always gives null here, whereas Infragistics returns the row's element while
            // the row is displayed.
            return null;
        }

        public int Height { get; set; }

        public Activation Activation { get; set; }

    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();
        private readonly UltraGrid _grid;

        /// <summary>The rows of <paramref name="dataRows"/> in <paramref name="band"/>, with their child rows; the grid's own rows name the grid.</summary>
        internal RowsCollection(UltraGrid grid, UltraGridBand band, IEnumerable<DataRow> dataRows, UltraGridRow parentRow)
        {
            _grid = grid;
            foreach (var dataRow in dataRows.Where(r => r.RowState != DataRowState.Deleted))
            {
                _rows.Add(new UltraGridRow(band, _rows.Count, parentRow, dataRow));
            }
        }

        public int Count { get { return _rows.Count; } }

        public UltraGridRow this[int index] { get { return _rows[index]; } }

        public void CopyTo(UltraGridRow[] array, int index)
        {
            _rows.CopyTo(array, index);
        }

        /// <summary>Raises InitializeRow again for the rows and their child rows, and shows them again.</summary>
        public void Refresh(RefreshRow action, bool recursive)
        {
            // The action and recursive arguments are ignored and cell values are not reread from
            // the data rows, and on a child band's rows (no grid) nothing happens, whereas with
            // Infragistics ReloadData reloads the rows from the data source.
            if (_grid != null)
            {
                _grid.InitializeRows(this);
            }
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class UltraGridChildBand
    {
        internal UltraGridChildBand(UltraGridBand band, RowsCollection rows)
        {
            Band = band;
            Rows = rows;
        }

        public UltraGridBand Band { get; private set; }

        public string Key { get { return Band.Key; } }

        public RowsCollection Rows { get; private set; }
    }

    public class ChildBandsCollection : List<UltraGridChildBand>
    {
        /// <summary>The last row of the last child band that has rows.</summary>
        public UltraGridRow LastRow
        {
            get
            {
                for (var i = Count - 1; i >= 0; i--)
                {
                    if (this[i].Rows.Count > 0)
                    {
                        return this[i].Rows[this[i].Rows.Count - 1];
                    }
                }

                return null;
            }
        }

        public UltraGridChildBand this[string key]
        {
            get { return Find(c => c.Key == key); }
        }
    }

    public class SelectedRowsCollection : List<UltraGridRow>
    {
    }

    public class SelectedCellsCollection : List<UltraGridCell>
    {
    }

    public class Selected
    {
        public Selected()
        {
            Rows = new SelectedRowsCollection();
            Cells = new SelectedCellsCollection();
        }

        public SelectedRowsCollection Rows { get; private set; }

        public SelectedCellsCollection Cells { get; private set; }
    }

    public class CellUIElement : UIElement
    {
        public UltraGridCell Cell { get { return (UltraGridCell)Context; } }

        public UltraGridColumn Column { get { return Cell.Column; } }

        public UltraGridRow Row { get { return Cell.Row; } }
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; private set; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        internal InitializeRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }

    public class AfterColPosChangedEventArgs : EventArgs
    {
        public ColumnHeader[] ColumnHeaders { get; private set; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
        internal AfterSelectChangeEventArgs(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }

    public class RowEventArgs : EventArgs
    {
        public UltraGridRow Row { get; private set; }
    }

    public class RowScrollRegionEventArgs : EventArgs
    {
    }

    public class ColScrollRegionEventArgs : EventArgs
    {
        public ColScrollRegion ColScrollRegion { get; private set; }
    }

    public class UltraGrid : Control, ISupportInitialize
    {
        private readonly DataGridView _view = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            ColumnHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.RowHeaderSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
        };

        private object _dataSource;
        private bool _initializing;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout { Grid = this };
            Rows = new RowsCollection(this, null, new DataRow[0], null);
            Selected = new Selected();
            Controls.Add(_view);
            _view.CellFormatting += ViewCellFormatting;
            // The user's selection is read as the click or key that made it ends.
            _view.KeyUp += (sender, e) => ReadSelection();
            // The grid's own mouse events (the reporter's context menu) come from the view.
            _view.MouseDown += (sender, e) => OnMouseDown(e);
            _view.MouseUp += (sender, e) =>
            {
                ReadSelection();
                OnMouseUp(e);
            };
        }

        public event InitializeLayoutEventHandler InitializeLayout;

        public event InitializeRowEventHandler InitializeRow;

        /// <summary>
        /// AfterColPosChanged, the region scroll and size events, AfterRowExpanded,
        /// AfterRowCollapsed and the element mouse events are never raised by this stub, though
        /// Infragistics raises them.
        /// </summary>
        public event AfterColPosChangedEventHandler AfterColPosChanged;

        public event AfterSelectChangeEventHandler AfterSelectChange;

        public event AfterRowRegionScrollEventHandler AfterRowRegionScroll;

        public event AfterRowRegionSizeEventHandler AfterRowRegionSize;

        public event AfterColRegionScrollEventHandler AfterColRegionScroll;

        public event AfterRowExpandedEventHandler AfterRowExpanded;

        public event AfterRowCollapsedEventHandler AfterRowCollapsed;

        public event UIElementEventHandler MouseEnterElement;

        public event UIElementEventHandler MouseLeaveElement;

        public UltraGridLayout DisplayLayout { get; private set; }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                DisplayLayout.Bands.Clear();
                Selected.Rows.Clear();
                Selected.Cells.Clear();
                var dataSet = value as DataSet;
                var rows = new DataRow[0];
                // Only a DataSet gives bands and rows here, and any other source, such as a
                // DataTable or a list, leaves the grid empty and raises no InitializeLayout,
                // whereas Infragistics binds those too.
                if (dataSet != null)
                {
                    AddBand(dataSet.Tables[0], dataSet.Tables[0].TableName, null, null);
                    rows = dataSet.Tables[0].Rows.Cast<DataRow>().ToArray();
                }

                Rows = new RowsCollection(this, dataSet == null ? null : DisplayLayout.Bands[0], rows, null);
                if (dataSet != null && InitializeLayout != null)
                {
                    InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
                }

                InitializeRows(Rows);
            }
        }

        /// <summary>A band for the table, then (depth first) one for each of its child relations.</summary>
        private void AddBand(DataTable table, string key, UltraGridBand parentBand, DataRelation relation)
        {
            var band = new UltraGridBand(DisplayLayout, key, parentBand, table, relation);
            DisplayLayout.Bands.Add(band);
            foreach (DataRelation childRelation in table.ChildRelations)
            {
                AddBand(childRelation.ChildTable, childRelation.RelationName, band, childRelation);
            }
        }

        /// <summary>Raises InitializeRow for each row before its child rows, then shows the grid's rows.</summary>
        internal void InitializeRows(IEnumerable<UltraGridRow> rows)
        {
            _initializing |= rows == Rows;
            foreach (var row in rows)
            {
                if (InitializeRow != null)
                {
                    InitializeRow(this, new InitializeRowEventArgs(row));
                }

                InitializeRows(row.ChildBands == null ? new UltraGridRow[0] : row.ChildBands.SelectMany(b => b.Rows));
            }

            if (rows == Rows)
            {
                _initializing = false;
                ShowRows();
            }
        }

        /// <summary>
        /// One view row a shown row (its cells in the view's cells, hidden columns left out), below each expanded
        /// row its child rows, above the rows of a band that shows its headers a row of captions. The selection
        /// kept in Selected is selected in the view again. Rows being initialized are shown once, when done.
        /// </summary>
        internal void ShowRows()
        {
            if (_initializing)
            {
                return;
            }

            var lines = new List<object[]>();
            AddLines(Rows, lines);
            _view.Rows.Clear();
            _view.ColumnCount = lines.Count == 0 ? 0 : lines.Max(l => l.Length);
            foreach (var line in lines)
            {
                var viewRow = _view.Rows[_view.Rows.Add(line)];
                viewRow.Tag = line.Length > 0 && line[0] is UltraGridCell ? ((UltraGridCell)line[0]).Row : null;
            }

            _view.ClearSelection();
            foreach (DataGridViewRow viewRow in _view.Rows)
            {
                viewRow.Selected = Selected.Rows.Contains(viewRow.Tag as UltraGridRow);
                foreach (DataGridViewCell viewCell in viewRow.Cells)
                {
                    viewCell.Selected |= Selected.Cells.Contains(viewCell.Value as UltraGridCell);
                }
            }
        }

        internal void SelectCell(UltraGridCell cell, bool selected)
        {
            Selected.Cells.Remove(cell);
            if (selected)
            {
                Selected.Cells.Add(cell);
            }

            foreach (var viewCell in _view.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Where(c => c.Value == cell))
            {
                viewCell.Selected = selected;
            }
        }

        private static void AddLines(IEnumerable<UltraGridRow> rows, List<object[]> lines)
        {
            var headed = false;
            foreach (var row in rows.Where(r => !r.HiddenResolved))
            {
                var columns = row.Band.Columns.Where(c => !c.Hidden).ToList();
                if (!headed && row.Band.ColHeadersVisible && columns.Count > 0)
                {
                    lines.Add(columns.Select(c => (object)c.Header).ToArray());
                }

                headed = true;
                if (columns.Count > 0)
                {
                    lines.Add(columns.Select(c => (object)row.Cells[c]).ToArray());
                }

                if (row.Expanded && row.ChildBands != null)
                {
                    foreach (var childBand in row.ChildBands)
                    {
                        AddLines(childBand.Rows, lines);
                    }
                }
            }
        }

        /// <summary>
        /// A cell is drawn as the grid draws it: through its editor (the cell's, else the column's), in the
        /// format that editor gives, with the cell's, else the row's, else the column's colours.
        /// </summary>
        private static void ViewCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var header = e.Value as ColumnHeader;
            var cell = e.Value as UltraGridCell;
            if (header != null)
            {
                e.Value = header.Caption;
                e.CellStyle.BackColor = Pick(header.Appearance.BackColor, SystemColors.Control);
                e.CellStyle.ForeColor = Pick(header.Appearance.ForeColor, SystemColors.ControlText);
            }
            else if (cell != null)
            {
                var editor = cell.Editor ?? cell.Column.Editor;
                if (editor != null)
                {
                    editor.GetEmbeddableElement(null, null, new CellUIElement { Context = cell }, false, false, false, false, null);
                }

                var format = editor is EditorWithText ? ((EditorWithText)editor).Format : null;
                e.Value = cell.Value is double && format != null ? ((double)cell.Value).ToString(format) : cell.Text;
                e.CellStyle.BackColor = Pick(cell.Appearance.BackColor, Pick(cell.Row.Appearance.BackColor, Pick(cell.Column.CellAppearance.BackColor, e.CellStyle.BackColor)));
                e.CellStyle.ForeColor = Pick(cell.Appearance.ForeColor, Pick(cell.Row.Appearance.ForeColor, Pick(cell.Column.CellAppearance.ForeColor, e.CellStyle.ForeColor)));
            }

            e.FormattingApplied = header != null || cell != null;
        }

        private static Color Pick(Color color, Color otherwise)
        {
            return color.IsEmpty ? otherwise : color;
        }

        /// <summary>
        /// Whole rows selected (row headers) go to Selected.Rows, else the selected cells to Selected.Cells;
        /// when that changes the user's selection and names a row or cell, AfterSelectChange names which.
        /// </summary>
        private void ReadSelection()
        {
            var rows = _view.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => r.Tag).OfType<UltraGridRow>().ToList();
            var cells = rows.Count > 0 ? new List<UltraGridCell>() : _view.SelectedCells.Cast<DataGridViewCell>().Select(c => c.Value).OfType<UltraGridCell>().ToList();
            if (rows.SequenceEqual(Selected.Rows) && cells.SequenceEqual(Selected.Cells))
            {
                return;
            }

            Selected.Rows.Clear();
            Selected.Cells.Clear();
            Selected.Rows.AddRange(rows);
            Selected.Cells.AddRange(cells);
            if (AfterSelectChange != null && rows.Count + cells.Count > 0)
            {
                AfterSelectChange(this, new AfterSelectChangeEventArgs(rows.Count > 0 ? typeof(UltraGridRow) : typeof(UltraGridCell)));
            }
        }

        public RowsCollection Rows { get; private set; }

        public Selected Selected { get; private set; }

        /// <summary>
        /// ActiveRow is only stored, and setting it neither activates nor scrolls to the row in the
        /// view, as Infragistics does.
        /// </summary>
        public UltraGridRow ActiveRow { get; set; }

        public RowScrollRegion ActiveRowScrollRegion { get { return DisplayLayout.RowScrollRegions[0]; } }

        public ColScrollRegion ActiveColScrollRegion { get { return DisplayLayout.ColScrollRegions[0]; } }

        /// <summary>
        /// DrawFilter is only stored and nothing here calls it while drawing, unlike Infragistics.
        /// </summary>
        public IUIElementDrawFilter DrawFilter { get; set; }

        /// <summary>
        /// BeginInit, EndInit, BeginUpdate, EndUpdate and the row synchronization calls do nothing
        /// here, whereas Infragistics uses BeginUpdate and EndUpdate to hold back painting until
        /// the update ends.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void SuspendRowSynchronization()
        {
        }

        public void ResumeRowSynchronization()
        {
        }
    }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);

    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public delegate void AfterRowRegionScrollEventHandler(object sender, RowScrollRegionEventArgs e);

    public delegate void AfterRowRegionSizeEventHandler(object sender, RowScrollRegionEventArgs e);

    public delegate void AfterColRegionScrollEventHandler(object sender, ColScrollRegionEventArgs e);

    public delegate void AfterRowExpandedEventHandler(object sender, RowEventArgs e);

    public delegate void AfterRowCollapsedEventHandler(object sender, RowEventArgs e);
}

namespace Infragistics.Win
{
    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
