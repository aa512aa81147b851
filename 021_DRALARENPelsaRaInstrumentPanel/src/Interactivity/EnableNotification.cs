/*
 * Prism interaction request context carrying one on/off flag, given through the constructor.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.InstrumentPanel.Interactivity
{
    internal class EnableNotification : Notification
    {
        public bool Enable { get; set; }

        public EnableNotification(bool enable)
        {
            Enable = enable;
        }
    }
}
