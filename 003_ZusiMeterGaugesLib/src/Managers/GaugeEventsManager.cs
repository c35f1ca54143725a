using System.Windows;

namespace ZusiMeterGaugesLib.Managers
{
    public static class GaugeEventsManager
    {
        /// <summary>
        /// Raised by every gauge once it is loaded; it bubbles up so that the host can register
        /// the gauge (e.Source) for its data.
        /// </summary>
        public static readonly RoutedEvent RegisterGaugeEvent = EventManager.RegisterRoutedEvent(
            "RegisterGauge", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GaugeEventsManager));
    }
}
