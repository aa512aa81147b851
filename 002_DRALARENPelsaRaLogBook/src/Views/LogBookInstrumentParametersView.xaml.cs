/*
 * Code-behind for the instrument parameters user control; its constructor only loads the
 * XAML-defined content and adds no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.LogBook.Views
{
    /// <summary>
    /// Interaction logic for LogBookInstrumentParametersView.xaml
    /// </summary>
    public partial class LogBookInstrumentParametersView : System.Windows.Controls.UserControl
    {
        public LogBookInstrumentParametersView()
        {
            InitializeComponent();
        }
    }
}
