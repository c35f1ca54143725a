/*
 * Gauge that registers four FTD IDs with the base class at construction. UpdateValue then lets a
 * caller choose which stored value is shown by copying the value for that ID into Value.
 */
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    [DisplayName("Voltmeter")]
    public class VoltmeterGauge : Gauge
    {
        private static readonly ZFtdID[] _ids = new ZFtdID[] { ZFtdID.ZFZ_AMPERE_ANZEIGE_ANTRIEB,
                                                               ZFtdID.ZFZ_AMPERE_ANZEIGE_BREMSE,
                                                               ZFtdID.ZFZ_VOLT_ANZEIGE,
                                                               ZFtdID.FAHRLEIT_V_EINGANGSSPANNUNG
        };

        static VoltmeterGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VoltmeterGauge),
                new FrameworkPropertyMetadata(typeof(VoltmeterGauge)));
        }

        public VoltmeterGauge()
        {
            SetAdditionalIDs(_ids);
        }

        public void UpdateValue(ZFtdID id)
        {
            // An ID that is absent from _additionalIDs leaves Value unchanged, because the indexer
            // is never reached.
            if (_additionalIDs.ContainsKey(id))
            {
                Value = _additionalIDs[id];
            }
        }
    }
}
