/*
 * The pressure gauge of the analog and the digital manometer. It listens to the pressures both
 * compounds can select (brake pipe, main reservoir, auxiliary reservoir, brake cylinder, time
 * reservoir and the brake pipe's set pressure, under the names each compound uses), so UpdateValue
 * can show a newly selected pressure at once.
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
            , ZFtdID.HauptluftleitungDruck
            , ZFtdID.HauptluftbehälterDruck
            , ZFtdID.HilfsluftbehälterDruck
            , ZFtdID.BremszylinderDruck
            , ZFtdID.ZeitbehälterDruck
            , ZFtdID.LuftsollHLL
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
            if (_additionalIDs.ContainsKey(id))
            {
                Value = _additionalIDs[id];
            }
        }
    }
}
