/*
 * Dialog window whose yes button confirms it; other outcomes come from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.Views
{
	public partial class DacInteractiveChange : Window
	{
		public DacInteractiveChange()
		{
			// Required to initialize variables
			InitializeComponent();
		}

		private void yesButton_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes a window shown with ShowDialog, which then returns true.
			DialogResult = true;
		}
	}
}
