/*
 * A Gauge that registers six fixed data ids on creation and can show the stored value of any of
 * them. The static constructor makes WPF look up a default style keyed by this type.
 */
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    [DisplayName("Accelerometer")]
    public class AccelerometerGauge : Gauge
    {
        private static readonly ZFtdID[] ids = new ZFtdID[]
        {
              ZFtdID.TFZ_BESCHLEUNIGUNG
            , ZFtdID.MESSWERT1_SOLLWERT
            , ZFtdID.MESSWERT1_STELLGROESSE
            , ZFtdID.MESSWERT1_ISTWERT
            , ZFtdID.MESSWERT2_SOLLWERT
            , ZFtdID.MESSWERT2_STELLGROESSE
        };

        static AccelerometerGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AccelerometerGauge),
                new FrameworkPropertyMetadata(typeof(AccelerometerGauge)));
        }

        public AccelerometerGauge() => SetAdditionalIDs(ids);

        /// <summary>
        /// Ids not registered in _additionalIDs are ignored, so Value stays unchanged.
        /// </summary>
        public void UpdateValue(ZFtdID id)
        {
            if (_additionalIDs.ContainsKey(id))
            {
                this.Value = _additionalIDs[id];
            }
        }
    }
}
