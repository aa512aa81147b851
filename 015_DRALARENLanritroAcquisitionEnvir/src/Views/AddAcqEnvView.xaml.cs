/*
 * Dialog for adding an acquisition environment. Its view model is built in the constructor from
 * the given names, flag and mode, and becomes the DataContext on Loaded. OK and Cancel set
 * DialogResult and close, so the caller reads the outcome and AddAcqEnvViewModel after ShowDialog
 * returns.
 */
using System.Collections.Generic;
using System.Windows;
using DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels;
using DRALAREN.PelsaRa.Utility;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.Views
{
    public partial class AddAcqEnvView
    {
        private readonly AddAcqEnvViewModel _addAcqEnvViewModel;

        /// <summary>
        /// Stays readable after the dialog closes, so the caller can take the entered values from
        /// it.
        /// </summary>
        public AddAcqEnvViewModel AddAcqEnvViewModel { get { return _addAcqEnvViewModel; } }

        public AddAcqEnvView(List<string> acqEnvNames, bool isModelX, Mode mode)
        {
            _addAcqEnvViewModel = new AddAcqEnvViewModel(acqEnvNames, isModelX, mode);
            Loaded += OnLoaded;
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            DataContext = _addAcqEnvViewModel;
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // WPF allows setting DialogResult only on a window opened with ShowDialog.
            DialogResult = true;
            Close();
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
