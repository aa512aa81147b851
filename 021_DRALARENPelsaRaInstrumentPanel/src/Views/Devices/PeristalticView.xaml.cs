using System;
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Utility;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;

namespace DRALAREN.PelsaRa.InstrumentPanel.Views.Devices
{
    /// <summary>
    /// Interaction logic for PeristalticView.xaml
    /// </summary>
    public partial class PeristalticView : UserControl
    {
        public PeristalticView()
        {
            InitializeComponent();

            // Outside design mode only, since the view model is built against live instrument
            // state.
            if ( !DesignerHelper.IsInDesignMode )
            {
                DataContext = new PeristalticViewModel();
            }
        }
        
        /// <summary>
        /// Call back to format any exception to display text format in the error popup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        private object OnUpdateNumberException(object sender, System.Exception ex)
        {
            if (ex is FormatException)
                return Properties.Resources.InputNumberErrorMessage;            
            else
                return null;
        }
    }
}
