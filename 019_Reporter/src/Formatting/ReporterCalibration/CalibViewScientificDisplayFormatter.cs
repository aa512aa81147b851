/*
 * Tests intensities against reserved shutdown values and renders doubles as short scientific text.
 * HelperValueInShutdown compares an intensity by exact equality against four sentinel constants
 * read from AnalyteData. CalibViewScientificDisplayFormatter serves as both IFormatProvider and
 * ICustomFormatter, so string formatting calls route every argument through its Format method.
 */
using System;

namespace Reporter.Formatting.ReporterCalibration
{
    public static class HelperValueInShutdown
    {
        public static bool ValueInShutdown(double intensity)
        {
            // True if the value equals any one of the four sentinels; no tolerance is applied.
            return InPulseShutdown(intensity) || InAnalogShutdown(intensity) || InDualShutdown(intensity) || InDoubleMaxShutdown(intensity);
        }

        private static bool InDualShutdown(double intensity)
        {
            return intensity == Reporter.AnalyteData.DualShutDownValue;
        }

        private static bool InDoubleMaxShutdown(double intensity)
        {
            return intensity == Reporter.AnalyteData.DoubleMax;
        }

        private static bool InAnalogShutdown(double intensity)
        {
            return intensity == Reporter.AnalyteData.AnalogShutDownValue;
        }

        private static bool InPulseShutdown(double intensity)
        {
            return intensity == Reporter.AnalyteData.PulseShutDownValue;
        }
    }
	
	public class CalibViewScientificDisplayFormatter : System.IFormatProvider, ICustomFormatter
    {
	    /// <summary>
	    /// Returns itself for any requested type, so it also serves as its own custom formatter.
	    /// </summary>
	    public object GetFormat(Type formatType)
	    {                
		    return this;
	    }
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Only boxed doubles are formatted; ints, floats, null and all other values yield an
            // empty string.
            if (!(arg is double))
            {
                return "";
            }
            double value = (double)arg;
	        bool isPositive;
	
            // The "e1" format gives one decimal digit and a signed three-digit exponent, e.g.
            // 1234.5 gives "1.2e+003".
            string data = value.ToString("e1");
        
            if (data == "0.0e+000")
            {
                return "0";
            }
        
	        string[] parts = data.Split('e');
	        // Text with no 'e' in it is returned unchanged.
	        if (parts.Length < 2)
	        {
	            return data;
	        }
	        string prefix = parts[0];
	        isPositive = !parts[1].StartsWith("-");
	        // Strips the sign and leading zeros of the exponent: "1.2e+003" becomes "1.2e3",
	        // "5.6e-004" becomes "5.6e-4", and "1.5e+000" leaves an empty suffix that is shown as
	        // "1.5e0".
	        string suffix = parts[1].TrimStart(new char[] { '+', '-', '0' });
	        return  prefix + "e" + (isPositive ? "" : "-") + (string.IsNullOrEmpty(suffix) ? "0" : suffix);
        }

    }	
}
