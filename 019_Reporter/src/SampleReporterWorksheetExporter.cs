/*
 * Main sample worksheet exporter, adding row and cell handling to the shared sample export
 * behaviour; what it does with RSD rows depends on the showRsds flag passed to the constructor.
 */
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace Reporter {
    public class SampleReporterWorksheetExporter : SampleReporterWorksheetExporterBase {
        private readonly bool _showRsds;

        public SampleReporterWorksheetExporter(bool showRsds, ReporterController reporterController, bool esEnabled) : base(reporterController, esEnabled) {
            _showRsds = showRsds;
        }

        protected override void ExporterRowExporting(
            object sender,
            RowExportingEventArgs e) {
            // Data rows (neither RSD nor root) record their QC failure state from the QC status
            // column before their text is hidden. RSD rows are left out of the sheet only when
            // RSDs are not shown, and root rows pass through unchanged.
            if (!ReporterBandHelper.IsRsdBand(e.GridRow.Band.Key) && !ReporterBandHelper.IsRootBand(e.GridRow.Band.Key)) {
                RowHasFailedQc = CommonGridControl.RowHasQcFailure(e.GridRow, SampleTableDefinitions.QcStatusColumn);
                var gridFormatter = new UltraGridFormatterSample(ReporterController);
                gridFormatter.HideText(e.GridRow);
            } else if (ReporterBandHelper.IsRsdBand(e.GridRow.Band.Key) && !_showRsds) {
                e.Cancel = true;
            }
        }

        protected override void ExporterCellExported(
            object sender,
            CellExportedEventArgs e) {
            base.ExporterCellExported(sender, e);

            // The base handling runs first. Then RSD bands blank the sample type and QC status
            // cells already written to the worksheet, and other bands strip text from the column
            // at QcTableDefinitions.SampleTypeColumn.
            if (ReporterBandHelper.IsRsdBand(e.GridColumn.Band.Key)) {
                if (e.GridColumn.Index == SampleTableDefinitions.RsdSampleTypeColumn ||
                    e.GridColumn.Index == SampleTableDefinitions.RsdQcStatusColumn) {
                    e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].Value = "";
                }
            } else {
                if (e.GridColumn.Index == QcTableDefinitions.SampleTypeColumn) {
                    RemoveNonReprocessedText(e);
                }
            }
        }
    }
}
