/*
 * View for the file-type selection page; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.UpgradeTool.Views
{
    /// <summary>
    /// Interaction logic for FileTypeSelectionPageView.xaml
    /// </summary>
    public partial class FileTypeSelectionPageView : UserControl
    {
        public FileTypeSelectionPageView()
        {
            InitializeComponent();
        }
    }
}
