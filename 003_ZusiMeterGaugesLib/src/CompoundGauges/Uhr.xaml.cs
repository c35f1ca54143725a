/*
 * Gauge control whose device's digital display is switched by an unsigned selection value, which,
 * after its lowest bit is dropped, cycles through three display modes.
 */
using System.Windows;
using System.Windows.Controls;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für Uhr.xaml
    /// </summary>
    public partial class Uhr : GaugeControlBase
    {
        public Uhr()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            // The lowest bit is ignored and the modes repeat every six values: 0–1 give no digital
            // display, 2–3 the date, 4–5 the time, and 6 wraps back to none.
            switch ((value >> 1) % 3)
            {
                case 0:
                    device.HasDigitalDisplay = false;
                    break;
                case 1:
                    device.HasDigitalDisplay = true;
                    device.WatchDisplay = WatchDisplayType.Date;
                    break;
                case 2:
                    device.HasDigitalDisplay = true;
                    device.WatchDisplay = WatchDisplayType.Time;
                    break;
            }
        }
    }
}
