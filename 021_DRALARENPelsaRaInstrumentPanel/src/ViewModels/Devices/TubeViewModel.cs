/*
 * Wraps one Tube for the tray display and moves the autosampler to it through GoToCommand, mapping
 * the reserved numbers to the standby and rinse stations.
 */
using Microsoft.Practices.Prism.Commands;
namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    internal sealed class TubeViewModel : ViewModel
    {
        private IAutoSamplerController _controller;

        public TubeViewModel()
        {
            this._controller = DeviceManager.Instance.AutoSamplerControler;
            this.GoToCommand = new DelegateCommand(this.GoTo);
        }

        public Tube Tube { get; set; }

        public double NegativeRadius
        {
            // Negated radius, e.g. 4.5 gives -4.5; reading it before Tube is set throws.
            get { return -Tube.Radius; }
        }

        #region ICommand
        public DelegateCommand GoToCommand { get; private set;}
        #endregion

        #region Method
        #region ICommand Method

        private void GoTo()
        {
            // Number -2 means standby and -1 rinse; any other number, including other negatives,
            // goes to GoToNumber.
            switch (this.Tube.Number)
            {
                case -2 :
                    _controller.GoToSandby();
                    break;
                case -1:
                    _controller.GoToRinse();
                    break;
                default :
                    _controller.GoToNumber(this.Tube.Number);
                    break;
            }

        }
        #endregion

        #endregion
    }
}
