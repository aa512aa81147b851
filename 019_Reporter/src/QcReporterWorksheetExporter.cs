/*
 * Exports QC grids to Excel worksheets by handling the grid exporter's events. When export starts,
 * it unhides the sample type and acquisition time columns, plus the signature columns when the
 * flag is set. Each row is then placed at a start column chosen by band, cells get a number format
 * chosen by band and QC type, and category and row index cells are shaded. When export ends, every
 * worksheet row is made visible. The QcColumnWidths passed in supply widths for columns that were
 * hidden in the grid.
 */
using System;
using System.Drawing;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace Reporter
{
    public class QcReporterWorksheetExporter : ReporterWorksheetExporterBase
    {
        /// <summary>
        /// Non-category rows start at worksheet column 1, one to the right of category rows at
        /// column 0, so data sits indented under its category label.
        /// </summary>
        private const int QcDataColumnIndex = 1;
        private const int QcCategoryColumnIndex = 0;
        private const int CategoryExcelColumnWidth = 3000;
        private readonly bool _esEnabled;
        private QcColumnWidths QcColumnWidths { get; set; }

        public QcReporterWorksheetExporter(ReporterController reporterController, QcColumnWidths qcColumnWidths, bool esEnabled)
            : base(reporterController)
        {
            _esEnabled = esEnabled;
            BandSpacing = BandSpacing.None;
            CellExporting += ExporterCellExporting;
            HeaderRowExporting += ExporterHeaderRowExporting;
            HeaderCellExported += ExporterHeaderCellExported;
            ExportEnding += ExporterExportEnding;
            ExportStarted += ExporterExportStarted;
            TableType = SampleReporterTableType.Concentrations;
            QcColumnWidths = qcColumnWidths;
        }

        /// <summary>
        /// Each QC band type listed unhides sample type and acquisition time, plus the three
        /// signature columns when _esEnabled is set. The RSD band does the same through its own
        /// column indexes, and other band types are left as they are.
        /// </summary>
        protected void ExporterExportStarted(object sender, ExportStartedEventArgs e)
        {
            foreach (var band in e.Layout.Bands)
            {
                var bandType = ReporterBandHelper.GetBandType(band.Key);

                switch (bandType)
                {
                    case BandType.QcStdData:
                    case BandType.QcPercentRecoveryData:
                    case BandType.QcBlankStdCalibration:
                    case BandType.QcSdData:
                    case BandType.QcSpike:
                    case BandType.QcDilution:
                    case BandType.QcDuplicate:
                    case BandType.QcStdPercentRecoveryData:
                    case BandType.QcCalibration:
                    case BandType.QcPercentDifferenceData:
                        {
                            UnhideColumn(band, QcTableDefinitions.SampleTypeColumn, QcColumnWidths.ReprocessColumnIndex);
                            UnhideColumn(band, QcTableDefinitions.AcquisitionTimeColumn, QcColumnWidths.AcquisitionDataTimeColumnIndex);

                            if (_esEnabled)
                            {
                                UnhideColumn(band, QcTableDefinitions.SignedByColumn, QcColumnWidths.SignedByColumnIndex);
                                UnhideColumn(band, QcTableDefinitions.ApprovalStatusColumn, QcColumnWidths.ApprovalStatusColumnIndex);
                                UnhideColumn(band, QcTableDefinitions.QCReviewedByColumn, QcColumnWidths.ReviewedByColumnIndex);
                            }

                            break;
                        }
                    case BandType.QcRsdData:
                        {
                            UnhideColumn(band, SampleTableDefinitions.RsdSampleTypeColumn, QcColumnWidths.ReprocessColumnIndex);
                            UnhideColumn(band, SampleTableDefinitions.RsdAcquisitionTimeColumn, QcColumnWidths.AcquisitionDataTimeColumnIndex);

                            if (_esEnabled)
                            {
                                UnhideColumn(band, SampleTableDefinitions.RsdSignedByColumn, QcColumnWidths.SignedByColumnIndex);
                                UnhideColumn(band, SampleTableDefinitions.RsdApprovalStatusByColumn, QcColumnWidths.ApprovalStatusColumnIndex);
                                UnhideColumn(band, SampleTableDefinitions.RsdReviewedByColumn, QcColumnWidths.ReviewedByColumnIndex);
                            }

                            break;
                        }
                }
            }            
        }

        /// <summary>
        /// Only a column that was hidden gets a new width from QcColumnWidths, so a column already
        /// shown keeps its current width. The column is then shown in either case.
        /// </summary>
        private void UnhideColumn(UltraGridBand band, int columnId, int columnIndex)
        {
            if (band.Columns[columnId].Hidden)
            {
                band.Columns[columnId].Width = QcColumnWidths.GetUnadjustedWidth(columnIndex);
            }
            band.Columns[columnId].Hidden = false;            
        }

        /// <summary>
        /// Clears the hidden flag on every row of the finished worksheet.
        /// </summary>
        private static void ExporterExportEnding(object sender, ExportEndingEventArgs e)
        {
            foreach (WorksheetRow row in e.CurrentWorksheet.Rows)
            {
                row.Hidden = false;
            }
        }

        /// <summary>
        /// Gives the header cell of the row index column a solid light fill; the pattern must be
        /// Solid for the foreground colour to show.
        /// </summary>
        private static void ExporterHeaderCellExported(object sender, HeaderCellExportedEventArgs e)
        {
            if (e.GridHeader.Column.Index == QcTableDefinitions.RowIndexNumberColumn)
            {
                e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.FillPatternForegroundColor = SystemColors.ControlLight;
                e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.FillPattern = FillPatternStyle.Solid;
            }
        }

        /// <summary>
        /// For the QcStdData band, the header row starts one column further left than the exporter
        /// planned.
        /// </summary>
        private static void ExporterHeaderRowExporting(object sender, HeaderRowExportingEventArgs e)
        {
            var bandType = ReporterBandHelper.GetBandType(e.GridRow.Band.Key);
            if (bandType == BandType.QcStdData)
            {
                e.CurrentColumnIndex--;
            }
        }

        /// <summary>
        /// Sets where each exported row starts: category rows at column 0, all others at column 1.
        /// For the listed QC bands, HideText from UltraGridFormatterQc is applied to the grid row
        /// first.
        /// </summary>
        protected override void ExporterRowExporting(object sender, RowExportingEventArgs e)
        {
            var isCategoryBand = ReporterBandHelper.IsCategoryBand(e.GridRow.Band.Key);
            if (isCategoryBand)
            {
                e.CurrentColumnIndex = QcReporterWorksheetExporter.QcCategoryColumnIndex;
            }
            else
            {
                var bandType = ReporterBandHelper.GetBandType(e.GridRow.Band.Key);
                switch (bandType)
                {
                    case BandType.QcStdData:
                    case BandType.QcBlankStdCalibration:
                    case BandType.QcSpike:
                    case BandType.QcDilution:
                    case BandType.QcDuplicate:
                        var ultraGridFormatterQc = new UltraGridFormatterQc(ReporterController);
                        ultraGridFormatterQc.HideText(e.GridRow);
                        break;
                }

                // Only rows below the root band update RowHasFailedQc, which is read from the
                // row's QC status column.
                if (!ReporterBandHelper.IsRootBand(e.GridRow.Band.Key))
                {
                    RowHasFailedQc = CommonGridControl.RowHasQcFailure(e.GridRow, QcTableDefinitions.QcStatusColumn);
                }

                e.CurrentColumnIndex = QcReporterWorksheetExporter.QcDataColumnIndex;
            }
        }

        /// <summary>
        /// Applies QC formatting, then analyte formatting, then row index formatting to each cell,
        /// in that order.
        /// </summary>
        private void ExporterCellExporting(object sender, CellExportingEventArgs e)
        {
            FormatCellsForQc(e);
            FormatAnalyteCells(e);
            FormatRowIndexCell(e);            
        }

        /// <summary>
        /// Picks the Excel number format by band. For QcBlankStdCalibration the row's QC type text
        /// is parsed: a blank gets one decimal with intensity units, a standard gets the RSD
        /// format, and any other type falls through to the concentration format. Percent, spike,
        /// dilution, duplicate and RSD bands use the RSD format, the SD band uses a per-cell
        /// format, and every other band uses the concentration format.
        /// </summary>
        protected override string GetFormatString(UltraGridRow gridRow, int currentColumnIndex)
        {
            BandType bandType = ReporterBandHelper.GetBandType(gridRow.Band.Key);
            switch (bandType)
            {
                case BandType.QcBlankStdCalibration:
                    {
                        // Enum.Parse needs the cell text to be a QcType member name or number, or
                        // it throws.
                        var qcType = (QcType)Enum.Parse(typeof(QcType), gridRow.Cells[QcTableDefinitions.QcTypeColumn].Value.ToString());
                        switch (qcType)
                        {
                            case QcType.Blank:
                                return ExcelFormatter.FormatToOneDecimalWithUnits(BlankSdGridFormatter.IntensityUnits);
                            case QcType.Standard:
                               return ExcelFormatter.ExportedRsdsCellFormat;                            
                        }
                        break;
                    }
                case BandType.QcPercentRecoveryData:
                case BandType.QcSpike:
                case BandType.QcDilution:                                                                                            
                case BandType.QcDuplicate:                
                case BandType.QcRsdData:
                case BandType.QcStdPercentRecoveryData:                 
                case BandType.QcPercentDifferenceData:
                    return ExcelFormatter.ExportedRsdsCellFormat;                    
                case BandType.QcSdData:
                    return ExcelFormatter.ExporterSdsCellFormat(gridRow, currentColumnIndex);                    
            }

            return ExcelFormatter.ExportedConcentrationsCellFormat;
        }

        /// <summary>
        /// After the base handling, category cells are coloured. In an RSD band the sample type
        /// cell is emptied in the worksheet; in other bands the sample type cell is passed to
        /// RemoveNonReprocessedText.
        /// </summary>
        protected override void ExporterCellExported(object sender, CellExportedEventArgs e)
        {
            base.ExporterCellExported(sender, e);

            if (ReporterBandHelper.IsCategoryBand(e.GridRow.Band.Key))
            {
                FormatCategoryCell(e);
            }

            var isQcRsdBand = ReporterBandHelper.IsQcRsdBand(e.GridColumn.Band.Key);
            if (isQcRsdBand)
            {
                if (e.GridColumn.Index == SampleTableDefinitions.RsdSampleTypeColumn)
                {
                    e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].Value = "";
                }
            }
            else if (e.GridColumn.Index == QcTableDefinitions.SampleTypeColumn)
            {
                RemoveNonReprocessedText(e);
            }
        }

        /// <summary>
        /// Fills the category cell with the button face colour and sets its column to
        /// CategoryExcelColumnWidth. A QC standard parent category is then centred and refilled
        /// white. Any other category also gets the two cells to its right shaded, so the shading
        /// covers three columns. For example, a category cell at column 0 shades columns 0, 1 and
        /// 2.
        /// </summary>
        private static void FormatCategoryCell(CellExportedEventArgs cellExportedEventArgs)
        {
            var currentCell = cellExportedEventArgs.CurrentWorksheet.Rows[cellExportedEventArgs.CurrentRowIndex].Cells[cellExportedEventArgs.CurrentColumnIndex];

            ColourCell(currentCell, SystemColors.ButtonFace);

            if (ReporterBandHelper.IsQcStandardParentCategoryBand(cellExportedEventArgs.GridRow.Band.Key))
            {
                currentCell.CellFormat.Alignment = HorizontalCellAlignment.Center;
                ColourCell(currentCell, Color.White);
            }
            else
            {
                ColourCell(cellExportedEventArgs.CurrentWorksheet.Rows[cellExportedEventArgs.CurrentRowIndex].Cells[cellExportedEventArgs.CurrentColumnIndex + 1], SystemColors.ButtonFace);
                ColourCell(cellExportedEventArgs.CurrentWorksheet.Rows[cellExportedEventArgs.CurrentRowIndex].Cells[cellExportedEventArgs.CurrentColumnIndex + 2], SystemColors.ButtonFace);
            }
            cellExportedEventArgs.CurrentWorksheet.Columns[cellExportedEventArgs.CurrentColumnIndex].Width = CategoryExcelColumnWidth;
        }

        /// <summary>
        /// Sets the fill colour and a solid pattern; the colour does not show without the Solid
        /// pattern.
        /// </summary>
        private static void ColourCell(WorksheetCell cell, Color colour)
        {
            cell.CellFormat.FillPatternForegroundColor = colour;
            cell.CellFormat.FillPattern = FillPatternStyle.Solid;
        }
    }
}
