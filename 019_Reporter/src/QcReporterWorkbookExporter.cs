/*
 * Adds one worksheet per QC grid to a workbook and fills it through a single worksheet exporter,
 * which the constructor builds once. If the workbook already has a sheet with that name,
 * SaveWorksheet returns at once, so an existing sheet is never overwritten or duplicated.
 */
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinGrid;

namespace Reporter
{
    public class QcReporterWorkbookExporter
    {
        private readonly Workbook _workbook;
        private readonly QcReporterWorksheetExporter _qcReporterWorksheetExporter;

        public QcReporterWorkbookExporter(Workbook workbook, ReporterController reporterController, QcColumnWidths qcColumnWidths, bool esEnabled)
        {
            _workbook = workbook;
            _qcReporterWorksheetExporter = new QcReporterWorksheetExporter(reporterController, qcColumnWidths, esEnabled);
        }

        public void SaveWorksheet(UltraGrid qcGrid, string worksheetName)
        {
            if (_workbook.Worksheets.Exists(worksheetName)) return;
            var worksheet = _workbook.Worksheets.Add(worksheetName);
            _qcReporterWorksheetExporter.Export(qcGrid, worksheet);
        }
    }
}
