/*
 * Converts between milliseconds and TimeSpan ticks, at 10,000 ticks per millisecond: ticks as long,
 * milliseconds as int.
 */
using System;

namespace Solnetro
{
    public static class Ticks
    {
        /// <summary>
        /// Converts milliseconds into ticks.
        /// </summary>
        /// <param name="milliseconds">Time in milliseconds.</param>
        /// <returns>Time in ticks.</returns>
        public static long FromMilliseconds(int milliseconds)
        {
            // The product is computed as a long: 5 ms gives 50000 ticks.
            return milliseconds * TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Converts ticks into milliseconds.
        /// </summary>
        /// <param name="ticks">Time in ticks.</param>
        /// <returns>Milliseconds.</returns>
        public static int ToMilliseconds(int ticks)
        {
            // Integer division truncates, so 15000 ticks gives 1 ms.
            return (int)(ticks / TimeSpan.TicksPerMillisecond);
        }
    }
}
