/*
 * Writes the sample reporter grid to an Excel workbook as two worksheets, one from the main sample
 * exporter and one from the RSD exporter. The constructor builds both exporters once, with the
 * same controller and esEnabled flag; only the main one receives showRsds. SaveWorksheets stores
 * the table type on the main exporter and then exports both sheets from the same grid, and
 * AddGraphWorksheet adds a separate empty sheet.
 */
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinGrid;

namespace Reporter {
    public class SampleReporterWorkbookExporter {
        private readonly SampleReporterWorksheetExporter _sampleReporterWorksheetExporter;
        private readonly SampleReporterRsdWorksheetExporter _sampleReporterRsdWorksheetExporter;
        private readonly Workbook _workbook;

        public SampleReporterWorkbookExporter(Workbook workbook, 
                                              bool showRsds,
                                              ReporterController reporterController,
                                              bool esEnabled) {
            _workbook = workbook;
            _sampleReporterWorksheetExporter = new SampleReporterWorksheetExporter(showRsds, reporterController, esEnabled);
            _sampleReporterRsdWorksheetExporter = new SampleReporterRsdWorksheetExporter(reporterController, esEnabled);
        }

        public void SaveWorksheets(UltraGrid ultraGrid, 
                                   string worksheetName, 
                                   string rsdWorksheetName,
                                   SampleReporterTableType tableType) {
            // TableType must be set before export because GetFormatString reads it for each
            // exported cell; only the main exporter receives it here.
            _sampleReporterWorksheetExporter.TableType = tableType;
            AddNewWorksheet(ultraGrid, _sampleReporterWorksheetExporter, worksheetName);
            AddNewWorksheet(ultraGrid, _sampleReporterRsdWorksheetExporter, rsdWorksheetName);
        }

        public void AddGraphWorksheet() {
            _workbook.Worksheets.Add(Strings.InternalStandards);
        }

        private void AddNewWorksheet(UltraGrid ultraGrid, SampleReporterWorksheetExporterBase sampleReporterWorksheetExporter, string worksheetname) {
            // If a worksheet with this name already exists, nothing is added or exported, so a
            // second SaveWorksheets call with the same names leaves the workbook as it was.
            if (_workbook.Worksheets.Exists(worksheetname)) return;

            var newWorksheet = _workbook.Worksheets.Add(worksheetname);
            sampleReporterWorksheetExporter.Export(ultraGrid, newWorksheet);
        }
    }
}
