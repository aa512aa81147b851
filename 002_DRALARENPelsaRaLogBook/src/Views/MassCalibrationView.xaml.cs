/*
 * Code-behind for the mass calibration user control; its constructor only loads the XAML-defined
 * content, so everything else it shows comes from the markup.
 */
using System.Windows;
using System.Windows.Controls;
using DRALAREN.PelsaRa.LogBook.ViewModels;
using DRALAREN.PelsaRa.LogBook.Controls;
using CommonControls;

namespace DRALAREN.PelsaRa.LogBook.Views
{
    /// <summary>
    /// Interaction logic for MassCalibraionView.xaml
    /// </summary>
    public partial class MassCalibraionView : UserControl
    {
        public MassCalibraionView()
        {
            InitializeComponent();
        }
    }
}
