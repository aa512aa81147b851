using System.Diagnostics;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Value holds one entry per mode, and the exporter indexes it by the mode's integer value.
    /// Entries may be null.
    /// </summary>
    [DebuggerDisplay("Name = {Name}, DisplayName = {DisplayName}, Unit = {Unit}")]
    public class Condition : NamedObject
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double?[] Value { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; set; }
    }
}
