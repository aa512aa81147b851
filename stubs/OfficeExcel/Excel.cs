// Stand-in for Microsoft.Office.Interop.Excel, at compile level: the Excel automation interfaces and enums
// that the exporters call. `new Application()` creates Excel through COM, so it works only where Excel is
// registered (ExcelHelper picks these exporters only then).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        Workbooks Workbooks { get; }

        void Quit();
    }

    [ComImport, Guid("00024500-0000-0000-C000-000000000046")]
    public class ApplicationClass
    {
    }

    public interface Workbooks
    {
        /// <summary>
        /// Only the file name is taken here; the interop Workbooks.Open also takes optional
        /// arguments such as ReadOnly and Password.
        /// </summary>
        Workbook Open(string Filename);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }

        WorkbookColors Colors { get; }

        void Save();

        /// <summary>
        /// The interop Close takes optional SaveChanges, Filename and RouteWorkbook arguments; here
        /// it takes none.
        /// </summary>
        void Close();
    }

    public interface WorkbookColors
    {
        dynamic this[object Index] { get; set; }
    }

    public interface Sheets
    {
        dynamic this[object Index] { get; }
    }

    public interface Worksheet
    {
        string Name { get; set; }

        Range Cells { get; }

        Range Range { get; }

        object ChartObjects(object Index);
    }

    public interface Range
    {
        dynamic this[object RowIndex, object ColumnIndex] { get; set; }

        object NumberFormat { get; set; }

        object Value2 { get; set; }
    }

    public interface ChartObjects
    {
        ChartObject Add(double Left, double Top, double Width, double Height);
    }

    public interface ChartObject
    {
        Chart Chart { get; }
    }

    public interface Chart
    {
        XlChartType ChartType { get; set; }

        bool HasTitle { get; set; }

        ChartTitle ChartTitle { get; }

        void SetSourceData(Range Source);

        void ChartWizard(object Source, object Gallery, object Format, object PlotBy, object CategoryLabels, object SeriesLabels,
            object HasLegend, object Title, object CategoryTitle, object ValueTitle, object ExtraTitle);

        Axis Axes(object Type, XlAxisGroup AxisGroup);

        SeriesCollection SeriesCollection(object Index);
    }

    public interface ChartTitle
    {
        string Text { get; set; }
    }

    public interface Axis
    {
        double MaximumScale { get; set; }

        double MinimumScale { get; set; }

        bool AxisBetweenCategories { get; set; }
    }

    public interface SeriesCollection
    {
        int Count { get; }

        Series Item(object Index);
    }

    public interface Series
    {
        Border Border { get; }
    }

    public interface Border
    {
        object Color { get; set; }
    }

    public enum XlChartType
    {
        xlColumnClustered = 51,
        xlLine = 4,
        xlXYScatter = -4169,
        xlXYScatterLinesNoMarkers = 75
    }

    public enum XlRowCol
    {
        xlColumns = 2,
        xlRows = 1
    }

    public enum XlAxisType
    {
        xlCategory = 1,
        xlValue = 2
    }

    public enum XlAxisGroup
    {
        xlPrimary = 1,
        xlSecondary = 2
    }
}
