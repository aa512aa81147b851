using System.Windows;
using System.Windows.Controls;
using DRALAREN.PelsaRa.LogBook.Models;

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
            // A GamaX system has no DRC, so the log book has no Drc mode to show.
            if (SystemInfo.Instance.IsGamaX)
            {
                DrcTabItem.Visibility = Visibility.Collapsed;
            }
        }
        #endregion //Methods
    }
}
