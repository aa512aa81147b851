// Stand-in for Infragistics WPF (Infragistics.Windows.Editors.XamNumericInput): a numeric entry field. Plain.
using System.Windows.Controls;

namespace Infragistics.Windows.Editors
{
    public class XamNumericInput : Control
    {
        /// <summary>
        /// The number entered, or null when the field is empty.
        /// </summary>
        public object Value { get; set; }
    }
}
