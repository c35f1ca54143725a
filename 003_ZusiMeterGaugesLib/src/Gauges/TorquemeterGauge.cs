/*
 * Gauge that registers two FTD IDs with the base class at construction and lets callers pick what
 * it shows. UpdateValue copies the value stored for the given ID into Value, and an ID not present
 * in _additionalIDs leaves Value unchanged.
 */
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    [DisplayName("Torquemeter")]
    public class TorquemeterGauge : Gauge
    {
        private static readonly ZFtdID[] _ids = new ZFtdID[] { ZFtdID.FBZ_ZUGKRAFT_1 , ZFtdID.ZSI_ZINFO10 };

        static TorquemeterGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TorquemeterGauge),
                new FrameworkPropertyMetadata(typeof(TorquemeterGauge)));
        }

        public TorquemeterGauge()
        {
            SetAdditionalIDs(_ids);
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
