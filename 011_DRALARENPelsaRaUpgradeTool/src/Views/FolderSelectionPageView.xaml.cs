/*
 * Code-behind of the folder selection page; it only loads the page's XAML and holds no logic here.
 */
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.UpgradeTool.Views
{
    /// <summary>
    /// Interaction logic for FolderSelectionPageView.xaml
    /// </summary>
    public partial class FolderSelectionPageView : UserControl
    {
        public FolderSelectionPageView()
        {
            InitializeComponent();
        }
    }
}
