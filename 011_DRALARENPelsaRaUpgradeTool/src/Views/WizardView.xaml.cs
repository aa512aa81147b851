using System.Windows.Controls;

namespace DRALAREN.PelsaRa.UpgradeTool.Views
{
    /// <summary>
    /// Interaction logic for WizardView.xaml
    /// </summary>
    public partial class WizardView : UserControl
    {
        /// <summary>
        /// Holds no logic beyond loading its XAML.
        /// </summary>
        public WizardView()
        {
            InitializeComponent();
        }
    }
}
