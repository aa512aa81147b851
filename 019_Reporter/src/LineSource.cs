/*
 * Keeps two tables with the same rows and columns. Data holds each sample's recovery per analyte
 * for the line chart, and Tooltip holds the matching GraphToolTipData, so one row and column index
 * addresses both. Every method changes both tables together to keep them aligned.
 */
namespace Reporter
{
    using System.Data;
    using System.Linq;

    public class LineSource
    {
        private const string LineChartName = "LineChart IS";
        private const string LineChartTooltipName = "LineChartIntensities IS";

        public DataTable Data { get; private set; }
        public DataTable Tooltip { get; private set; }

        public LineSource()
        {
            Data = new DataTable(LineChartName);
            Tooltip = new DataTable(LineChartTooltipName);
        }

        public void AddRow()
        {
            Data.Rows.Add();
            Tooltip.Rows.Add();
        }

        public void RemoveFirstSample()
        {
            // Both first rows are removed together so that the row indices of the two tables stay
            // aligned.
            Data.Rows[0].Delete();
            Tooltip.Rows[0].Delete();
        }

        public void AddColumn(string analyteName)
        {
            Data.Columns.Add(analyteName, typeof (double));
            Tooltip.Columns.Add(analyteName, typeof (GraphToolTipData));
        }

        public void InsertData(int row, int column, double? recovery, double intensity, string sampleId, int sampleRowIndex)
        {
            InsertDataIntoCell(Data.Rows[row], column, recovery);
            InsertDataIntoCell(Tooltip.Rows[row], column, new GraphToolTipData
            {
                Intensity = intensity,
                SampleId = sampleId,
                SampleRowIndex = sampleRowIndex
            });
        }

        private static void InsertDataIntoCell(DataRow row, int column, object value)
        {
            // Copies the whole row, replaces one cell and writes the row back through ItemArray.
            var rowList = row.ItemArray.ToList();
            rowList[column] = value;
            row.ItemArray = rowList.ToArray();
        }

        public void RemoveColumn(string columnName)
        {
            Data.Columns.Remove(columnName);
            Tooltip.Columns.Remove(columnName);
        }

        public bool HasOneValidPoint()
        {
            // Returns true when at least one cell of Data holds a value, not only when exactly one
            // does.
            return Data.Rows.Cast<DataRow>().Any(row => row.ItemArray.Any(item => item != null && item != System.DBNull.Value));
        }
    }
}
