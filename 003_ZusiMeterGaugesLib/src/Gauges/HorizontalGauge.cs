/*
 * Maps a gauge value linearly onto the width of _rect, flagging and clamping values outside the
 * Minimum to Maximum range.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZusiMeterGaugesLib.Gauges
{
    public class HorizontalGauge : LinearGaugeBase
    {
        static HorizontalGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HorizontalGauge), new FrameworkPropertyMetadata(typeof(HorizontalGauge)));
        }

        protected override double CalcNeedlePos(double value)
        {
            double valuePos = (value - Minimum) / (Maximum - Minimum);

            // Example: Minimum 0, Maximum 100, value 120 gives 1.2, which sets Overflow and is
            // then clamped to 1.
            if (valuePos < 0 || valuePos > 1) Overflow = true;
            valuePos = System.Math.Max(0, System.Math.Min(1, valuePos));
            
            // While _rect is null, the position is 0.
            return _rect != null ? (_rect.ActualWidth - 4.5) * valuePos : 0;
        }
    }
}
