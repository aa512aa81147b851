// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinGrid): the hierarchical data grid, its layout,
// bands, columns, headers, rows, cells, scroll regions, selection and events, at compile level. Layout and
// appearance settings are plain property bags; the grid shows no rows of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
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

        public void Scroll(ColScrollAction action)
        {
        }
    }

    public class RowScrollRegion
    {
        public int ScrollPosition { get; set; }

        public VisibleRowsCollection VisibleRows { get; } = new VisibleRowsCollection();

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

        public string Key { get; private set; }

        public int Index { get; private set; }

        public UltraGridBand Band { get; private set; }

        public ColumnHeader Header { get; private set; }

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

        public bool Selected { get; set; }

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

        public bool Expanded { get; set; }

        public UIElement GetUIElement(RowScrollRegion rowScrollRegion)
        {
            return null;
        }

        public int Height { get; set; }

        public Activation Activation { get; set; }

    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();

        public int Count { get { return _rows.Count; } }

        public UltraGridRow this[int index] { get { return _rows[index]; } }

        public void Clear()
        {
            _rows.Clear();
        }

        public void CopyTo(UltraGridRow[] array, int index)
        {
            _rows.CopyTo(array, index);
        }

        public void Refresh(RefreshRow action)
        {
        }

        public void Refresh(RefreshRow action, bool recursive)
        {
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

    public class SelectedColumnsCollection : List<ColumnHeader>
    {
    }

    public class Selected
    {
        public Selected()
        {
            Rows = new SelectedRowsCollection();
            Cells = new SelectedCellsCollection();
            Columns = new SelectedColumnsCollection();
        }

        public SelectedRowsCollection Rows { get; private set; }

        public SelectedCellsCollection Cells { get; private set; }

        public SelectedColumnsCollection Columns { get; private set; }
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
        public UltraGridRow Row { get; private set; }
    }

    public class AfterColPosChangedEventArgs : EventArgs
    {
        public ColumnHeader[] ColumnHeaders { get; private set; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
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
        private object _dataSource;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout { Grid = this };
            Rows = new RowsCollection();
            Selected = new Selected();
        }

        public event InitializeLayoutEventHandler InitializeLayout;

        public event InitializeRowEventHandler InitializeRow;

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
                Rows.Clear();
                if (value != null && InitializeLayout != null)
                {
                    InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
                }
            }
        }

        public RowsCollection Rows { get; private set; }

        public Selected Selected { get; private set; }

        public UltraGridRow ActiveRow { get; set; }

        public RowScrollRegion ActiveRowScrollRegion { get { return DisplayLayout.RowScrollRegions[0]; } }

        public ColScrollRegion ActiveColScrollRegion { get { return DisplayLayout.ColScrollRegions[0]; } }

        public IUIElementDrawFilter DrawFilter { get; set; }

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
