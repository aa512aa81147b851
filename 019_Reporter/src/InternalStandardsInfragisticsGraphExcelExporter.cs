/*
 * Writes the internal standards recovery table and its chart image into an existing workbook file.
 * Export loads the file and fills the internal standards sheet with a header row of analyte names,
 * followed by one row per sample prefixed by its row index. It embeds the chart image from the
 * stream only when the table has columns. It then sets the top-left header and saves back over the
 * same file.
 */
using System.Linq;

namespace Reporter
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using CommonControls;
    using Infragistics.Documents.Excel;

    public class InternalStandardsInfragisticsGraphExcelExporter : IInternalStandadsGraphExcelExporter, IGraphExcelExporter
    {
        public void Export(DataTable graphTable, List<int> internalStandardsRowIndices, MemoryStream memoryStream, string xlsFilename)
        {
            Workbook workbook = Workbook.Load(xlsFilename);
            Worksheet worksheet = workbook.Worksheets[Strings.InternalStandards];

            TransferDataToSheet(worksheet, graphTable, internalStandardsRowIndices);
            if (graphTable.Columns.Count > 0)
            {
                RenderGraphToSheet(memoryStream, worksheet);
            }

            worksheet.Rows[0].Cells[0].Value = Strings.RowIndexNumber;
            workbook.Save(xlsFilename);
        }

        private static void TransferDataToSheet(Worksheet worksheet, DataTable table, List<int> internalStandardsRowIndices)
        {
            int iColumn;
            for (iColumn = 0; iColumn < table.Columns.Count; iColumn++)
            {
                // Column 0 is reserved for row indices, so the analyte headers start at column 1.
                worksheet.Rows[0].Cells[iColumn + 1].Value = TooltipLabelRenderer.ParseAnalyteAndMass(table.Columns[iColumn].ColumnName);
            }
            var iData = 0;  
            var iSheetRow = 1;
            while (iData < table.Rows.Count)
            {
                // internalStandardsRowIndices must have one entry for each table row, in the same
                // order as the rows.
                worksheet.Rows[iSheetRow].Cells[0].Value = internalStandardsRowIndices[iData];
                for (var jSheetColumn = 1; jSheetColumn <= table.Rows[iData].ItemArray.Length; jSheetColumn++)
                {
                    worksheet.Rows[iSheetRow].Cells[jSheetColumn].Value =
                        FormatValue(worksheet, iSheetRow, table.Rows[iData].ItemArray[jSheetColumn - 1], jSheetColumn);
                    worksheet.Rows[iSheetRow].Cells[jSheetColumn].CellFormat.FormatString =
                        ExcelFormatter.ExportedRsdsCellFormat;
                }
                iData++;
                iSheetRow++;
            }
        }

        private static object FormatValue(Worksheet worksheet, int sheetRowIndex, object value, int columnIndex)
        {
            if (value is double)
            {
                if (double.IsNaN((double) value))
                {
                    return worksheet.Rows[sheetRowIndex].Cells[columnIndex].Value = "";
                }

                // Values are stored scaled by 1/100, so a recovery of 95.5 becomes 0.955; NaN
                // becomes an empty string.
                return worksheet.Rows[sheetRowIndex].Cells[columnIndex].Value = (double)value / 100;
            }
            return value;
        }

        private static void RenderGraphToSheet(MemoryStream memoryStream, Worksheet worksheet)
        {
            var image = System.Drawing.Image.FromStream(memoryStream);
            var aspectRatio = (float)image.Height / (float)image.Width;

            // The image is anchored at row 3, column 3 and may extend at most to the right edge of
            // column 255.
            WorksheetCell upperLeftEdge = worksheet.Rows[3].Cells[3];
            WorksheetCell rightEdgeCell = worksheet.Rows[3].Cells[255];
            var pointFUpperLeftEdge = upperLeftEdge.GetBoundsInTwips().Location;
            var rightEdge = rightEdgeCell.GetBoundsInTwips().Right;
            var imageWidth = rightEdge - pointFUpperLeftEdge.X;
            // Pixels divided by dots per inch give inches, and inches times 1440 give twips; a
            // 960-pixel image at 96 dpi is 10 inches, or 14400 twips.
            var imageWidthInTwips = (int)(image.Width / image.HorizontalResolution * 1440f);
            imageWidth = Math.Min(imageWidth, imageWidthInTwips);
            // Height follows the image's aspect ratio, so an 800 × 600 image drawn 12000 twips
            // wide is 9000 twips tall.
            var imageHeight = (int)(imageWidth * aspectRatio);
            var rectangle = new Rectangle(pointFUpperLeftEdge, new Size(imageWidth, imageHeight));
            var worksheetImage = new WorksheetImage(image);
            worksheetImage.SetBoundsInTwips(worksheet, rectangle);
            worksheet.Shapes.Add(worksheetImage);
        }
    }
}
