/*
 * Clock gauge. The constructor registers the hour, minute, second and date IDs and turns the dial
 * into a 12-hour clock face. Whenever the base SetFtdData reports a change, the gauge copies those
 * four values from _additionalIDs into its own properties and derives the hour-hand Value and the
 * minute-hand IndicatorValue from them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Gauges
{
    /// <summary>
    /// The clock of the analog and the digital chronometer: on the dial (0-12, one full turn) the
    /// needle is the hour hand and the indicator the minute hand.
    /// </summary>
    [DisplayName("Uhr")]
    public class ChronometerGauge : Gauge
    {
        /// <summary>
        /// Extra data IDs requested besides the gauge's FtdID; SetFtdData reads each of them back
        /// from _additionalIDs, so this list and those reads must stay in step.
        /// </summary>
        private static readonly ZFtdID[] _ids = new ZFtdID[]
        {
              ZFtdID.Uhrzeit_Stunde
            , ZFtdID.Uhrzeit_Minute
            , ZFtdID.Uhrzeit_Sekunde
            , ZFtdID.Datum
        };

        /// <summary>
        /// Date and the time parts are derived from received data in SetFtdData, so their
        /// properties are marked Browsable(false) and stay out of property grids.
        /// </summary>
        public static readonly DependencyProperty DateProperty = DependencyProperty.Register("Date", typeof(DateTime), typeof(ChronometerGauge), new PropertyMetadata(default(DateTime)));
        public static readonly DependencyProperty HoursProperty = DependencyProperty.Register("Hours", typeof(double), typeof(ChronometerGauge), new PropertyMetadata(0.0));
        public static readonly DependencyProperty MinutesProperty = DependencyProperty.Register("Minutes", typeof(double), typeof(ChronometerGauge), new PropertyMetadata(0.0));
        public static readonly DependencyProperty SecondsProperty = DependencyProperty.Register("Seconds", typeof(double), typeof(ChronometerGauge), new PropertyMetadata(0.0));
        public static readonly DependencyProperty WatchDisplayProperty = DependencyProperty.Register("WatchDisplay", typeof(WatchDisplayType), typeof(ChronometerGauge), new PropertyMetadata(WatchDisplayType.Date));

        [Browsable(false)]
        public DateTime Date
        {
            get { return (DateTime)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }

        [Browsable(false)]
        public double Hours
        {
            get { return (double)GetValue(HoursProperty); }
            set { SetValue(HoursProperty, value); }
        }

        [Browsable(false)]
        public double Minutes
        {
            get { return (double)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }

        [Browsable(false)]
        public double Seconds
        {
            get { return (double)GetValue(SecondsProperty); }
            set { SetValue(SecondsProperty, value); }
        }

        /// <summary>
        /// Whether the digital read-out shows the date or the time
        /// </summary>
        [Category("Instrument")]
        public WatchDisplayType WatchDisplay
        {
            get { return (WatchDisplayType)GetValue(WatchDisplayProperty); }
            set { SetValue(WatchDisplayProperty, value); }
        }

        static ChronometerGauge()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ChronometerGauge),
                new FrameworkPropertyMetadata(typeof(ChronometerGauge)));
        }

        public ChronometerGauge()
        {
            // Registers the four clock IDs that SetFtdData reads back.
            SetAdditionalIDs(_ids);
            GaugeName = string.Empty;

            // Clock face: 12 hours on a full turn, a small tick per minute, no "0" under the "12"
            Maximum = 12;
            TickFrequency = 1;
            // 12 / 0.2 gives 60 small ticks on the full turn, one for each minute mark of the
            // minute hand.
            SmallTickFrequency = 0.2;
            // A full circle puts Maximum 12 on the same spot as Minimum 0.
            DialStartAngle = 0;
            DialEndAngle = 360;
            SuppressFirstTickLabel = true;
        }

        public override bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            // The derived values are recomputed only when the base reports a change; the base
            // result is returned unchanged.
            var changed = base.SetFtdData(e);

            if (changed)
            {
                Hours = _additionalIDs[ZFtdID.Uhrzeit_Stunde];
                Minutes = _additionalIDs[ZFtdID.Uhrzeit_Minute];
                Seconds = _additionalIDs[ZFtdID.Uhrzeit_Sekunde];
                // The date comes as days since 30.12.1899
                Date = DateTime.FromOADate(_additionalIDs[ZFtdID.Datum]);

                // Hour hand position, e.g. 14:30 gives 14 % 12 + 30 / 60 = 2.5, halfway between 2
                // and 3.
                Value = Hours % 12 + Minutes / 60;
                // Minute hand on the same 0-12 scale: 5 minutes per unit, e.g. 30 min 30 s gives
                // (30 + 0.5) / 5 = 6.1.
                IndicatorValue = (Minutes + Seconds / 60) / 5;
            }

            return changed;
        }
    }
}
