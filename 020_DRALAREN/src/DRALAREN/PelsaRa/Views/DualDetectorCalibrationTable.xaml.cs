/*
 * Code-behind that only loads this control's XAML content through InitializeComponent.
 */
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.Views
{
	public partial class DualDetectorCalibrationTable : UserControl
	{
		public DualDetectorCalibrationTable()
		{
			// Required to initialize variables
			InitializeComponent();
		}
	}
}
