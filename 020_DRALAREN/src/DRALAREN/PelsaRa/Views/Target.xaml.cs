/*
 * Code-behind for the Target view; the constructor only loads the content defined in its XAML.
 */
namespace DRALAREN.PelsaRa.Views
{
    using System.Windows.Controls;

    using Infragistics.Controls.Charts;

    public partial class Target
    {
        public Target()
        {
            InitializeComponent();
        }
    }
}
