
namespace Reporter
{
    /// <summary>
    /// Class used to format Concentrations % Recovery grid cells.
    /// </summary>
    public class ConcentrationsPercentRecoveryGridFormatter : GridFormatter
    { 
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="maxCharacters"> Maximum number of characters to display in the grid cell. </param>
        /// <param name="decimalPlaces"> Number of decimals to show in the grid cell. </param>
        public ConcentrationsPercentRecoveryGridFormatter (int maxCharacters, int decimalPlaces) : base (maxCharacters, decimalPlaces) { }
        
        /// <summary>
        /// Indicates specific format string.
        /// </summary>
        /// <param name="value"> Input data value for this cell. </param>
        /// <param name="caption"> Not used. </param>
        /// <returns> Formatted string. </returns>
        public override string GetFormat(double value, string caption = "") 
        {
            // Missing values display as an empty cell instead of "NaN%".
            if (double.IsNaN(value))
            {
                return "";
            }

            // An exact equality check against the shutdown sentinel; the quoted S marks a pulse
            // shutdown and gets no percent sign.
            if (value == AnalyteData.PulseShutDownValue)
            {
                return "\"S\"";
            }
            return GetFormatString(value, caption) + "%";
        }
    }
}
