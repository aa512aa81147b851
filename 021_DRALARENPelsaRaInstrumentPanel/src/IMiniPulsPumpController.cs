using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces;

namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// An external pump, reached over its own connection.
    /// </summary>
    public interface IMiniPulsPumpController : IPumpController
    {
        bool IsConnected { get; }

        void Connect();

        void Disconnect();
    }
}
