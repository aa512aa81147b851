// Stand-in for Infragistics WPF (Infragistics.Windows.Editors.XamComboEditor): a combo box editor.
using System.Windows.Controls;

namespace Infragistics.Windows.Editors
{
    public class XamComboEditor : ComboBox
    {
    }
}
