// Stand-in for the instrument application's vacuum and cone controllers (021's IInstrumentController).
// Plain: the subsystem goes on and off at once when started or stopped.
using System;
using DRALAREN.PelsaRa.InstrumentPanel;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Instrument;

namespace ElanHost
{
    public class SubsystemController : IInstrumentController
    {
        public InstrumentState ProgressState { get; private set; }

        public bool CanStartOrStop
        {
            get { return true; }
        }

        public event EventHandler StatusChanged;

        public void StartOrStop()
        {
            ProgressState = ProgressState == InstrumentState.On ? InstrumentState.Off : InstrumentState.On;
            EventHandler handler = StatusChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
