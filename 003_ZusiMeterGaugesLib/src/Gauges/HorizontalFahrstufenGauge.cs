/*
 * Registers a separate default style key so WPF picks a distinct theme style; needle placement is
 * inherited unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZusiMeterGaugesLib.Gauges
{
    public class HorizontalFahrstufenGauge : HorizontalGauge
    {
        static HorizontalFahrstufenGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HorizontalFahrstufenGauge), new FrameworkPropertyMetadata(typeof(HorizontalFahrstufenGauge)));
        }
    }
}
