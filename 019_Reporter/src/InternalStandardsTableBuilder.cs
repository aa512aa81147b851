/*
 * Builds the chart data for internal standards recoveries over a sliding window of samples. AddRow
 * opens a row for each sample and drops the oldest row once the row counter reports its maximum.
 * AddIntensity then fills that row with each analyte's recovery, which is its intensity as a
 * percentage of the intensity seen in the latest blank. Blank intensities serve as normalization
 * factors until the next blank or reprocessed original sample, and analytes without a factor are
 * skipped. A parallel scatter table holds one row per sample, whose Y is set to 200 when the
 * recovery check finds the shutdown value.
 */
namespace Reporter
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class InternalStandardsTableBuilder
    {
        private const string ScatterChartName = "ScatterChart IS";

        private const string ColumnX = "X";
        private const string ColumnY = "Y";

        private readonly RowCounter _rowCounter;
        public DataTable ScatterDataSource { get; private set; }
        public LineSource LineSource = new LineSource();

        /// <summary>
        /// Maps each analyte to its column index in the LineSource tables; entries are kept in
        /// index order so that RemoveEmptyColumns can shift them by position.
        /// </summary>
        private Dictionary<string, int> InternalStandardMap { get; set; }

        private Dictionary<string, double?> InternalStandardBlankMap { get; set; }

        public List<int> InternalStandardsLineRowIndices { get; private set; }
        public SortedDictionary<int, int> InternalStandardsScatterRowIndicesMap { get; private set; }
        private const int YOffset = 1;
        private const int ShutDownPercentage = 200;
        /// <summary>
        /// Running x value used for scatter rows and scatter map keys; it starts at 1 and keeps
        /// rising when old samples are dropped.
        /// </summary>
        private int _xValue;

        public InternalStandardsTableBuilder()
        {
            ScatterDataSource = new DataTable(ScatterChartName);
            ScatterDataSource.Columns.Add(ColumnX, typeof(int));
            ScatterDataSource.Columns.Add(ColumnY, typeof(double));
            InternalStandardMap = new Dictionary<string, int>();
            InternalStandardsLineRowIndices = new List<int>();
            InternalStandardsScatterRowIndicesMap = new SortedDictionary<int, int>();
            _rowCounter = new RowCounter();
            InternalStandardBlankMap = new Dictionary<string, double?>();
            _xValue = 1;
        }

        public void AddRow(int rowIndex, bool isBlank, SampleDataType sampleDataType)
        {
            if (_rowCounter.AtMaxSampleCount)
            {
                // Keeps the window at its maximum size before the new row is counted.
                RemoveFirstSample();
            }
            _rowCounter.Increment();

            LineSource.AddRow();
            InternalStandardsLineRowIndices.Add(rowIndex);
            InternalStandardsScatterRowIndicesMap.Add(_xValue, rowIndex);
            ScatterDataSource.Rows.Add(_xValue++, null);

            // A blank or reprocessed original sample discards the previous normalization factors;
            // a blank's own intensities then refill them through AddIntensity.
            if (isBlank || sampleDataType == SampleDataType.ReprocessedOriginal)
            {
                InternalStandardBlankMap.Clear();
            }
        }

        private void RemoveFirstSample()
        {
            LineSource.RemoveFirstSample();
            // Rows that were added but never accepted are removed outright by Delete, so the
            // remaining rows move up by one.
            ScatterDataSource.Rows[0].Delete();
            RemoveEmptyColumns();
            InternalStandardsLineRowIndices.Remove(InternalStandardsLineRowIndices.First());
            InternalStandardsScatterRowIndicesMap.Remove(InternalStandardsScatterRowIndicesMap.Keys.First());
        }

        public void AddIntensity(string analyteName, double intensity, bool isBlank, string sampleId, SampleDataType sampleDataType, int sampleRowIndex)
        {
            // Dictionary.Add throws on a duplicate key, so each analyte may be reported only once
            // per blank sample, after AddRow has cleared the map.
            if (isBlank && sampleDataType != SampleDataType.ReprocessedOriginal)
            {
                InternalStandardBlankMap.Add(analyteName, intensity);
            }

            if (!InternalStandardBlankMap.ContainsKey(analyteName)) return;

            if (!InternalStandardMap.ContainsKey(analyteName))
            {
                // A new analyte takes the next free column index, and the map is re-sorted by
                // index before the column is added at that position.
                InternalStandardMap.Add(analyteName, LineSource.Data.Columns.Count);

                InternalStandardMap = InternalStandardMap
                    .OrderBy(entry => entry.Value)
                    .ToDictionary(pair => pair.Key, pair => pair.Value);

                LineSource.AddColumn(analyteName);
            }

            var recovery = CalculateRecovery(analyteName, intensity);
            // Writes into the newest row, so AddRow must already have been called for this sample.
            LineSource.InsertData(_rowCounter.SampleCount - 1, InternalStandardMap[analyteName], recovery, intensity, sampleId, sampleRowIndex);
            if (IntensityIsInShutdown(recovery))
            {
                AddScatterChartShutdownPoint();
            }
        }

        private void AddScatterChartShutdownPoint()
        {
            var row = ScatterDataSource.Rows[ScatterDataSource.Rows.Count - 1];
            var array = row.ItemArray.ToArray();
            // Sets the newest scatter row's Y to ShutDownPercentage (200); samples without a
            // shutdown keep a null Y.
            array[1] = ShutDownPercentage;
            row.ItemArray = array;
        }

        private double? CalculateRecovery(string analyteName, double intensity)
        {
            // A shutdown, bracketed, non-positive or NaN normalization factor yields no recovery.
            var normalizationFactor = InternalStandardBlankMap.ContainsKey(analyteName) ? InternalStandardBlankMap[analyteName] : null;
            if (IntensityIsInShutdown(normalizationFactor)) return null;
            if (IntensityIsBracketed(normalizationFactor)) return null;
            if (IntensityIsLessOrEqualToZero(normalizationFactor)) return null;
            if (IntensityIsUndefined(normalizationFactor)) return null;

            // A shutdown intensity is returned unchanged, so the caller's shutdown check on the
            // recovery also matches and a scatter point is added.
            if (IntensityIsInShutdown(intensity)) return intensity;
            if (IntensityIsBracketed(intensity)) return null;
            if (IntensityIsUndefined(intensity)) return null;

            const double percentage = 100;
            // For example, an intensity of 4500 against a blank of 5000 gives 4500 / 5000 × 100 =
            // 90.
            return (intensity / normalizationFactor) * percentage;
        }

        private static bool IntensityIsUndefined(double? intensity)
        {
            if (intensity == null)
            {
                return true;
            }
            return double.IsNaN((double)intensity);
        }

        private static bool IntensityIsInShutdown(double? intensity)
        {
            return intensity == AnalyteData.PulseShutDownValue;
        }

        private static bool IntensityIsLessOrEqualToZero(double? intensity)
        {
            return intensity <= 0;
        }

        private static bool IntensityIsBracketed(double? intensity)
        {
            return BracketedNumber.IsOffsetForBracketting((double)intensity);
        }

        private void RemoveEmptyColumns()
        {
            var columnsToRemove = GetColumnsToRemove();
            foreach (string columnName in columnsToRemove)
            {
                // Decrements the removed column's entry and every later entry; for example, {A:0,
                // B:1, C:2} with B removed becomes {A:0, C:1}.
                for (var j = InternalStandardMap[columnName]; j < InternalStandardMap.Count; j++)
                {
                    var key = InternalStandardMap.ElementAt(j).Key;
                    InternalStandardMap[key]--;
                }
                InternalStandardMap.Remove(LineSource.Data.Columns[columnName].ColumnName);
                LineSource.RemoveColumn(columnName);
            }
        }

        private ArrayList GetColumnsToRemove()
        {
            var result = new ArrayList();
            foreach (DataColumn column in LineSource.Data.Columns)
            {
                var isEmptyColumn = true;
                foreach (DataRow row in LineSource.Data.Rows)
                {
                    // A column counts as empty only when every row holds DBNull; when there are no
                    // rows, every column counts as empty.
                    if (row[column].GetType() != typeof(System.DBNull))
                    {
                        isEmptyColumn = false;
                    }
                }

                if (isEmptyColumn)
                {
                    result.Add(column.ColumnName);
                }
            }
            return result;
        }

        public void ClearNormalizationFactor()
        {
            // After this call, intensities are ignored until a new blank supplies factors.
            InternalStandardBlankMap.Clear();
        }
    }
}
