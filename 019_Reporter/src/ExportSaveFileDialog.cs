/*
 * Wraps a SaveFileDialog for exports. The dialog opens on the desktop and appends the chosen
 * filter's extension, and FileName is read back after ShowDialog.
 */
using System;
using System.Windows.Forms;
using CommonControls;

namespace Reporter
{
    public class ExportSaveFileDialog : ExportSaveFileBase
    {
        private readonly SaveFileDialog _saveFileDialog;

        public string FileName { get { return _saveFileDialog.FileName; } }

        public ExportSaveFileDialog(bool exportColumnsWithinLimit)
        {
            // When exportColumnsWithinLimit is false, the filter becomes XlsxFilter; otherwise the
            // base Filter is kept.
            Filter = exportColumnsWithinLimit ? Filter : XlsxFilter;
            _saveFileDialog = new SaveFileDialog
                                { Filter = Filter,
                                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                                    AddExtension = true
                                };
        }

        public DialogResult ShowDialog()
        {
            return _saveFileDialog.ShowDialog();
        }
    }
}
