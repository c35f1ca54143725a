/*
 * Registers six extra simulator IDs with the base gauge when it is built. UpdateValue then copies
 * the value stored for one of those IDs into Value, so the caller decides which pressure the
 * needle shows.
 */
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    [DisplayName("Manometer")]
    public class ManometerGauge : Gauge
    {
        private static readonly ZFtdID[] _ids = new ZFtdID[]
        {
              ZFtdID.ZFBVHLL
            , ZFtdID.ZFBVHBL
            , ZFtdID.ZFBVHLSBH
            , ZFtdID.ZFBVBZ
            , ZFtdID.ZFBVHLLSolldruck
            , ZFtdID.ZFBVZBDruck
        };

        static ManometerGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ManometerGauge),
                new FrameworkPropertyMetadata(typeof(ManometerGauge)));
        }

        public ManometerGauge() => SetAdditionalIDs(_ids);

        /// <summary>
        /// Shows the last value received for the ID; IDs not listened to are ignored.
        /// </summary>
        public void UpdateValue(ZFtdID id)
        {
            // This check keeps the lookup from running for an ID that was never registered, so
            // such an ID leaves Value unchanged.
            if (_additionalIDs.ContainsKey(id))
            {
                Value = _additionalIDs[id];
            }
        }
    }
}
