// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter): the records, fields and cells of a grid.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
    public class Field : System.Windows.DependencyObject
    {
        public int Index { get; set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public object Label { get; set; }

        public FieldSettings Settings { get; } = new FieldSettings();
    }

    public class Record
    {
        public int Index { get; set; }

        public bool IsSelected { get; set; }
    }

    public class DataRecord : Record
    {
        public DataRecord()
        {
            Cells = new CellCollection();
        }

        public object DataItem { get; set; }

        public CellCollection Cells { get; private set; }
    }

    public class Cell
    {
        public Cell(DataRecord record, Field field)
        {
            Record = record;
            Field = field;
        }

        public DataRecord Record { get; private set; }

        public Field Field { get; private set; }

        public object Value { get; set; }

        public bool IsInEditMode { get; set; }

        public bool IsSelected { get; set; }
    }

    public class CellCollection : List<Cell>
    {
        /// <summary>
        /// Finds the cell by field.Index in list order. DataRecord starts Cells empty, so this
        /// throws ArgumentOutOfRangeException unless cells were added for each field in that order.
        /// Infragistics instead keeps a cell for each field.
        /// </summary>
        public Cell this[Field field]
        {
            get { return this[field.Index]; }
        }
    }

    public class RecordCollection : List<Record>
    {
    }

    public class RecordManager
    {
        public RecordManager()
        {
            Sorted = new List<DataRecord>();
        }

        /// <summary>
        /// The records in their sorted order; a record's Index is its place here.
        /// </summary>
        public List<DataRecord> Sorted { get; private set; }
    }

    public class SelectedItemHolder
    {
        public SelectedItemHolder()
        {
            Records = new ObservableCollection<Record>();
            Cells = new List<Cell>();
            Fields = new List<Field>();
        }

        public ObservableCollection<Record> Records { get; private set; }

        public List<Cell> Cells { get; private set; }

        public List<Field> Fields { get; private set; }
    }
}
