using System;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl
{
    /// <summary>
    /// System status item DTO
    /// </summary>
    public sealed class SystemStatusItem
    {
        /// <summary>
        /// A short message regarding the error
        /// </summary>
        public string ShortMessage { get; set; }

        /// <summary>
        /// Detailed error message
        /// </summary>
        public string LongMessage { get; set; }

        /// <summary>
        /// Time the error occured
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// String to be used as a tooltip
        /// </summary>
        public string Tip
        {
            get
            {
                // Always starts with the time in the current culture format; the long message
                // follows after a blank line only when it is present.
                string tip = Time.ToString();
                if (!string.IsNullOrEmpty(LongMessage))
                    tip += "\n\n" + LongMessage;
                return tip;
            }
        }
    }
}
