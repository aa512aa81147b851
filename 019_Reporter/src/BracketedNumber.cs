/*
 * Exposes two native library functions through public static wrappers that pass a double straight
 * through and return the native result.
 */
using System.Runtime.InteropServices;

namespace Reporter
{
    public class BracketedNumber
    {
        /// <summary>
        /// The bool return uses default marshaling, a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("UtilLibraryu.dll", EntryPoint = "IsOffsetForBracketting")]
        internal static extern bool IsOffsetForBracketting(double d);

        [DllImport("UtilLibraryu.dll", EntryPoint = "RestoreBracketedValue")]
        internal static extern double RestoreBracketedValue(double d);

        public static bool IsOffset(double d)
        {
            return IsOffsetForBracketting(d);
        }

        public static double Restore(double d)
        {
            return RestoreBracketedValue(d);
        }
    }
}
