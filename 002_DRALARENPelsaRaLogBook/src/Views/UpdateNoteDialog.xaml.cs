/*
 * Modal window for editing a note: Note reads and writes the text box directly, and the OK and
 * Cancel handlers set DialogResult to true or false before closing, so ShowDialog returns which
 * button was used.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.LogBook.Views
{
    /// <summary>
    /// Interaction logic for UpdateNoteDialog.xaml
    /// </summary>
    public partial class UpdateNoteDialog : Window
    {
        public UpdateNoteDialog()
        {
            InitializeComponent();
        }

        public string Note
        {
            get { return NoteTextBox.Text; }
            set { NoteTextBox.Text = value; }
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }
    }
}
