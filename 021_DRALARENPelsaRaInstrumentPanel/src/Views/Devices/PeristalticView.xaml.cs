using System;
using System.Windows.Controls;
using System.Windows.Data;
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
                // While a speed is typed, the view model holds back the diagnostics' refreshes of it.
                SpeedBox.IsKeyboardFocusWithinChanged += (sender, e) => ((PeristalticViewModel)DataContext).HasFocusPumpSpeed = (bool)e.NewValue;
            }

            BindNumber(SpeedBox, "Speed");
            BindNumber(TubingDelayBox, "TubingDelayTime");
            BindNumber(IdleSpeedBox, "PumpIdleSpeed");
        }

        /// <summary>
        /// Binds a number box to the view model's value: a range error comes from the view model, a
        /// text that is no number from OnUpdateNumberException.
        /// </summary>
        private void BindNumber(TextBox box, string path)
        {
            box.SetBinding(TextBox.TextProperty, new Binding(path)
            {
                ValidatesOnDataErrors = true,
                ValidatesOnExceptions = true,
                UpdateSourceExceptionFilter = OnUpdateNumberException
            });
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
