using System;
using System.Drawing;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Shared;

namespace Reporter
{
    /// <summary>
    /// This is the base class for exporting either a Sample or Qc reporter
    /// Worksheet.  Either exporting them as two separate worksheets, or into
    /// a single worksheet.
    /// </summary>
    public abstract class ReporterWorksheetExporterBase : UltraGridExcelExporter
    {
        /// <summary>
        /// Shared with the formatters built per cell and header, which take it in their
        /// constructors.
        /// </summary>
        protected readonly ReporterController ReporterController;

        /// <summary>
        /// Returns the number format for a double cell in the given row and column, used both for
        /// plain values and inside the brackets of offset values.
        /// </summary>
        protected abstract string GetFormatString(UltraGridRow gridRow, int currentColumnIndex);
        
        protected abstract void ExporterRowExporting(object sender, RowExportingEventArgs e);

        /// <summary>
        /// Ctor
        /// </summary>
        protected ReporterWorksheetExporterBase(ReporterController reporterController)
        {
            ReporterController = reporterController;
            // Handlers are attached in the constructor, so every export by this instance runs the
            // derived row handler and the base cell and header handlers.
            RowExporting += ExporterRowExporting;
            CellExported += ExporterCellExported;
            HeaderCellExporting += ExporterHeaderCellExporting;
        }

        /// <summary>
        /// Formats the row index cell for the parent bands so that there are no weird borders on the merged cells
        /// </summary>
        protected virtual void FormatRowIndexCell(CellExportingEventArgs e)
        {
            // Acts only on integer values in child bands; other cells are left for the exporter to
            // write as normal.
            if (!((e.Value is Int32) && ReporterBandHelper.IsChildBand(e.GridRow.Band.Key))) return;

            WorksheetCell worksheetCell = e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex];

            ColourBorder(worksheetCell);

            // Fills with the column's back colour rather than the row's, so merged index cells
            // share one colour down the column.
            worksheetCell.CellFormat.FillPatternForegroundColor = e.GridColumn.CellAppearance.BackColor;

            // Cancelling stops the exporter writing the value, so the index number does not show
            // in the merged cell.
            e.Cancel = true;
        }

        /// <summary>
        /// Border colour for a cell
        /// </summary>
        protected static void ColourBorder(WorksheetCell cell)
        {
            IWorksheetCellFormat format = cell.CellFormat;
            // All four borders end up dark gray; the right and bottom copy the left colour, so
            // changing the left colour here changes them too.
            cell.CellFormat.LeftBorderColor = cell.CellFormat.TopBorderColor = Color.DarkGray;
            format.RightBorderColor = format.BottomBorderColor = format.LeftBorderColor;
        }

        /// <summary>
        /// Formats cells in the spreadsheet.
        /// </summary>
        protected void FormatAnalyteCells(CellExportingEventArgs e)
        {
            // Only doubles carry the sentinel encodings handled below; anything else keeps the
            // exporter's default output.
            if (!(e.Value is Double)) return;

            // Grid colours and alignment are copied first so every branch below starts from the
            // grid's own look before recolouring.
            CopyGridFormat(e);

            // NaN marks a missing value; cancelling leaves the cell empty instead of writing NaN.
            if (Double.IsNaN((Double) e.Value))
            {
                ColourCell(e);
                e.Cancel = true;
            }
            else if (Double.MaxValue == (Double) e.Value)
            {
                ColourCell(e);
                e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].Value = "S";
                e.Cancel = true;
            }
            else if (BracketedNumber.IsOffset((Double) e.Value))
            {
                ColourCell(e);
                e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].Value = BracketedNumber.Restore((Double) e.Value);
                e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.FormatString = @"\[" + GetFormatString(e.GridRow, e.GridColumn.Index) + @"\]";
                e.Cancel = true;
            }           
        }

        /// <summary>
        /// Colours a cell in a specific colour - usually individual outliers
        /// </summary>
        protected static void ColourCell(CellExportingEventArgs e)
        {
            // Reads the fill already set on the cell, so it must run after CopyGridFormat to see a
            // failed-Qc colour.
            WorksheetCell cell = e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex];

            ColourBorder(cell);

            //dont want to change background colour on qc cells - want to keep the row colour.
            if (cell.CellFormat.FillPatternForegroundColor != UltraGridFormatter.FailedQcBackgroundColor)
            {
                cell.CellFormat.FillPatternForegroundColor = e.GridRow.Appearance.BackColor;
            }
        }

        /// <summary>
        /// Copies the grid format into the spreadsheet
        /// </summary>
        private static void CopyGridFormat(CellExportingEventArgs e)
        {
            // Font colour and fill come from the grid cell, while alignment and italic come from
            // the band's row appearance.
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.Font.Color = e.GridRow.Cells[e.GridColumn.Index].Appearance.ForeColor;
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.FillPatternForegroundColor = e.GridRow.Cells[e.GridColumn.Index].Appearance.BackColor;
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.Alignment = e.GridRow.Band.Override.RowAppearance.TextHAlign;
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.VerticalAlignment = e.GridRow.Band.Override.RowAppearance.TextVAlign;
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.Font.Italic = e.GridRow.Band.Override.RowAppearance.FontData.Italic;
                     
        }

       
        /// <summary>
        /// Formats the Qc cells.  This is designed for the cells in the bands containing Qc data.
        /// </summary>
        protected void FormatCellsForQc(CellExportingEventArgs e)
        {
            UltraGridFormatter formatter = GetFormatter(e);
            // Band types not in GetFormatter's switch get no formatter, and their cells keep the
            // plain exported look.
            if (null == formatter) return;

            formatter.FormatQcData(e.GridRow, e.GridRow.Cells[e.GridColumn.Index]);
            // Runs after FormatQcData so hiding text works on the already formatted row.
            formatter.HideText(e.GridRow);
        }

        /// <summary>
        /// Flags that we have had a failed Qc in a Sample row 
        /// so we can do something with it (ie. ignore the raw data for the 
        /// originally failed row and use the new data for the reprocessed result
        /// </summary>
        protected bool RowHasFailedQc { get; set; }

        /// <summary>
        /// Builds a new formatter each call from the band type; returns null for any band type not
        /// listed.
        /// </summary>
        private UltraGridFormatter GetFormatter(CellExportingEventArgs e)
        {
            UltraGridFormatter formatter = null;
            switch (ReporterBandHelper.GetBandType(e.GridRow.Band.Key))
            {
                case BandType.Sample:
                    formatter = new UltraGridFormatterSample(ReporterController);
                    break;
                case BandType.RsdData:
                    formatter = new UltraGridFormatterRsd(ReporterController);
                    break;
                case BandType.QcRsdData:
                    formatter = new UltraGridFormatterRsdQc(ReporterController);
                    break;
                case BandType.QcPercentRecoveryData:
                case BandType.QcSdData:
                case BandType.QcStdPercentRecoveryData:
                case BandType.QcPercentDifferenceData:
                    formatter = new UltraGridFormatterPercentRecovery(ReporterController);
                    break;
                case BandType.QcStdData:
                    formatter = new UltraGridFormatterQc(ReporterController);
                    break;
                case BandType.QcBlankStdCalibration:
                case BandType.QcSpike:
                case BandType.QcDilution:
                case BandType.QcDuplicate:
                case BandType.QcCalibration:
                    formatter = new UltraGridFormatterBase(ReporterController);
                    break;
            }

            return formatter;
        }
        

        /// <summary>
        /// Table type for multiple sample reporter tables
        /// </summary>
        public SampleReporterTableType TableType { get; set; }


        protected virtual void ExporterCellExported(object sender, CellExportedEventArgs e)
        {
            // Non-double cells keep the exporter's default format; doubles get the per-column
            // format from the derived class.
            if (!(e.Value is Double)) return;
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.FormatString = GetFormatString(e.GridRow, e.GridColumn.Index);
        }

        protected virtual void ExporterHeaderCellExporting(object sender, HeaderCellExportingEventArgs e)
        {
            BandType bandType = ReporterBandHelper.GetBandType(e.GridRow.Band.Key);
            UltraGridFormatter formatter;
            // Only the Sample band uses the sample header colouring; every other band, including
            // all Qc bands, uses the Qc formatter.
            if (bandType == BandType.Sample)
            {
                formatter = new UltraGridFormatterSample(ReporterController);
            }
            else
            {
                formatter = new UltraGridFormatterQc(ReporterController);             
            }
            
            formatter.ColourHeader(e.GridRow.Cells[e.GridHeader.Column.Index]);
        }

        /// <summary>
        /// Removes non re-processedtext for cells with blank values.
        /// Stops a value of '0' from showing up when the cell value is supposed to be left blank. 
        /// </summary>
        protected void RemoveNonReprocessedText(CellExportedEventArgs e)
        {
            SampleDataType value;
            // Values that do not parse as a SampleDataType name are left as exported.
            if (!Enum.TryParse((string)e.Value, out value)) return;

            // Only R and the two reprocessed markers stay visible; any other type name is cleared
            // to an empty cell.
            if (value == SampleDataType.R ||
                value == SampleDataType.ReprocessedOriginal ||
                value == SampleDataType.ReprocessedNew) return;

            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].Value = "";
        }

    }
}
