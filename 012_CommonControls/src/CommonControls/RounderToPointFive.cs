namespace CommonControls
{
    using System;

    public class RounderToPointFive
    {
        /// <summary>
        /// Round a double to half
        /// </summary>
        /// <param name="d">double</param>
        /// <returns>rounded to half</returns>
        public static double Round(double d)
        {
            // The result snaps to the nearest multiple of 0.5, with midpoints going to even. For
            // example, 2.3 becomes 2.5, while 2.25 doubles to 4.5, rounds to 4 and becomes 2.0.
            return Math.Round(d * 2) / 2;
        }
    }
}
