/*
 * Code-behind for a user control whose constructor only loads the XAML-defined content and adds no
 * further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.LogBook.Views
{
    /// <summary>
    /// Interaction logic for DiagnosticParameterView.xaml
    /// </summary>
    public partial class DiagnosticParameterView : UserControl
    {
        public DiagnosticParameterView()
        {
            InitializeComponent();
        }
    }
}
