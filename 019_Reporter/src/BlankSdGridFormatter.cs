
namespace Reporter
{
    /// <summary>
    /// Class for formatting Blank Std Dev grid cells.
    /// </summary>
    public class BlankSdGridFormatter : GridFormatter
    {
        /// <summary>
        /// Insrument intensity units. 
        /// </summary>
        private static string _intensityUnits;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="maxCharacters"> Maximum number of characters to display in the grid cell. </param>
        /// <param name="decimalPlaces"> Number of decimals to show in the grid cell. </param>
        /// <param name="intensityUnits"> Instrument raw intensity(cps) or line power(%). </param>
        public BlankSdGridFormatter(int maxCharacters, int decimalPlaces, string intensityUnits) : base(maxCharacters, decimalPlaces)
        {
            // The field is static, so every instance shares it and the most recently constructed
            // formatter sets the units used by all of them.
            _intensityUnits = intensityUnits;
        }

        /// <summary>
        /// Instrument intensity units. 
        /// </summary>
        public static string IntensityUnits {
            // Returns whatever units the last constructed instance supplied, or null before any
            // instance exists.
            get {
                return _intensityUnits;
            }
        }
        
        /// <summary>
        /// Gets the format string for the given value for Std Dev.
        /// </summary>
        /// <param name="value"> Grid data value. </param>
        /// <param name="captionContainsUnits"> Ignored. </param>
        public override string GetFormatString(double value, string captionContainsUnits = "")
        {
            // The units are appended after a space, for example "12.345 cps"; a null units value
            // leaves only the trailing space.
            return new Formatter(MaxCharacters, DecimalPlaces, value, Formatter.FormatType.Standard).FormatString + " " + _intensityUnits ;
        }
    }
}
