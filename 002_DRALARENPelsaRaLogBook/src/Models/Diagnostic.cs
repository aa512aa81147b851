using System.Diagnostics;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Value is untyped and is written to the Excel cell as it is.
    /// </summary>
    [DebuggerDisplay("Name = {Name}, Value = {Value}")]
    public class Diagnostic : NamedObject
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public object Value { get; set; }
    }
}
