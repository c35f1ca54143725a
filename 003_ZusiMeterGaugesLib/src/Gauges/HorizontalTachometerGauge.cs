/*
 * Provides a horizontal speed gauge whose full scale is chosen from seven presets by
 * SelectedMaximum, an index that is clamped into range and then sets Maximum, labelling and tick
 * spacing. A second indicator shows either the track maximum speed or the AFB target speed, both
 * read from the additional-ID values registered in the constructor. The indicator value is
 * refreshed when the Indicator selection changes and again whenever incoming FTD data contains the
 * selected ID.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Converter;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.Gauges
{
    public class HorizontalTachometerGauge : HorizontalGauge, IDialRange
    {
        /// <summary>
        /// Indexed by SelectedMaximum, so index 0 is 100 and index 6 is 300.
        /// </summary>
        private static readonly double[] _maxima;
        private static readonly ZFtdID[] _ids;
        public static readonly DependencyProperty SelectedMaximumProperty;
        private readonly NumToIndicatorColorConverter _numToIndicatorColorConverter = new NumToIndicatorColorConverter();

        static HorizontalTachometerGauge()
        {
            _maxima = new double[] { 100, 120, 140, 160, 200, 250, 300 };
            _ids = new ZFtdID[] { ZFtdID.FtdCockpitSpeed, ZFtdID.FtdRailTrackMaximumSpeed, ZFtdID.FtdAFBTargetSpeed };

            // The default index is 0, and coercion runs before the changed callback, so
            // OnSelectedMaximumChanged only ever receives a valid index.
            SelectedMaximumProperty = DependencyProperty.Register("SelectedMaximum", typeof(uint), typeof(HorizontalTachometerGauge), new PropertyMetadata(0U, OnSelectedMaximumChanged, OnCoerceSelectedMaximum));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(HorizontalTachometerGauge), new FrameworkPropertyMetadata(typeof(HorizontalTachometerGauge)));
        }

        [Category("Tachometer")]
        public uint SelectedMaximum
        {
            get { return (uint)GetValue(SelectedMaximumProperty); }
            set { SetValue(SelectedMaximumProperty, value); }
        }

        public HorizontalTachometerGauge()
            : base()
        {
            SetAdditionalIDs(_ids);
        }

        protected override void OnIndicatorChanged(IndicatorType value)
        {
            base.OnIndicatorChanged(value);

            OnDirty();

            // The indicator's brush is picked by the converter from the numeric value of the
            // indicator type.
            IndicatorColor = _numToIndicatorColorConverter.Convert((int)value, typeof(Brush), null, null) as Brush;

            // Indicator types other than these two leave IndicatorValue as it was.
            switch (value)
            {
                case IndicatorType.TrackMaxSpeed:
                    IndicatorValue = _additionalIDs[ZFtdID.FtdRailTrackMaximumSpeed];
                    break;
                case IndicatorType.AFBTargetSpeed:
                    IndicatorValue = _additionalIDs[ZFtdID.FtdAFBTargetSpeed];
                    break;
            }
        }

        private static object OnCoerceSelectedMaximum(DependencyObject d, object baseValue)
        {
            return (d as HorizontalTachometerGauge).OnCoerceSelectedMaximum((uint)baseValue);
        }

        private uint OnCoerceSelectedMaximum(uint baseValue)
        {
            // Clamps to 0 through 6, so 9 becomes 6. A value above int.MaxValue turns negative
            // when cast to int and is clamped to 0.
            return (UInt32)Math.Max(0, Math.Min(_maxima.Length - 1, (int)baseValue));
        }

        private static void OnSelectedMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HorizontalTachometerGauge).OnSelectedMaximumChanged((UInt32)e.NewValue);
        }

        private void OnSelectedMaximumChanged(uint value)
        {
            /*
             * Legend:
             * 0: 100 km/h
             * 1: 120 km/h
             * 2: 140 km/h
             * 3: 160 km/h
             * 4: 200 km/h
             * 5: 250 km/h
             * 6: 300 km/h
             */
            OnDirty();

            Maximum = _maxima[value];
            // Index 0 labels every major tick and the other indices label every second one. Ticks
            // are 10 apart up to 160 and 20 apart from 200. For example, index 4 gives Maximum
            // 200, ticks every 20 and labels every 40.
            LabelingFrequency = value == 0 ? 1U : 2U;
            TickFrequency = value < 4U ? 10 : 20;
        }

        public override bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            // The additional-ID values are read only after base.SetFtdData has handled the event,
            // and the base result is returned unchanged.
            bool result = base.SetFtdData(e);

            foreach (FtdIdValuePair item in e.Values)
            {
                if (item.ID == ZFtdID.FtdRailTrackMaximumSpeed)
                {
                    if (Indicator == IndicatorType.TrackMaxSpeed)
                    {
                        IndicatorValue = _additionalIDs[item.ID];
                    }
                }
                else if (item.ID == ZFtdID.FtdAFBTargetSpeed)
                {
                    if (Indicator == IndicatorType.AFBTargetSpeed)
                    {
                        IndicatorValue = _additionalIDs[item.ID];
                    }
                }
            }

            return result;
        }
    }
}
