/*
 * Code-behind for the item view; it only loads its markup.
 */
using System.Windows.Controls;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.Views
{
    public partial class AcqEnvItemView
    {
        public AcqEnvItemView()
        {
            InitializeComponent();
        }
    }
}
