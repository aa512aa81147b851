// Stand-in for the instrument application's system status messages (021's ISystemStatusController).
// Plain: the messages are what the host reports.
using System;
using System.Collections.Generic;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces;

namespace ElanHost
{
    /// <summary>
    /// Report appends a message stamped with the local time and then raises StatusChanged; Items
    /// returns a copied array of the messages.
    /// </summary>
    public class SystemStatusController : ISystemStatusController
    {
        private readonly List<SystemStatusItem> items = new List<SystemStatusItem>();

        public IEnumerable<SystemStatusItem> Items
        {
            get { return items.ToArray(); }
        }

        public event EventHandler StatusChanged;

        public void Report(string shortMessage, string longMessage)
        {
            items.Add(new SystemStatusItem { ShortMessage = shortMessage, LongMessage = longMessage, Time = DateTime.Now });
            EventHandler handler = StatusChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
