/*
 * Stands in for the Solnetro.WPF library: angle conversion for 2D drawing.
 */
using System;

namespace Solnetro.WPF.MathEx
{
    public static class Math2D
    {
        /// <summary>
        /// Converts <paramref name="degrees"/> to radians, e.g. 180 gives π.
        /// </summary>
        public static double Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
