using System;
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    /// <summary>
    /// UpdateDisplay picks the page: train length, train mass, brake percentage or the train's
    /// maximum speed. Each page shows the last value received for it at once.
    /// </summary>
    [DisplayName("Zuginfo")]
    public class ZugInfoGauge : Gauge
    {
        private static readonly ZFtdID[] _ids = new ZFtdID[]
        {
              ZFtdID.Zuglänge
            , ZFtdID.Zugmasse
            , ZFtdID.Bremshundertstel
            , ZFtdID.Zughöchstgeschwindigkeit
        };

        private static readonly string[] _names = new string[] { "Zuglänge m", "Zugmasse t", "Bremshundertstel", "Vmax km/h" };

        static ZugInfoGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZugInfoGauge),
                new FrameworkPropertyMetadata(typeof(ZugInfoGauge)));
        }

        public ZugInfoGauge()
        {
            SetAdditionalIDs(_ids);
            UpdateDisplay(0);
        }

        /// <summary>
        /// Pages past the last one show the last page.
        /// </summary>
        public void UpdateDisplay(uint page)
        {
            var i = (int)Math.Min(page, (uint)(_ids.Length - 1));
            FtdID = _ids[i];
            GaugeName = _names[i];
            Value = _additionalIDs[FtdID];
        }
    }
}
