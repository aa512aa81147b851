/*
 * Code-behind that only loads this control's XAML content through InitializeComponent.
 */
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.Views
{
	public partial class AutolensTable : UserControl
	{
		public AutolensTable()
		{
			// Required to initialize variables
			InitializeComponent();
		}
	}
}
