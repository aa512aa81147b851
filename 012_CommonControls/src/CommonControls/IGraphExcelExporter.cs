namespace CommonControls
{
    /// <summary>
    /// Marks the graph exporters that ExcelHelper.GetExcelExporterType chooses between.
    /// </summary>
    public interface IGraphExcelExporter
    {
    }
}
