/*
 * Code-behind for the calibration data grid control: the constructor loads the XAML, then sets the
 * label text from localized strings, and PrepareViewAsMultiItem hides the whole control.
 */
using System.Windows;
using System.Windows.Controls;
using Reporter.Formatting.ReporterCalibration;

namespace Reporter.ReporterCalibration.Views
{
    /// <summary>
    /// UI Control that displays Calibration sample information in a DataGrid.
    /// </summary>
    public partial class CalibrationDataTable
    {
        public CalibrationDataTable()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the label that InitializeUiText
            // writes to.
            InitializeUiText();
        }

        private void InitializeUiText()
        {
            CalibDataTableLabel.Content = CalibrationStrings.CalibTableLabel;
        }
        public void PrepareViewAsMultiItem()
        {
            // Collapsed, unlike Hidden, also frees the control's layout space.
            Visibility = Visibility.Collapsed;
        }
    }
}
