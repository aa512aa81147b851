/*
 * View hosting the Infragistics grid of files.
 */
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;

namespace DRALAREN.PelsaRa.UpgradeTool.Views
{
    /// <summary>
    /// Interaction logic for FilesGridView.xaml
    /// </summary>
    public partial class FilesGridView : UserControl
    {
        public FilesGridView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ends any edit in progress and accepts it, so a pending cell value is committed to the
        /// bound item.
        /// </summary>
        private void CommitChanges(object sender, System.Windows.RoutedEventArgs routedEventArgs)
        {
            grid.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
        }
    }
}
