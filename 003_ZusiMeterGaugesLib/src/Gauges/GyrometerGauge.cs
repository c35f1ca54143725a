/*
 * Supplies an engine-speed gauge by passing two engine-speed IDs to SetAdditionalIDs. UpdateValue
 * then copies the value stored under one of those IDs into Value, and IDs that were not registered
 * leave Value unchanged.
 */
using ZusiFahrpultLib;
using ZusiKlassenLib;
using System.ComponentModel;
using System.Windows;

namespace ZusiMeterGaugesLib.Gauges
{
    [DisplayName("Gyrometer")]
    public class GyrometerGauge : Gauge
    {
        private static readonly ZFtdID[] ids = new ZFtdID[] { ZFtdID.FtdEngineRpm, ZFtdID.FtdEngineRpm2 };

        static GyrometerGauge()
        {
            // Makes the control use the style keyed to its own type rather than the base gauge's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GyrometerGauge), new FrameworkPropertyMetadata(typeof(GyrometerGauge)));
        }

        public GyrometerGauge()
            : base()
        {
            SetAdditionalIDs(ids);
        }

        public void UpdateValue(ZFtdID id)
        {
            if (_additionalIDs.ContainsKey(id))
            {
                Value = _additionalIDs[id];
            }
        }
    }
}
