using System.Windows;
using System.Windows.Controls;
using DRALAREN.PelsaRa.LogBook.ViewModels;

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

        /// <summary>
        /// Edits the note of the section's active record: EditNoteCommand takes the record and its
        /// row number in the grid.
        /// </summary>
        private void OnEditNote(object sender, RoutedEventArgs e)
        {
            var section = DataGrid.DataContext as LogBookSectionViewModel;
            var record = section == null ? null : DataGrid.GetRecordFromDataItem(section.ActivePerformanceCheck, false);
            if (record != null)
            {
                section.AnalytesViewModel.EditNoteCommand.Execute(new object[] { record.DataItem, record.Index + 1 });
            }
        }
    }
}
