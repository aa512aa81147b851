/*
 * Code-behind of the upgrade complete page; it only loads the page's XAML and holds no logic here.
 */
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.UpgradeTool.Views
{
    /// <summary>
    /// Interaction logic for UpgradeCompletePageView.xaml
    /// </summary>
    public partial class UpgradeCompletePageView : UserControl
    {
        public UpgradeCompletePageView()
        {
            InitializeComponent();
        }
    }
}
