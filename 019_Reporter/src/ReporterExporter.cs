/*
 * Writes the reporter's grids and chart to one Excel file and reports failure as a message string
 * instead of throwing. ExportData first builds a workbook holding the four sample pages, a graph
 * sheet and the QC sheet, and saves it. Only after that does it hand the same file name, the chart
 * image and its line data to the internal standards graph exporter. The sample pages are made by
 * switching the shared ReporterControl to each table type and exporting the same sample grid. The
 * table type that was selected when the exporter was built is put back afterwards.
 */
using System;
using System.Data;
using System.IO;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinGrid;
using CommonControls;
using System.Drawing.Imaging;

namespace Reporter
{
    internal class ReporterExporter : ExcelExporter
    {
        private readonly IInternalStandadsGraphExcelExporter _internalStandadsGraphExcelExporter;
        private readonly UltraGrid _sampleGrid;
        private readonly UltraGrid _qcGrid;
        private readonly UltraChart _ultraChart;
        private readonly bool _showRsds;
        private readonly ReporterControl _reporterControl;
        private readonly ReporterController _reporterController;
        private readonly SampleReporterTableType _originalSampleReporterTableType;
        private QcColumnWidths _qcColumnWidths;
        private readonly bool _esEnabled;

        public ReporterExporter(ReporterController reporterController, ReporterControl reporterControl, UltraGrid sampleGrid, UltraGrid qcGrid, UltraChart ultraChart, 
                                bool showRsds, QcColumnWidths qcColumnWidths, bool esEnabled)
        {
            _esEnabled = esEnabled;
            _reporterController = reporterController;
            // One of two exporter types is chosen by ExcelHelper and created by reflection. Both
            // are used only through the IInternalStandadsGraphExcelExporter interface.
            _internalStandadsGraphExcelExporter = (IInternalStandadsGraphExcelExporter)Activator.CreateInstance(ExcelHelper.GetExcelExporterType(typeof(InternalStandardsInfragisticsGraphExcelExporter), typeof(InternalStandardsMicrosoftGraphExcelExporter)));
            _reporterControl = reporterControl;
            _sampleGrid = sampleGrid;
            _qcGrid = qcGrid;
            _ultraChart = ultraChart;
            _showRsds = showRsds;
            // Captured at construction so ExportGrid can return the control to this table after it
            // has paged through all four types.
            _originalSampleReporterTableType = _reporterController.SelectedTableType;
            _qcColumnWidths = qcColumnWidths;
        }

        public string ExportData(string fileName)
        {
            string message = "";
            StartProgressbar();
            try
            {
                ExportGrids(fileName);
                ExportGraph(fileName);
            }
            catch (InvalidCastException)
            {
                // An InvalidCastException anywhere in the export is reported with a fixed message.
                // Every other exception passes on its own text.
                message = Strings.ExportErrorMultipleOfficeVersions;
            }
            catch (Exception e)
            {               
                message = e.Message;
            }
            // Both exception paths are caught above, so this runs after both a successful and a
            // failed export.
            ShutdownProgressbar();

            // An empty string means both the grids and the graph were exported.
            return message;
        }

        private void ExportGrids(string fileName)
        {            
            // The workbook always starts in the 2007 macro-enabled format, and SaveWorkbook may
            // change it just before saving.
            var workbook = new Workbook(Infragistics.Documents.Excel.WorkbookFormat.Excel2007MacroEnabled);
            ExportGrid(workbook);
            ExportQcGrid(workbook);
            SaveWorkbook(workbook, fileName);
        }

        private void SaveWorkbook(Workbook workbook, string xlsFilename)
        {
            const Infragistics.Documents.Excel.WorkbookFormat excel97 = WorkbookFormat.Excel97To2003;

            // Only a lowercase .xls suffix switches to the 97 to 2003 format. Any other name,
            // including .XLS, keeps the format the workbook was created with.
            if (xlsFilename.EndsWith(".xls"))
            {
                workbook.SetCurrentFormat(excel97);
            }

            workbook.Save(xlsFilename);
        }

        private void ExportGrid(Workbook workbook)
        {            
            var workbookWorksheetCreator 
                = new SampleReporterWorkbookExporter(workbook, _showRsds, _reporterController, _esEnabled);
            // The order of these calls sets the order of the worksheets. The unfactored
            // concentrations page reuses the concentrations RSD sheet name for its RSD worksheet.
            ExportPage(workbookWorksheetCreator, SampleReporterTableType.Intensities, Strings.RawIntensities, Strings.RawIntensitiesRsds);
            ExportPage(workbookWorksheetCreator, SampleReporterTableType.NetIntensities, Strings.NetIntensities, Strings.NetIntensitiesRsds);
            ExportPage(workbookWorksheetCreator, SampleReporterTableType.Concentrations, Strings.Concentrations, Strings.ConcentrationsRsds);
            ExportPage(workbookWorksheetCreator, SampleReporterTableType.UnfactoredConcentrations, Strings.UnfactoredConcentrations, Strings.ConcentrationsRsds);
            _reporterControl.SwitchTables(_originalSampleReporterTableType); 
            // Added after all sample pages and before ExportQcGrid, so it follows them in the
            // workbook.
            workbookWorksheetCreator.AddGraphWorksheet();
        }

        private void ExportPage(SampleReporterWorkbookExporter sampleReporterWorkbookExporter, SampleReporterTableType type, 
                                string worksheetName, string rsdWorksheetName)
        {
            // The switch must come first, because SaveWorksheets reads whatever table the sample
            // grid is showing at that moment.
            _reporterControl.SwitchTables(type);
            sampleReporterWorkbookExporter.SaveWorksheets(_sampleGrid, worksheetName, rsdWorksheetName, type);
        }


        private void ExportQcGrid(Workbook workbook)
        {
            var workbookWorksheetCreator
                = new QcReporterWorkbookExporter(workbook, _reporterController, _qcColumnWidths, _esEnabled);
            workbookWorksheetCreator.SaveWorksheet(_qcGrid, Strings.Qc);
        }

        private void ExportGraph(string xlsFilename)
        {           
            var streamWithImage = new MemoryStream();

            // The chart is rendered as a JPEG into memory. The file written earlier receives only
            // this image and the chart's line table, not the live chart.
            _ultraChart.SaveTo(streamWithImage, ImageFormat.Jpeg);
            var lineData = (DataTable)_ultraChart.ScatterLineChart.LineData.DataSource;
            _internalStandadsGraphExcelExporter.Export(lineData, _reporterController.InternalStandardsLineRowIndices, streamWithImage, xlsFilename);
        }


    }
}
