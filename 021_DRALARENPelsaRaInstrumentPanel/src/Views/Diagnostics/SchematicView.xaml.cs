/*
 * Code-behind that gives the view a new SchematicViewModel. In design mode it stops after
 * InitializeComponent, so the designer never creates the view model.
 */
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Diagnostics
{
    /// <summary>
    /// Interaction logic for SchematicView.xaml
    /// </summary>
    public partial class SchematicView : UserControl
    {
        public SchematicView()
        {
            InitializeComponent();

            if (DesignerHelper.IsInDesignMode)
            {
                return;
            }

            DataContext = new SchematicViewModel();
        }
    }
}
