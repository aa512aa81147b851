// Stand-in for Infragistics WPF (Infragistics.Windows.DataPresenter.DataRecordCellArea): the cell area of a
// grid row. Plain.
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    public class DataRecordCellArea : Control
    {
        /// <summary>
        /// The record the row shows.
        /// </summary>
        public DataRecord Record { get; set; }
    }
}
