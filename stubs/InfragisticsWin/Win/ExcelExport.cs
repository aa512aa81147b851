// Stand-in for Infragistics WinForms grid export (Infragistics.Win.UltraWinGrid.ExcelExport): the exporter
// and its events. Plain: Export walks the grid's bands and rows, raising the events as the real exporter
// does, and writes header and cell values into the worksheet.
using System;
using System.ComponentModel;
using Infragistics.Documents.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public enum OutliningStyle { Group }

    public enum BandSpacing { None }

    public class ExcelExportEventArgs : EventArgs
    {
        public ExcelExportEventArgs(Worksheet worksheet, int rowIndex, int columnIndex)
        {
            CurrentWorksheet = worksheet;
            CurrentRowIndex = rowIndex;
            CurrentColumnIndex = columnIndex;
        }

        public Worksheet CurrentWorksheet { get; private set; }

        public int CurrentRowIndex { get; set; }

        public int CurrentColumnIndex { get; set; }
    }

    public class ExportStartedEventArgs : ExcelExportEventArgs
    {
        public ExportStartedEventArgs(UltraGridLayout layout, Worksheet worksheet)
            : base(worksheet, 0, 0)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; private set; }

        public bool Cancel { get; set; }
    }

    public class ExportEndingEventArgs : ExcelExportEventArgs
    {
        public ExportEndingEventArgs(Worksheet worksheet, int rowIndex)
            : base(worksheet, rowIndex, 0)
        {
        }
    }

    public class RowExportingEventArgs : ExcelExportEventArgs
    {
        public RowExportingEventArgs(UltraGridRow row, Worksheet worksheet, int rowIndex)
            : base(worksheet, rowIndex, 0)
        {
            GridRow = row;
        }

        public UltraGridRow GridRow { get; private set; }

        public bool Cancel { get; set; }
    }

    public class RowExportedEventArgs : ExcelExportEventArgs
    {
        public RowExportedEventArgs(UltraGridRow row, Worksheet worksheet, int rowIndex)
            : base(worksheet, rowIndex, 0)
        {
            GridRow = row;
        }

        public UltraGridRow GridRow { get; private set; }
    }

    public class HeaderRowExportingEventArgs : ExcelExportEventArgs
    {
        public HeaderRowExportingEventArgs(UltraGridRow row, UltraGridBand band, Worksheet worksheet, int rowIndex)
            : base(worksheet, rowIndex, 0)
        {
            GridRow = row;
            Band = band;
        }

        public UltraGridRow GridRow { get; private set; }

        public UltraGridBand Band { get; private set; }

        public bool Cancel { get; set; }
    }

    public class CellExportingEventArgs : ExcelExportEventArgs
    {
        public CellExportingEventArgs(UltraGridRow row, UltraGridColumn column, object value, Worksheet worksheet, int rowIndex, int columnIndex)
            : base(worksheet, rowIndex, columnIndex)
        {
            GridRow = row;
            GridColumn = column;
            Value = value;
        }

        public UltraGridRow GridRow { get; private set; }

        public UltraGridColumn GridColumn { get; private set; }

        public object Value { get; set; }

        public bool Cancel { get; set; }
    }

    public class CellExportedEventArgs : ExcelExportEventArgs
    {
        public CellExportedEventArgs(UltraGridRow row, UltraGridColumn column, object value, Worksheet worksheet, int rowIndex, int columnIndex)
            : base(worksheet, rowIndex, columnIndex)
        {
            GridRow = row;
            GridColumn = column;
            Value = value;
        }

        public UltraGridRow GridRow { get; private set; }

        public UltraGridColumn GridColumn { get; private set; }

        public object Value { get; private set; }
    }

    public class HeaderCellExportingEventArgs : ExcelExportEventArgs
    {
        public HeaderCellExportingEventArgs(UltraGridRow row, ColumnHeader header, Worksheet worksheet, int rowIndex, int columnIndex)
            : base(worksheet, rowIndex, columnIndex)
        {
            GridRow = row;
            GridHeader = header;
        }

        public UltraGridRow GridRow { get; private set; }

        public ColumnHeader GridHeader { get; private set; }

        public bool Cancel { get; set; }
    }

    public class HeaderCellExportedEventArgs : ExcelExportEventArgs
    {
        public HeaderCellExportedEventArgs(UltraGridRow row, ColumnHeader header, Worksheet worksheet, int rowIndex, int columnIndex)
            : base(worksheet, rowIndex, columnIndex)
        {
            GridRow = row;
            GridHeader = header;
        }

        public UltraGridRow GridRow { get; private set; }

        public ColumnHeader GridHeader { get; private set; }
    }

    public class UltraGridExcelExporter : Component
    {
        public event EventHandler<ExportStartedEventArgs> ExportStarted;

        public event EventHandler<ExportEndingEventArgs> ExportEnding;

        public event EventHandler<RowExportingEventArgs> RowExporting;

        public event EventHandler<RowExportedEventArgs> RowExported;

        public event EventHandler<HeaderRowExportingEventArgs> HeaderRowExporting;

        public event EventHandler<CellExportingEventArgs> CellExporting;

        public event EventHandler<CellExportedEventArgs> CellExported;

        public event EventHandler<HeaderCellExportingEventArgs> HeaderCellExporting;

        public event EventHandler<HeaderCellExportedEventArgs> HeaderCellExported;

        /// <summary>
        /// OutliningStyle and BandSpacing are only stored here, and this stub's Export never reads
        /// them, whereas the Infragistics exporter uses them to group child rows into Excel
        /// outlines and to space bands apart.
        /// </summary>
        public OutliningStyle OutliningStyle { get; set; }

        public BandSpacing BandSpacing { get; set; }

        /// <summary>
        /// Only header captions and cell values reach the worksheet in this stub, with no column
        /// widths, formats or appearances, unlike the Infragistics exporter, which carries the
        /// grid's formatting into the cells.
        /// </summary>
        public Worksheet Export(UltraGrid grid, Worksheet worksheet)
        {
            var started = new ExportStartedEventArgs(grid.DisplayLayout, worksheet);
            if (ExportStarted != null)
            {
                ExportStarted(this, started);
            }

            var rowIndex = 0;
            if (!started.Cancel)
            {
                foreach (var row in grid.Rows)
                {
                    rowIndex = ExportRow(row, worksheet, rowIndex);
                }
            }

            if (ExportEnding != null)
            {
                ExportEnding(this, new ExportEndingEventArgs(worksheet, rowIndex));
            }

            return worksheet;
        }

        private int ExportRow(UltraGridRow row, Worksheet worksheet, int rowIndex)
        {
            var rowExporting = new RowExportingEventArgs(row, worksheet, rowIndex);
            if (RowExporting != null)
            {
                RowExporting(this, rowExporting);
            }

            if (rowExporting.Cancel || row.Hidden)
            {
                return rowIndex;
            }

            if (row.Index == 0 && row.Band.ColHeadersVisible)
            {
                rowIndex = ExportHeaders(row, worksheet, rowIndex);
            }

            var columnIndex = 0;
            foreach (var cell in row.Cells)
            {
                if (cell.Column.Hidden)
                {
                    continue;
                }

                var exporting = new CellExportingEventArgs(row, cell.Column, cell.Value, worksheet, rowIndex, columnIndex);
                if (CellExporting != null)
                {
                    CellExporting(this, exporting);
                }

                if (!exporting.Cancel)
                {
                    worksheet.Rows[exporting.CurrentRowIndex].Cells[exporting.CurrentColumnIndex].Value = exporting.Value;
                }

                if (CellExported != null)
                {
                    CellExported(this, new CellExportedEventArgs(row, cell.Column, exporting.Value, worksheet, exporting.CurrentRowIndex, exporting.CurrentColumnIndex));
                }

                columnIndex = exporting.CurrentColumnIndex + 1;
            }

            if (RowExported != null)
            {
                RowExported(this, new RowExportedEventArgs(row, worksheet, rowIndex));
            }

            rowIndex++;
            foreach (var childBand in row.ChildBands ?? new ChildBandsCollection())
            {
                foreach (var childRow in childBand.Rows)
                {
                    rowIndex = ExportRow(childRow, worksheet, rowIndex);
                }
            }

            return rowIndex;
        }

        private int ExportHeaders(UltraGridRow row, Worksheet worksheet, int rowIndex)
        {
            var headerRow = new HeaderRowExportingEventArgs(row, row.Band, worksheet, rowIndex);
            if (HeaderRowExporting != null)
            {
                HeaderRowExporting(this, headerRow);
            }

            if (headerRow.Cancel)
            {
                return rowIndex;
            }

            var columnIndex = 0;
            foreach (var column in row.Band.Columns)
            {
                if (column.Hidden)
                {
                    continue;
                }

                var exporting = new HeaderCellExportingEventArgs(row, column.Header, worksheet, rowIndex, columnIndex);
                if (HeaderCellExporting != null)
                {
                    HeaderCellExporting(this, exporting);
                }

                if (!exporting.Cancel)
                {
                    worksheet.Rows[exporting.CurrentRowIndex].Cells[exporting.CurrentColumnIndex].Value = column.Header.Caption;
                }

                if (HeaderCellExported != null)
                {
                    HeaderCellExported(this, new HeaderCellExportedEventArgs(row, column.Header, worksheet, exporting.CurrentRowIndex, exporting.CurrentColumnIndex));
                }

                columnIndex = exporting.CurrentColumnIndex + 1;
            }

            return rowIndex + 1;
        }
    }
}
