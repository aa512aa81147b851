namespace CommonControls.GridHelper
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Windows.DataPresenter;

    /// <summary>
    /// A spreadsheet-style rectangular cell range. AddCell sets the anchor; the other calls move the
    /// far corner and the range spans anchor to corner. Records are addressed by their index in the
    /// sorted records, fields by their index.
    /// </summary>
    public class SelectedCellsCollection : List<Cell>
    {
        private int _anchorRecord;
        private int _anchorField;
        private int _cornerRecord;
        private int _cornerField;

        public void AddCell(IList<DataRecord> records, int recordIndex, int fieldIndex)
        {
            _anchorRecord = recordIndex;
            _anchorField = fieldIndex;
            AddCells(records, recordIndex, fieldIndex);
        }

        public void AddCells(IList<DataRecord> records, int recordIndex, int fieldIndex)
        {
            _cornerRecord = recordIndex;
            _cornerField = fieldIndex;
            Clear();
            for (var record = Math.Min(_anchorRecord, _cornerRecord); record <= Math.Max(_anchorRecord, _cornerRecord); record++)
            {
                for (var field = Math.Min(_anchorField, _cornerField); field <= Math.Max(_anchorField, _cornerField); field++)
                {
                    Add(records[record].Cells[field]);
                }
            }
        }

        /// <summary>
        /// Moves the corner one record down, within the records. The given cell is the active one;
        /// when it is not the anchor, the range starts anew from it.
        /// </summary>
        public void AddCellsDown(IList<DataRecord> records, int recordIndex, int fieldIndex)
        {
            Move(records, recordIndex, fieldIndex, 1, 0);
        }

        public void AddCellsUp(IList<DataRecord> records, int recordIndex, int fieldIndex)
        {
            Move(records, recordIndex, fieldIndex, -1, 0);
        }

        public void AddCellsRight(IList<DataRecord> records, int recordIndex, int fieldIndex)
        {
            Move(records, recordIndex, fieldIndex, 0, 1);
        }

        public void AddCellsLeft(IList<DataRecord> records, int recordIndex, int fieldIndex)
        {
            Move(records, recordIndex, fieldIndex, 0, -1);
        }

        private void Move(IList<DataRecord> records, int recordIndex, int fieldIndex, int recordStep, int fieldStep)
        {
            if (Count == 0 || _anchorRecord != recordIndex || _anchorField != fieldIndex)
            {
                _anchorRecord = recordIndex;
                _anchorField = fieldIndex;
                _cornerRecord = recordIndex;
                _cornerField = fieldIndex;
            }

            var record = Math.Max(0, Math.Min(records.Count - 1, _cornerRecord + recordStep));
            var field = Math.Max(0, Math.Min(records[record].Cells.Count - 1, _cornerField + fieldStep));
            AddCells(records, record, field);
        }
    }
}
