// Stand-in for the instrument application's plasma controller (021's IInstrumentController). Plain: it
// starts and stops the plasma through the ServiceLocator's plasma service and reports its state.
using System;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.InstrumentPanel;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Instrument;

namespace ElanHost
{
    public class PlasmaController : IInstrumentController
    {
        public InstrumentState ProgressState
        {
            get { return ServiceLocator.PlasmaService.IsOn ? InstrumentState.On : InstrumentState.Off; }
        }

        public bool CanStartOrStop
        {
            get { return ServiceLocator.PlasmaService.CanStartOrStop; }
        }

        public event EventHandler StatusChanged;

        public void StartOrStop()
        {
            if (ServiceLocator.PlasmaService.IsOn)
            {
                ServiceLocator.PlasmaService.StopPlasma();
            }
            else
            {
                ServiceLocator.PlasmaService.StartPlasma();
            }
            EventHandler handler = StatusChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
