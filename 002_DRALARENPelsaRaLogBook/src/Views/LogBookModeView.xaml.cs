using System.Windows;
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.LogBook.Views
{
    /// <summary>
    /// Interaction logic for LogBookModeView.xaml
    /// </summary>
    public partial class LogBookModeView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// One instance per measurement-mode tab (Std, Ked, Drc) in LogBookDataView.
        /// </summary>
        public LogBookModeView()
        {
            InitializeComponent();
        }
    }
}
