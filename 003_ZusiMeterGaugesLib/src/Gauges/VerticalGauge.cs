using System.Windows;

namespace ZusiMeterGaugesLib.Gauges
{
    /// <summary>
    /// Displays linear values by a vertically moving indicator.
    /// </summary>
    public class VerticalGauge : LinearGaugeBase
    {
        static VerticalGauge() => DefaultStyleKeyProperty.OverrideMetadata(typeof(VerticalGauge), new FrameworkPropertyMetadata(typeof(VerticalGauge)));

        /// <summary>
        /// Calculates gauge pin position.
        /// </summary>
        /// <param name="value">Value to calculate position from.</param>
        /// <returns>Position in pixels from gauge top.</returns>
        protected override double CalcNeedlePos(double value)
        {
            // Example: with Minimum 0 and Maximum 100, value 25 gives 0.25, which is inverted to
            // 0.75 of the usable height.
            var length = (value - Minimum) / (Maximum - Minimum);
            // Out-of-range values set Overflow, which is not cleared here.
            if (length < 0 || length > 1) Overflow = true;
            length = 1 - System.Math.Max(0, System.Math.Min(1, length));
            return _rect != null ? (_rect.ActualHeight - 4.5) * length : 0;
        }
    }
}
