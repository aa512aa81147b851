using System;

namespace DRALAREN.PelsaRa.InstrumentPanel.Exceptions
{
    /// <summary>
    /// The pump refused a change; its controller's Status says why.
    /// </summary>
    public class PumpException : Exception
    {
        public PumpException(string message)
            : base(message)
        {
        }
    }
}
