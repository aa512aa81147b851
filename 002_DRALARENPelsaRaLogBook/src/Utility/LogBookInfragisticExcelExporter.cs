/*
 * Writes log book data for one or more modes into an Infragistics workbook and saves it. Each
 * ExportModeData call adds one worksheet named after the mode's title and stacks that mode's
 * sections on it one after another: a method-name row, a column-header row, then one row per
 * performance check. The header and data writers share a running row index passed by ref and must
 * lay out columns in the same order (analytes, then conditions, then diagnostics) so values line
 * up under their headers. Save picks the file format from the extension.
 */
using System;
using System.Drawing;
using System.Linq;
using Infragistics.Documents.Excel;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Properties;
using DRALAREN.PelsaRa.LogBook.ViewModels;

namespace DRALAREN.PelsaRa.LogBook.Utility
{
    internal class LogBookInfragisticExcelExporter : LogBookExporter
    {
        private Workbook _workBook;

        public LogBookInfragisticExcelExporter()
        {
            _workBook = new Workbook();
            // Defaults to the .xlsx format; Save may switch to the older binary format just before
            // writing.
            _workBook.SetCurrentFormat(WorkbookFormat.Excel2007);
        }

        public override void ExportModeData(LogBookModeViewModel modeViewModel)
        {
            var dataSheet = _workBook.Worksheets.Add(modeViewModel.Title);
            // Shared by all sections, so each section starts on the row after the previous
            // section's last data row.
            int nextRow = 0;
            foreach (var sectionViewModel in modeViewModel.Sections)
            {
                PrepareDataSheetHeader(dataSheet, sectionViewModel, ref nextRow);
                ExportData(dataSheet, sectionViewModel, ref nextRow);
            }
        }

        public override void Save(string fileName)
        {
            // Any name not ending in ".xlsx", for example "log.xls", is saved in the Excel 97-2003
            // format; the comparison is case-sensitive.
            if (!fileName.EndsWith(".xlsx"))
            {
                _workBook.SetCurrentFormat(WorkbookFormat.Excel97To2003);
            }

            _workBook.Save(fileName);
        }

        public override void Dispose()
        {
            // Only drops the workbook reference, so the exporter is not usable for further exports
            // or saves afterwards.
            _workBook = null;
        }

        private void PrepareDataSheetHeader(Worksheet dataSheet, LogBookSectionViewModel sectionViewModel, ref int nextRow)
        {
            #region doc

            // row 1
            // Method name
            
            // row 2
            // "Sample ID, "Acquisition time", {assay name #1} ... {assay name #N}
            //     TABLE 1      |    TABLE 2      |    TABLE 3    |    TABL 4
                                                                          
            // row 3 ... M
            // PC data #1
            //   :
            // PC data #M
            
            // row M + 1
            // Method name
            
            // row M + 2
            // next table
            
            #endregion

            dataSheet.Rows[nextRow++].Cells[0].Value = sectionViewModel.Method;
            // The header row index is not advanced until the end of the method; column 0 stays
            // empty here and holds the sequence number in the data rows.
            dataSheet.Rows[nextRow].Cells[1].Value = Resources.SampleId;
            dataSheet.Rows[nextRow].Cells[2].Value = Resources.AcquisitionTime;

            // Analyte headers start after the fixed columns, in the same order ExportData later
            // writes their values.
            int columnIndex = 3;
            foreach (var analyte in sectionViewModel.AnalytesViewModel.Columns)
            {
                dataSheet.Rows[nextRow].Cells[columnIndex++].Value = analyte.Header; // column header of assay (analyte) table
            }

            // column header of conditions table
            foreach (var condition in sectionViewModel.ConditionsViewModel.Columns)
            {
                // in lab, the condition spans standard, kinetic energy and DRC modes
                if (sectionViewModel.ModeViewModel.Mode == PerformanceCheckMode.Lab)
                {
                    // In Lab mode each condition takes three header cells with the same text,
                    // merged into one region; ExportData fills the three cells below with one
                    // value each.
                    dataSheet.Rows[nextRow].Cells[columnIndex++].Value = condition.Header;
                    dataSheet.Rows[nextRow].Cells[columnIndex++].Value = condition.Header;
                    dataSheet.Rows[nextRow].Cells[columnIndex++].Value = condition.Header;
                    dataSheet.MergedCellsRegions.Add(nextRow, columnIndex - 3, nextRow, columnIndex - 1);
                }
                else
                {
                    dataSheet.Rows[nextRow].Cells[columnIndex++].Value = condition.Header;
                }
            }

            // column header of diagnotics table
            foreach (var diagnosis in sectionViewModel.DiagonosticsViewModel.Columns)
            {
                dataSheet.Rows[nextRow].Cells[columnIndex++].Value = diagnosis.Header;
            }
            
            ++nextRow;
        }
        
        private void ExportData(Worksheet dataSheet, LogBookSectionViewModel sectionViewModel, ref int nextRow)
        {
            // export analysis, condition, diagnosis data
            var pcs = sectionViewModel.PerformanceChecksView.Cast<PerformanceCheckViewModel>().ToList();
            for (int rowIndex = 0; rowIndex < pcs.Count; ++rowIndex)
            {
                int columnIndex = 0;
                var performanceCheck = pcs[rowIndex].PerformanceCheck;
                // Failed checks are marked by setting the whole row's font to red.
                if (!performanceCheck.IsPassed)
                {
                    dataSheet.Rows[nextRow].CellFormat.Font.ColorInfo = new WorkbookColorInfo(Color.Red);
                }

                // Writes a 1-based sequence number, so the third check in the view gets 3.
                dataSheet.Rows[nextRow].Cells[columnIndex++].Value = rowIndex + 1;
                dataSheet.Rows[nextRow].Cells[columnIndex++].Value = performanceCheck.SampleId;
                // The "G" pattern gives the short date plus long time of the current culture.
                dataSheet.Rows[nextRow].Cells[columnIndex++].Value = performanceCheck.AcquisitionTime.ToString("G");

                // column data of analytes table
                foreach (var analyte in sectionViewModel.AnalytesViewModel.Columns)
                {
                    // A null result leaves the cell blank, but the column index still advances so
                    // later values stay under their headers.
                    AnalysisResult an = performanceCheck.AnalysisResults[analyte.Name];
                    if (an != null)
                    {
                        dataSheet.Rows[nextRow].Cells[columnIndex].Value = an.Value;
                    }

                    ++columnIndex;
                }

                // column data of conditions table
                foreach (var condition in sectionViewModel.ConditionsViewModel.Columns)
                {
                    Condition cn = performanceCheck.Conditions[condition.Name];
                    if (cn != null)
                    {
                        // get condition value by mode
                        int index = (int)sectionViewModel.ModeViewModel.Mode;
                        if (index < cn.Value.Length)
                        {
                            dataSheet.Rows[nextRow].Cells[columnIndex].Value = cn.Value[index];
                        }
                        else // merged header, export for all three modes.
                        {
                            dataSheet.Rows[nextRow].Cells[columnIndex].Value = cn.Value[0];
                            dataSheet.Rows[nextRow].Cells[++columnIndex].Value = cn.Value[1];
                            dataSheet.Rows[nextRow].Cells[++columnIndex].Value = cn.Value[2];
                        }
                    }

                    ++columnIndex;
                }

                // column data of diagonsis table
                foreach (var diagnostic in sectionViewModel.DiagonosticsViewModel.Columns)
                {
                    // Diagnostic values are written as whatever object they hold, with the same
                    // blank-cell rule as analytes.
                    Diagnostic di = performanceCheck.Diagnostics[diagnostic.Name];
                    if (di != null)
                    {
                        dataSheet.Rows[nextRow].Cells[columnIndex].Value = di.Value;
                    }

                    ++columnIndex;
                }

                ++nextRow;
            }
        }
    }
}
