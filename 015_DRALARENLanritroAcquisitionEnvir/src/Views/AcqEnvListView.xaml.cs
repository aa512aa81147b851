/*
 * Code-behind for the list view; it only loads its markup.
 */
using System.Windows.Controls;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.Views
{
    public partial class AcqEnvListView
    {
        public AcqEnvListView()
        {
            InitializeComponent();
        }
    }
}
