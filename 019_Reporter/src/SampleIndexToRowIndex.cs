/*
 * Maps sample indices to grid row indices: Set records or overwrites the row for a sample index,
 * and GetRowIndex reads it back, returning -1 for any index that was never set.
 */
using System.Collections.Generic;

namespace Reporter {
    internal class SampleIndexToRowIndex {
        private readonly Dictionary<short, int> _sampleIndexToRowIndex =
            new Dictionary<short, int>();

        public void Set(short sampleIndex, int rowIndex) {
            // Negative sample indices are never stored, so GetRowIndex always gives -1 for them.
            if (sampleIndex < 0) {
                return;
            }
            if (_sampleIndexToRowIndex.ContainsKey(sampleIndex)) {
                _sampleIndexToRowIndex[sampleIndex] = rowIndex;
                return;
            }
            _sampleIndexToRowIndex.Add(sampleIndex, rowIndex);
        }

        public int GetRowIndex(short sampleIndex) {
            if (!_sampleIndexToRowIndex.ContainsKey(sampleIndex)) {
                return -1;
            }
            return _sampleIndexToRowIndex[sampleIndex];
        }
    }
}
