namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Result read straight from one analyte. Analyte must be set before Value or Unit is read, and
    /// both reflect the analyte's current state.
    /// </summary>
    public sealed class IntensityAnalysisResult : AnalysisResult
    {
        /// <summary>
        /// Gets the analyte.
        /// </summary>
        /// <value>
        /// The analyte.
        /// </value>
        public Analyte Analyte { get; set; }
        
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override double Value
        {
            get { return Analyte.Intensity; }
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public override string Unit
        {
            get { return Analyte.Unit; }
        }
    }
}
