/*
 * A gauge control that passes the two IDs in _ids to SetAdditionalIDs and shows the stored value
 * of whichever registered ID UpdateValue receives.
 */
using System.ComponentModel;
using System.Windows;

using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    [DisplayName(@"Flowmeter")]
    public class FlowmeterGaugeB : Gauge
    {
        static FlowmeterGaugeB()
        {
            // Makes WPF look up this type's own default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FlowmeterGaugeB), new FrameworkPropertyMetadata(typeof(FlowmeterGaugeB)));
        }

        public FlowmeterGaugeB()
        {
            SetAdditionalIDs(_ids);
        }

        private static readonly ZFtdID[] _ids = new ZFtdID[]
        {
            ZFtdID.LuftstromFbv,
            ZFtdID.LuftstromZbv
        };

        public void UpdateValue(ZFtdID id)
        {
            // Unregistered IDs leave Value unchanged.
            if (_additionalIDs.ContainsKey(id))
                Value = _additionalIDs[id];
        }
    }
}
