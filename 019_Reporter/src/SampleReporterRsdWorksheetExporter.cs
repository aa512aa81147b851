/*
 * Exports the sample grid to an RSD worksheet in which sample rows are not written themselves;
 * their identifying values are copied into the RSD rows that export after them. Each non-root,
 * non-RSD row fills the fields on export and is then cancelled. Each following RSD row gets those
 * values before it is written, and afterwards its RSD and acquisition time cells go back to the
 * table's RSD placeholders. Header captions lose their last line while headers export, and the
 * saved captions are put back when the next row starts exporting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace Reporter
{
    public class SampleReporterRsdWorksheetExporter : SampleReporterWorksheetExporterBase
    {
        private string _sampleId;
        private DateTime _acquisitionTime;
        private string _datasetFileName;
        private string _methodFileName;
        private string _signedBy;
        private string _approvedBy;
        private string _reviewedBy;
        /// <summary>
        /// Holds each column's caption as it was before its first header export since the last row
        /// export, so later header exports never overwrite it with an already shortened caption.
        /// </summary>
        private readonly Dictionary<UltraGridColumn, string> _originalCaptions = new Dictionary<UltraGridColumn, string>();

        public SampleReporterRsdWorksheetExporter(ReporterController reporterController, bool esEnabled)
            : base(reporterController, esEnabled)
        {
        }

        protected override void FormatRowIndexCell(CellExportingEventArgs e)
        {
            // for rsd worksheet, write all row indexes in black
            e.GridRow.CellAppearance.ForeColor = System.Drawing.Color.Black;
        }

        protected override void ExportFileNames(CellExportingEventArgs e)
        {
            // no short/long file name for rsd worksheet
        }

        protected override void ExporterRowExporting(object sender, RowExportingEventArgs e)
        {
            // Restoring here limits shortened captions to the header rows written just before this
            // row.
            foreach (var pair in _originalCaptions)
                pair.Key.Header.Caption = pair.Value;
            _originalCaptions.Clear();
            if (ReporterBandHelper.IsRsdBand(e.GridRow.Band.Key))
            {
                // Set again for every RSD row from that row's own QC status column, so one row's
                // failure does not carry over to the next.
                RowHasFailedQc = CommonGridControl.RowHasQcFailure(e.GridRow, SampleTableDefinitions.RsdQcStatusColumn);
                new UltraGridFormatterRsd(ReporterController).HideText(e.GridRow);
                // These values come from the latest cancelled sample row, so an RSD row written
                // before any sample row gets nulls and a default time.
                e.GridRow.Cells[SampleTableDefinitions.RsdColumn].Value = _sampleId;
                e.GridRow.Cells[SampleTableDefinitions.RsdAcquisitionTimeColumn].Value =
                    _acquisitionTime.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
                e.GridRow.Cells[SampleTableDefinitions.RsdDatasetFileNameColumn].Value = _datasetFileName;
                e.GridRow.Cells[SampleTableDefinitions.RsdMethodFileNameColumn].Value = _methodFileName;
                if (_esEnabled)
                {
                    e.GridRow.Cells[SampleTableDefinitions.RsdSignedByColumn].Value = _signedBy;
                    e.GridRow.Cells[SampleTableDefinitions.RsdApprovalStatusByColumn].Value = _approvedBy;
                    e.GridRow.Cells[SampleTableDefinitions.RsdReviewedByColumn].Value = _reviewedBy;
                }
            }
            else if (!ReporterBandHelper.IsRootBand(e.GridRow.Band.Key))
            {
                // Each of these cells must hold a non-null value, or ToString throws.
                // DateTime.Parse reads the time with the current culture.
                _sampleId = e.GridRow.Cells[SampleTableDefinitions.SampleIdColumn].Value.ToString();
                _acquisitionTime = DateTime.Parse(e.GridRow.Cells[SampleTableDefinitions.AcquisitionTimeColumn].Value.ToString());
                _datasetFileName = e.GridRow.Cells[SampleTableDefinitions.DatasetFileNameColumn].Value.ToString();
                _methodFileName = e.GridRow.Cells[SampleTableDefinitions.MethodFileNameColumn].Value.ToString();
                if (_esEnabled)
                {
                    _signedBy = e.GridRow.Cells[SampleTableDefinitions.SignedByColumn].Value.ToString();
                    _approvedBy = e.GridRow.Cells[SampleTableDefinitions.ApprovalStatusColumn].Value.ToString();
                    _reviewedBy = e.GridRow.Cells[SampleTableDefinitions.ReviewedByColumn].Value.ToString();
                }
                // Cancelling keeps the sample row off the worksheet; only its captured values go
                // forward.
                e.Cancel = true;
            }
        }

        protected override void ExporterRowExported(object sender, RowExportedEventArgs e)
        {
            // Undoes the copied values once the row is written, so the grid itself still shows the
            // RSD placeholders.
            if (ReporterBandHelper.IsRsdBand(e.GridRow.Band.Key))
            {
                // Rsd export shows RSD as the sample id so remove it from table to avoid confusion
                e.GridRow.Cells[SampleTableDefinitions.RsdColumn].Value = RsdTableBuilder.Rsd;
                // Rsd export doesn't show an RSD acquisition time so remove it from table to avoid confusion
                e.GridRow.Cells[SampleTableDefinitions.RsdAcquisitionTimeColumn].Value = RsdTableBuilder.RsdEmptyAcquisitionTime;
            }
        }

        private static string RemoveCaptionUnits(string headerCaption)
        {
            // Only text after the last newline is dropped: "Area\nunits" becomes "Area", and a
            // caption with no newline is returned unchanged.
            var lastNewlineIndex = headerCaption.LastIndexOf('\n');
            return lastNewlineIndex != -1 ? headerCaption.Remove(lastNewlineIndex) : headerCaption;
        }

        protected override void ExporterHeaderCellExporting(object sender, HeaderCellExportingEventArgs e)
        {
            base.ExporterHeaderCellExporting(sender, e);
            // This runs after the base call and changes the grid column's own caption until the next row exports.
            if (!_originalCaptions.ContainsKey(e.GridHeader.Column))
                _originalCaptions[e.GridHeader.Column] = e.GridHeader.Column.Header.Caption;
            // Each export shortens the caption again, so a caption with two newlines loses one
            // more line each time its header exports before a row restores it.
            e.GridHeader.Column.Header.Caption = RemoveCaptionUnits(e.GridHeader.Column.Header.Caption);
        }

        protected override void ExporterCellExported(object sender, CellExportedEventArgs e)
        {
            base.ExporterCellExported(sender, e);
            // Every exported cell is set to non-italic after the base formatting has run.
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat.Font.Italic = ExcelDefaultableBoolean.False;
            if (ReporterBandHelper.IsRsdBand(e.GridRow.Band.Key)
                && e.GridColumn.Index == SampleTableDefinitions.RsdSampleTypeColumn)
            {
                RemoveNonReprocessedText(e);
            }
        }
    }
}
