// Stand-in for Infragistics WPF (Infragistics.Windows.Controls.SelectionType).
namespace Infragistics.Windows.Controls
{
    public enum SelectionType
    {
        Default,
        None
    }
}
