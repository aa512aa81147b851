namespace DRALAREN.PelsaRa.ElanServices.RealTime
{
    /// <summary>
    /// Describes an analyte included in a single realtime check.
    /// </summary>
    public class Analyte
    {
        /// <summary>
        /// Name displayed in user interface.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Analyte mass.
        /// </summary>
        public double Mass { get; set; }
    }
}
