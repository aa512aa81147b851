using System.Windows;
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.LogBook.Views
{
    /// <summary>
    /// Interaction logic for LogBookDataView.xaml
    /// </summary>
    public partial class LogBookDataView : System.Windows.Controls.UserControl
    {
        #region Methods
        /// <summary>
        /// Holds one LogBookModeView tab per measurement mode: Std, Ked and Drc.
        /// </summary>
        public LogBookDataView()
        {
            InitializeComponent();
        }
        #endregion //Methods
    }
}
