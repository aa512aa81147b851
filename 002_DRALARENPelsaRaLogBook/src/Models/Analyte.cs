using System.Diagnostics;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Intensity is what IntensityAnalysisResult returns as Value and what expression results
    /// combine.
    /// </summary>
    [DebuggerDisplay("Name = {Name}, Intensity = {Intensity}, DisplayName = {DisplayName}, Unit = {Unit}")]
    public class Analyte : NamedObject
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Intensity { get; set; }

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
