/*
 * Produces x-axis label text for the internal standards charts, mapping each chart position back
 * to a sample row index and showing only a thinned subset of those indices.
 */
namespace Reporter
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Infragistics.UltraChart.Resources;

    public class GraphXAxisRenderer : IRenderLabel
    {
        private readonly List<int> _lineRowIndices;
        private readonly SortedDictionary<int, int> _scatterRowIndicesMap;
        private const double Percentage = 0.2;
        private static string NumberSign { get { return "#"; } }

        public GraphXAxisRenderer(List<int> lineRowIndices, SortedDictionary<int, int> scatterRowIndicesMap)
        {
            _lineRowIndices = lineRowIndices;
            _scatterRowIndicesMap = scatterRowIndicesMap;
            Scaling = 1;
        }

        public double Scaling { get; set; }

        public static int GetRowIndex(string itemLabel)
        {
            var numberSignIndex = itemLabel.IndexOf(NumberSign);
            // A label such as "Sample #12" yields "12"; without a '#', the whole label is parsed
            // as the number.
            var rowNumber = itemLabel.Substring(numberSignIndex + 1);
            return Convert.ToInt32(rowNumber);
        }

        public string ToString(Hashtable context)
        {
            // Scatter items have no item label, so their numeric x value is rounded to an int key
            // of the scatter map; line items carry a label whose number after '#' indexes the line
            // row list.
            return context["ITEM_LABEL"] == null ? GetLabel(_scatterRowIndicesMap[Convert.ToInt32((double) context["DATA_VALUE"])]) : GetLabel(_lineRowIndices[GetRowIndex((string) context["ITEM_LABEL"])]);
        }

        private string GetLabel(int rowIndex)
        {
            if (IsDisplayableLabel(rowIndex, _lineRowIndices.Count))
            {
                return rowIndex.ToString();
            }
            return "";
        }

        private bool IsDisplayableLabel(int sample, int count)
        {
            if (IsFirstOrLastSample(sample))
            {
                return true;
            }
            // For example, 50 samples at Scaling 1 give (int)(50 × 1 × 0.2) = 10, so only row
            // indices divisible by 10 are labelled, plus the first and last; with fewer than 5
            // samples the frequency is 0 and every label shows.
            var visibleLabelFrequency = (int)(count * Scaling * Percentage);
            return visibleLabelFrequency == 0 || sample % visibleLabelFrequency == 0;
        }

        private bool IsFirstOrLastSample(int sample)
        {
            return sample == 1 || sample == _lineRowIndices.First() || sample == _lineRowIndices.Last();
        }
    }
}
