using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    /// <summary>
    /// The fixed brake manometer: shows the brake cylinder pressure on the 0-12 bar manometer scale.
    /// Its compound selects nothing, so the gauge sets its source and scale itself.
    /// </summary>
    [DisplayName("Bremsmanometer")]
    public class BrakeManometerGauge : Gauge
    {
        static BrakeManometerGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BrakeManometerGauge),
                new FrameworkPropertyMetadata(typeof(BrakeManometerGauge)));
        }

        public BrakeManometerGauge()
        {
            FtdID = ZFtdID.ZFBVBZ;
            GaugeName = "Bremszylinder";
            Maximum = 12;
            TickFrequency = 1;
            SmallTickFrequency = 0.2;
        }
    }
}
