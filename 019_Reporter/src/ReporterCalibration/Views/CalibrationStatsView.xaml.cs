/*
 * Code-behind for the calibration statistics panel: the constructor loads the XAML and fills every
 * caption label from localized strings. PrepareViewAsMultiItem compacts the panel by blanking the
 * header text, removing padding and margins, and moving the stats grid into the first row.
 */
using System.Linq;
using System.Windows.Controls;
using Reporter.Formatting.ReporterCalibration;


namespace Reporter.ReporterCalibration.Views
{
    /// <summary>
    /// UI Control that displays Calibration statistics information in human readable format.
    /// </summary>
    public partial class CalibrationStatsView
    {
        public CalibrationStatsView()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the labels it sets exist only once the XAML
            // has loaded.
            InitializeUiText();
        }

        private void InitializeUiText()
        {
            StatsLabel.Content = CalibrationStrings.StatsHeader;
            CorCoeffLabel.Content = CalibrationStrings.CorrelationCoefficientLabel;
            LineEquationLabel.Content = CalibrationStrings.LineEquationLabel;
            BECLabel.Content = CalibrationStrings.BecLabel;
            DetLimitLabel.Content = CalibrationStrings.DetLimitLabel;
        }


        public void PrepareViewAsMultiItem()
        {
            RemoveStatsLabels();
            ReducePadding();
            RepositionGrid();
        }

        private void ReducePadding()
        {
            Margin = new System.Windows.Thickness(0);
             ReduceStatsPadding();
        }

        private void RepositionGrid()
        {                 
            // The grid moves into row 0, and a 40-unit left margin indents it from the left edge.
            Grid.SetRow(StatsGrid, 0);
            StatsGrid.Margin = new System.Windows.Thickness(40, 0, 0, 0);
        }

        private void RemoveStatsLabels()
        {           
            // The header is overwritten with spaces instead of being collapsed, so the label still
            // takes part in layout.
            StatsLabel.Content = "      ";
        }

        private void ReduceStatsPadding()
        {
            BECLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            DetLimitLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            BECLabel.Width = 30d;
            DetLimitLabel.Width = 30d;
            // Only direct Label children of StatsGrid are changed, and the Select call returns
            // each label unchanged.
            var statsLabelElements = StatsGrid.Children.OfType<Label>().Select(statElement => statElement);
            foreach (var lblElement in statsLabelElements)
            {
                lblElement.Padding = new System.Windows.Thickness(0); 
                lblElement.Margin = new System.Windows.Thickness(0);
            }
        }
    }
}
