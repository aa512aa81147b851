namespace DRALAREN.PelsaRa.InstrumentPanel
{
    /// <summary>
    /// A position on the autosampler tray. Number -1 is the rinse station and -2 the standby
    /// station.
    /// </summary>
    public class Tube
    {
        public int Number { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// Set by the panel from the spacing of the tubes, to draw them.
        /// </summary>
        public double Radius { get; set; }
    }
}
