/*
 * Code-behind that only loads the XAML-defined gases view.
 */
using System.Windows.Controls;

namespace CommonControls.Upgrade.Views
{
    public partial class GasesView : UserControl
    {
        public GasesView()
        {
            InitializeComponent();
        }
    }
}
