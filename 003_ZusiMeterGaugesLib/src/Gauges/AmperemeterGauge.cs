/*
 * A Gauge that registers four fixed data ids on creation and can show the stored value of any of
 * them; the static constructor keys its default style to this type.
 */
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    [DisplayName("Amperemeter")]
    public class AmperemeterGauge : Gauge
    {
        private static readonly ZFtdID[] ids = new ZFtdID[]
        {
              ZFtdID.TFZ_VORDRUCK
            , ZFtdID.STROMSUMME2
            , ZFtdID.STROMSUMME1
            , ZFtdID.MESSWERT2_ISTWERT
        };

        static AmperemeterGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AmperemeterGauge),
                new FrameworkPropertyMetadata(typeof(AmperemeterGauge)));
        }
        
        public AmperemeterGauge() => SetAdditionalIDs(ids);

        /// <summary>
        /// Copies the value stored for a registered id into Value; any other id leaves Value
        /// unchanged.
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
