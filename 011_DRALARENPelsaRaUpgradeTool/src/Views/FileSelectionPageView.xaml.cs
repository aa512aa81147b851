/*
 * Code-behind of the file selection page; it only loads the page's XAML and holds no logic here.
 */
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.UpgradeTool.Views
{
    /// <summary>
    /// Interaction logic for FileSelectionPageView.xaml
    /// </summary>
    public partial class FileSelectionPageView : UserControl
    {
        public FileSelectionPageView()
        {
            InitializeComponent();
        }
    }
}
