/*
 * Shared base for the sample worksheet exporters. The constructor sets grouped outlining and no
 * band spacing, then subscribes three handlers. When the export starts, the sample type, QC
 * status, acquisition time and file name columns are unhidden in the export layout, and the
 * signed-by, reviewed-by and approval columns are unhidden too when esEnabled is set. As each cell
 * is exported it is formatted and may be coloured or cleared. GetFormatString picks a number
 * format from the row's band and column, and subclasses override the virtual handlers to add their
 * own steps.
 */
using System;
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace Reporter {
    public abstract class SampleReporterWorksheetExporterBase : ReporterWorksheetExporterBase {
        protected readonly bool _esEnabled;

        protected SampleReporterWorksheetExporterBase(ReporterController reporterController, bool esEnabled) : base(reporterController) {
            OutliningStyle = OutliningStyle.Group;
            BandSpacing = BandSpacing.None;
            RowExported += ExporterRowExported;
            CellExporting += ExporterCellExporting;
            ExportStarted += ExporterExportStarted;
            _esEnabled = esEnabled;
        }

        protected void ExporterExportStarted(object sender, ExportStartedEventArgs e) {
            // Root bands are skipped. Every other band is treated either as an RSD band or as a
            // sample data band, and the two use different column indexes; for example, sample type
            // is column 3 in an RSD band and column 4 elsewhere.
            foreach (var band in e.Layout.Bands) {
                if (ReporterBandHelper.IsRsdBand(band.Key)) {
                    band.Columns[SampleTableDefinitions.RsdSampleTypeColumn].Hidden = false;
                    band.Columns[SampleTableDefinitions.RsdQcStatusColumn].Hidden = false;
                    band.Columns[SampleTableDefinitions.RsdAcquisitionTimeColumn].Hidden = false;
                    band.Columns[SampleTableDefinitions.RsdDatasetFileNameColumn].Hidden = false;
                    band.Columns[SampleTableDefinitions.RsdMethodFileNameColumn].Hidden = false;
                    if (_esEnabled) {
                        band.Columns[SampleTableDefinitions.RsdSignedByColumn].Hidden = false;
                        band.Columns[SampleTableDefinitions.RsdApprovalStatusByColumn].Hidden = false;
                        band.Columns[SampleTableDefinitions.RsdReviewedByColumn].Hidden = false;
                    }
                } else if (!ReporterBandHelper.IsRootBand(band.Key)) {
                    band.Columns[SampleTableDefinitions.SampleTypeColumn].Hidden = false;
                    band.Columns[SampleTableDefinitions.QcStatusColumn].Hidden = false;
                    band.Columns[SampleTableDefinitions.AcquisitionTimeColumn].Hidden = false;
                    band.Columns[SampleTableDefinitions.DatasetFileNameColumn].Hidden = false;
                    band.Columns[SampleTableDefinitions.MethodFileNameColumn].Hidden = false;
                    if (_esEnabled) {
                        band.Columns[SampleTableDefinitions.SignedByColumn].Hidden = false;
                        band.Columns[SampleTableDefinitions.ApprovalStatusColumn].Hidden = false;
                        band.Columns[SampleTableDefinitions.ReviewedByColumn].Hidden = false;
                    }
                }
            }
        }

        protected virtual void ExporterRowExported(object sender,
                                         RowExportedEventArgs e) {}

        protected virtual void ExporterCellExporting(
            object sender,
            CellExportingEventArgs e) {
            // These three helpers run on every cell before the sample type check, so a cell that
            // is cancelled below has already been through them.
            FormatCellsForQc(e);
            FormatAnalyteCells(e);
            FormatRowIndexCell(e);

            // Only sample type cells in RSD, intensity, concentration and unfactored concentration
            // bands are checked. If the string value parses as Acquired or Diluted, the cell is
            // coloured and its default export is cancelled. Enum.TryParse is case-sensitive here,
            // and non-string values pass through unchanged.
            if ((ReporterBandHelper.IsRsdBand(e.GridColumn.Band.Key) && (e.GridColumn.Index == SampleTableDefinitions.RsdSampleTypeColumn)) ||
                ((ReporterBandHelper.IsIntensityBand(e.GridColumn.Band.Key) || ReporterBandHelper.IsConcentrationBand(e.GridColumn.Band.Key) ||
                 ReporterBandHelper.IsUnfactoredConcentrationBand(e.GridColumn.Band.Key)) && (e.GridColumn.Index == SampleTableDefinitions.SampleTypeColumn))) {
                SampleDataType sampleDataType;
                if ((e.Value is string) &&
                     Enum.TryParse((string)e.Value, out sampleDataType)) {
                    if (sampleDataType == SampleDataType.Acquired ||
                        sampleDataType == SampleDataType.Diluted) {
                        ReporterWorksheetExporterBase.ColourCell(e);
                        e.Cancel = true;
                    }
                }
            }
            // This runs even for cells cancelled above.
            ExportFileNames(e);
        }

        protected virtual void ExportFileNames(CellExportingEventArgs e) {
            if (e.Value is string) {
                // Only RSD rows are affected: their dataset and method file name cells are
                // exported as empty strings, and non-string values are left as they are.
                if (ReporterBandHelper.IsRsdBand(e.GridRow.Band.Key)) {
                    if (e.GridColumn.Index == SampleTableDefinitions.RsdDatasetFileNameColumn ||
                        e.GridColumn.Index == SampleTableDefinitions.RsdMethodFileNameColumn) {
                        e.Value = "";
                    }
                }
            }
        }

        protected override string GetFormatString(Infragistics.Win.UltraWinGrid.UltraGridRow gridRow, int currentColumnIndex) {
            // In concentration bands, a column whose caption contains "(" + the internal standard
            // symbol + ")" is formatted as percent recovery from the cell's own double value.
            // Every other column uses the band type and TableType.
            if (ReporterBandHelper.IsConcentrationBand(gridRow.Band.Key)) {
                var unitStringToCheck = CommonTableDefinitions.UnitSeparatorLeft + QcTableDefinitions.InternalStandardSymbol + CommonTableDefinitions.UnitSeparatorRight;
                if (gridRow.Band.Columns[currentColumnIndex].Header.Caption.Contains(unitStringToCheck)) {
                    var percentRecoveryFormat = new ConcentrationsPercentRecoveryGridFormatter(ReporterControl.MaxCharacters, ExcelFormatter.PercentRecoveryDecimals);
                    return percentRecoveryFormat.GetFormat((double) gridRow.Cells[currentColumnIndex].Value, "");
                }
            }
            return ExcelFormatter.GetFormatString(ReporterBandHelper.GetBandType(gridRow.Band.Key), TableType);
        }
    }
}
