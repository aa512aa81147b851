/*
 * Fills an existing internal-standards worksheet in an Excel workbook through Office interop and
 * adds a line chart over it. Export opens the file and resets its palette, then
 * TransferDataToSheet writes column headers in row 1 and one row per table row from row 2. It
 * hands back, through its ref arguments, the last row and column written, and the chart is sized
 * from those. The workbook is then saved in place, and CleanupExcel runs on both the success and
 * the failure path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CommonControls;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace Reporter
{
    public interface IInternalStandadsGraphExcelExporter : IGraphExcelExporter
    {
        void Export( DataTable graphTable, List<int> internalStandardsRowIndices, MemoryStream memoryStream, string xlsFilename );
    }
    public class InternalStandardsMicrosoftGraphExcelExporter : MicrosoftGraphExcelExporter, IInternalStandadsGraphExcelExporter
    {
        public void Export( DataTable graphTable, List<int> internalStandardsRowIndices, MemoryStream memoryStream, string xlsFilename )
        {
            var excel = new Application();
            try
            {
                var workbook = excel.Workbooks.Open( xlsFilename );
                Palette.SetColorsToDefaultPalette( workbook );

                // The workbook must already contain a sheet with this name; if it does not, the
                // indexer throws, and the catch cleans up and rethrows.
                Worksheet graphSheet = workbook.Worksheets[Strings.InternalStandards];
                graphSheet.Name = Strings.InternalStandards;
                int sheetRowIndex = 2;
                int columnIndex = 2;
                TransferDataToSheet( graphSheet, graphTable, internalStandardsRowIndices, ref sheetRowIndex, ref columnIndex );
                // With no columns there is nothing to plot, so the chart is skipped but the
                // workbook is still saved.
                if( graphTable.Columns.Count > 0 )
                    CreateLineChart( graphSheet, sheetRowIndex, columnIndex, Strings.RowIndexNumber, Strings.PercentRecovery, Strings.InternalStandards );
                
                // A1 is written separately because the header loop only fills row 1 from column B
                // onward, while column A holds the row indices.
                graphSheet.Cells[1, 1] = Strings.RowIndexNumber;

                workbook.Save();
                workbook.Close();
                excel.Quit();
            }
            catch( Exception e )
            {
                CleanupExcel( excel );
                throw e;
            }
            CleanupExcel( excel );
        }
        /// <summary>
        /// For 3 columns and 4 rows, headers go to B1:D1 and data to rows 2 to 5, and the method
        /// leaves sheetRowIndex at 5 and columnIndex at 4. internalStandardsRowIndices needs at
        /// least one entry per table row.
        /// </summary>
        private static void TransferDataToSheet( Worksheet worksheet, DataTable table, List<int> internalStandardsRowIndices, ref int sheetRowIndex, ref int columnIndex )
        {
            // add column names
            for( columnIndex = 0; columnIndex < table.Columns.Count; ++columnIndex )
                worksheet.Cells[1, columnIndex + 2] = TooltipLabelRenderer.ParseAnalyteAndMass( table.Columns[columnIndex].ColumnName );

            sheetRowIndex = 2;
            // add the data
            for( int rowIndex = 0; rowIndex < table.Rows.Count; ++rowIndex )
            {
                // add the row index
                worksheet.Cells[sheetRowIndex, 1] = internalStandardsRowIndices[rowIndex];

                for( int index = 0; index < table.Rows[rowIndex].ItemArray.Length; ++index )
                {
                    worksheet.Cells[sheetRowIndex, index + 2] = FormatValue( worksheet, sheetRowIndex, table.Rows[rowIndex].ItemArray[index], index + 2 );

                    Range cell = worksheet.Cells[sheetRowIndex, index + 2];
                    cell.NumberFormat = ExcelFormatter.ExportedRsdsCellFormat;
                }
                ++sheetRowIndex;
            }
            // we went one too many sheetRowIndex in this loop so correct that here
            --sheetRowIndex;
            ++columnIndex;
        }
        /// <summary>
        /// Doubles are divided by 100, so 85.0 becomes 0.85, and NaN becomes an empty cell. The
        /// value is written to the cell here and also returned, so the caller stores the same value
        /// again; other types pass through unchanged.
        /// </summary>
        private static object FormatValue( Worksheet worksheet, int sheetRowIndex, object value, int columnIndex )
        {
            if ( value is double )
            {
                if ( double.IsNaN( (double)value ) )
                    return worksheet.Cells[sheetRowIndex, columnIndex] = "";
                else
                    return worksheet.Cells[sheetRowIndex, columnIndex] = ( (double)value / 100.0 );
            }

            return value;
        }
    }
}
