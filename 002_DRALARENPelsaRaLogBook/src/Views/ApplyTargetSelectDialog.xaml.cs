/*
 * Modal dialog that asks whether to apply to the current file or to an existing file picked in a
 * file dialog. The radio buttons decide ApplyTargetType. TargetFileName is non-null only for the
 * existing-file choice. OnOk closes the dialog with true only when that choice names a file that
 * exists.
 */
using System.IO;
using System.Windows;
using DRALAREN.PelsaRa.LogBook.ViewModels;

namespace DRALAREN.PelsaRa.LogBook.Views
{
    /// <summary>
    /// Asks where a record's parameters go: the instrument application's current file, or an
    /// existing file of the given extension, browsed from the default folder.
    /// </summary>
    public partial class ApplyTargetSelectDialog : Window
    {
        private readonly string _defaultTargetFolder;
        private readonly string _targetExtension;

        public ApplyTargetSelectDialog(string defaultTargetFolder, string targetExtension)
        {
            InitializeComponent();
            _defaultTargetFolder = defaultTargetFolder;
            _targetExtension = targetExtension;
            CurrentFileButton.Content = Properties.Resources.ApplyToCurrentFileFormat;
            // Until a file is browsed, the existing-file label shows a wildcard pattern built from
            // the extension, such as *.tun.
            ExistingFileButton.Content = string.Format(Properties.Resources.ApplyToExistingFileFormat, "*." + targetExtension);
            OkButton.Content = Properties.Resources.OK;
            CancelButton.Content = Properties.Resources.Cancel;
        }

        public ApplyTargetType ApplyTargetType
        {
            // Unchecked and indeterminate (null) both count as the current file.
            get { return ExistingFileButton.IsChecked == true ? ApplyTargetType.ExistingTargetFile : ApplyTargetType.CurrentFile; }
        }

        public string TargetFileName
        {
            get { return ApplyTargetType == ApplyTargetType.ExistingTargetFile ? FileNameTextBox.Text : null; }
        }

        private void OnBrowse(object sender, RoutedEventArgs e)
        {
            // Only the extension "tun" gets the TUN filter; any other extension gets the DAC
            // filter.
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = _targetExtension == "tun" ? Properties.Resources.ApplyTargetFileTypeTUN : Properties.Resources.ApplyTargetFileTypeDAC,
                InitialDirectory = _defaultTargetFolder
            };
            if (openFileDialog.ShowDialog(this) == true)
            {
                FileNameTextBox.Text = openFileDialog.FileName;
                // The label now shows the chosen file's name in place of the wildcard.
                ExistingFileButton.Content = string.Format(Properties.Resources.ApplyToExistingFileFormat, Path.GetFileName(openFileDialog.FileName));
            }
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // An existing file must be one that is there.
            if (ApplyTargetType == ApplyTargetType.ExistingTargetFile && !File.Exists(FileNameTextBox.Text))
            {
                // Leaves the dialog open with no message, so the user can browse again or switch
                // choice.
                return;
            }

            // Setting DialogResult closes the modal dialog and makes ShowDialog return true.
            DialogResult = true;
        }
    }
}
