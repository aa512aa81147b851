/*
 * Code-behind for the grid view; it only loads its markup.
 */
using System.Windows.Controls;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.Views
{
    public partial class AcqEnvGridView
    {
        public AcqEnvGridView()
        {
            InitializeComponent();
        }
    }
}
