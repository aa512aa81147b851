using System;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Office.Interop.Excel;
using static CommonControls.Palette;
using Application = Microsoft.Office.Interop.Excel.Application;
using Chart = Microsoft.Office.Interop.Excel.Chart;
using Point = System.Windows.Point;

namespace CommonControls
{
    /// <summary>
    ///     This code example uses the Excel Primary Interop Assembly (PIA). The Office PIAs must be installed to compile
    ///     this code. To install the Office PIAs, see System Requirements for Visual Studio Tools for Office Projects.
    /// </summary>
    public class MicrosoftGraphExcelExporter
    {
        /// <summary>
        /// Column 1 maps to character 65, 'A', so column n becomes the nth capital letter.
        /// </summary>
        private const int AsciOffset = 64;
        private const int AlphabetMax = 26;
        /// <summary>
        /// 26 * 26 + 26 = 702 columns, the last of which is "ZZ"; three-letter columns are out of
        /// range.
        /// </summary>
        private const int MaxA1Limit = AlphabetMax*AlphabetMax + AlphabetMax;

        /// <summary>
        /// CreateLineChart creates a line chart using the range in the worksheet
        /// </summary>
        /// <param name="worksheet">Where to place the chart</param>
        /// <param name="sheetRowIndex">Number of rows of data</param>
        /// <param name="columnIndex">Number of columns of data</param>
        /// <param name="chartTitle">Which title to use</param>
        protected static void CreateLineChart(Worksheet worksheet, int sheetRowIndex, int columnIndex,
                                              string categoryTitle,
                                              string valueTitle, string chartTitle)
        {
            // The chart is placed 160 across and 40 down, 640 wide and 480 high, in points.
            ChartObject chartObject = (worksheet.ChartObjects(Type.Missing) as ChartObjects).Add(160d, 40d, 640d, 480d);
            Chart chart = chartObject.Chart;
            // The source always starts at A1. For example, columnIndex 3 and sheetRowIndex 10 give
            // "A1:C10".
            Range range = worksheet.Range["A1", ConvertToA1Style(columnIndex) + sheetRowIndex];
            chart.SetSourceData(range);
            chart.ChartType = XlChartType.xlLine;
            // Plotting by columns makes each worksheet column its own series, which is what
            // SetColorsForAllLines later walks.
            chart.ChartWizard(range, Type.Missing, Type.Missing, XlRowCol.xlColumns, Type.Missing,
                              Type.Missing, Type.Missing, Type.Missing,
                              categoryTitle, valueTitle, Type.Missing);

            // The value axis is fixed to the range 0 to 2 rather than scaled to the data.
            Axis axis = chart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
            axis.MaximumScale = 2;
            axis.MinimumScale = 0;
            // With this set to false, the first and last points sit on the plot edges instead of
            // mid-category.
            chart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary).AxisBetweenCategories = false;

            // A range of two rows or fewer gets no chart title.
            if (sheetRowIndex > 2)
            {
                chart.HasTitle = true;
                chart.ChartTitle.Text = chartTitle;
            }

            // This must run after the source data is set, since it colors only the series that
            // already exist.
            SetColorsForAllLines(chart);
        }

        /// <summary>
        /// CreateScatterChart creates a scatter chart using the range in the worksheet
        /// </summary>
        /// <param name="worksheet">Where to place the chart</param>
        /// <param name="range">Where in the worksheet to pull for data</param>
        /// <param name="topLeft">Where to place the chart in the worksheet relative to worksheet cells</param>
        /// <param name="categoryTitle">The title text to use on the WorkBook</param>
        /// <param name="valueTitle">The title text to use on the WorkBook</param>
        /// <param name="chartTitle">The title text to use on the Chart</param>
        /// <param name="chartType">The Scatter chart type to use (sometimes use lines instead of markers)</param>
        /// <param name="size">The size of the Scatter Chart in pixels</param>
        /// <param name="xAxisRange">If used, a range for the XAxis. when null the Series collection XValues are used instead</param>
        private static ChartObject CreateScatterChart(Worksheet worksheet, Range range, Point topLeft,
                                              string categoryTitle, string valueTitle, string chartTitle,
                                              XlChartType chartType, Point size, Range xAxisRange = null)
        {
            // The chart's position and size are taken from Point values, with X as left or width
            // and Y as top or height.
            ChartObject chartObject = (worksheet.ChartObjects(Type.Missing) as ChartObjects).Add(topLeft.X, topLeft.Y,
                                                                                                 size.X, size.Y);
            chartObject.Chart.ChartType = chartType;
            // The false in the seventh position is ChartWizard's HasLegend, so these charts carry
            // no legend.
            chartObject.Chart.ChartWizard(range, Type.Missing, Type.Missing, XlRowCol.xlColumns, Type.Missing,
                                          Type.Missing, false, Type.Missing,
                                          categoryTitle, valueTitle, Type.Missing);
            chartObject.Chart.HasTitle = true;
            chartObject.Chart.ChartTitle.Text = chartTitle;
            SetColorsForAllLines(chartObject.Chart);
            // The type is set again after the wizard and coloring so the requested type is what
            // the chart ends with.
            chartObject.Chart.ChartType = chartType;
            return chartObject;
        }

        /// <summary>
        /// CreateScatterChart creates a scatter chart using the range in the worksheet
        /// </summary>
        /// <param name="worksheet">Where to place the chart</param>
        /// <param name="range">Where in the worksheet to pull for data</param>
        /// <param name="topLeft">Where to place the chart in the worksheet relative to worksheet cells</param>
        /// <param name="categoryTitle">The title text to use on the WorkBook</param>
        /// <param name="valueTitle">The title text to use on the WorkBook</param>
        /// <param name="chartTitle">The title text to use on the Chart</param>
        /// <param name="size">The size of the Scatter Chart in pixels</param>
        protected static void CreateScatterChart(Worksheet worksheet, Range range, Point topLeft,
                                                 string categoryTitle, string valueTitle,
                                                 string chartTitle, Point size)
        {
            CreateScatterChart(worksheet, range, topLeft, categoryTitle, valueTitle, chartTitle, 
                               XlChartType.xlXYScatter, size);
        }

        /// <summary>
        /// CreateScatterLineChart creates a scatter line chart using the range in the worksheet
        /// </summary>
        /// <param name="worksheet">Where to place the chart</param>
        /// <param name="range">Where in the worksheet to pull for data</param>
        /// <param name="topLeft">Where to place the chart in the worksheet relative to worksheet cells</param>
        /// <param name="categoryTitle">The title text to use on the WorkBook</param>
        /// <param name="valueTitle">The title text to use on the WorkBook</param>
        /// <param name="size">The size of the Scatter Chart in pixels</param>
        // ReSharper disable once UnusedMember.Local
        protected static ChartObject CreateScatterLineChart(Worksheet worksheet, Range range, Point topLeft,
                                                 string categoryTitle, string valueTitle,
                                                 Point size)
        {
            // The chart title is set to an empty string.
            return CreateScatterChart(worksheet, range, topLeft, categoryTitle, valueTitle, "",
                               XlChartType.xlXYScatterLinesNoMarkers, size);
        }

        /// <summary>
        /// CreateClusteredColumnChart creates a clustered column chart using the range in the worksheet
        /// </summary>
        /// <param name="worksheet">Where to place the chart</param>
        /// <param name="range">Where in the worksheet to pull for data</param>
        /// <param name="topLeft">Where to place the chart in the worksheet relative to worksheet cells</param>
        /// <param name="categoryTitle">The title text to use on the WorkBook</param>
        /// <param name="valueTitle">The title text to use on the WorkBook</param>
        /// <param name="size">The size of the Scatter Chart in pixels</param>
        // ReSharper disable once UnusedMember.Local
        protected static ChartObject CreateClusteredColumnChart(Worksheet worksheet, Range range, Point topLeft,
                                                 string categoryTitle, string valueTitle,
                                                 Point size)
        {
            // The clustered column chart is built through the scatter path.
            return CreateScatterChart(worksheet, range, topLeft, categoryTitle, valueTitle, "",
                               XlChartType.xlColumnClustered, size);
        }

        // createRange creates a range
        public static Range CreateRange(Worksheet worksheet, string columnStart, int columnEnd, int rowEnd)
        {
            // columnStart is a full cell reference. For example, ("B2", 4, 20) gives "B2:D20".
            return worksheet.Range[columnStart, ConvertToA1Style(columnEnd) + rowEnd];
        }

        /// <summary>
        /// createChartLineStyles create line styles
        /// </summary>
        /// <param name="chart">chart on which to create styles</param>
        private static void SetColorsForAllLines(Chart chart)
        {
            // Series indices are 1-based, matching GetColor, which wraps after the palette's ten
            // colors.
            SeriesCollection lines = chart.SeriesCollection(Type.Missing);
            for (int lineIndex = 1; lineIndex <= lines.Count; lineIndex++)
            {
                // Border.Color expects an OLE color value, not a System.Drawing.Color.
                lines.Item(lineIndex).Border.Color = System.Drawing.ColorTranslator.ToOle(GetColor(lineIndex));
            }
        }

        /// <summary>
        /// Converts column number into Excel A1 style
        /// A1 style uses single alphabet originally then from AA to ZZ
        /// </summary>
        /// <param name="columnCount">number of columns</param>
        /// <returns>character representation of first and if needed second character</returns>
        private static string ConvertToA1Style(int columnCount)
        {
            // Any count above 702 is rejected.
            if (columnCount > MaxA1Limit)
            {
                throw new ArgumentOutOfRangeException();
            }
            string firstChar = "";
            // Each pass removes 26 and moves the first letter one step along. For example, 28
            // becomes "AB", 52 becomes "AZ" and 702 becomes "ZZ".
            for (int index = 1; columnCount > AlphabetMax; index++)
            {
                firstChar = ColumnA1Style(index);
                columnCount = columnCount - AlphabetMax;
            }

            return firstChar + ColumnA1Style(columnCount);
        }

        /// <summary>
        /// Converts single column number into Excel A1 style
        /// </summary>
        /// <param name="columnCount">number of columns</param>
        /// <returns>character representation</returns>
        private static string ColumnA1Style(int columnCount)
        {
            // Only values 1 to 26 give the letters 'A' to 'Z'.
            return ((char) (AsciOffset + columnCount)).ToString();
        }

        /// <summary>
        /// cleanupExcel cleans up
        /// manually march through all relevant Excel COM wrappers, including Workbooks, Worksheets, and all Ranges
        /// </summary>
        /// <param name="excelApp">Excel application</param>
        protected static void CleanupExcel(Application excelApp)
        {
            // Only the application wrapper is released here. The forced collection lets other
            // wrappers that are no longer referenced be reclaimed.
            if (excelApp != null)
            {
                Marshal.ReleaseComObject(excelApp);
                GC.Collect();
            }
        }
    }
}
