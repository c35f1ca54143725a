/*
 * Round gauge that adds an optional extra readout, a second indicator and a digital display bound
 * either to a kilometre counter or to the gauge's Value. The constructor registers three FTD IDs
 * with the base class. SetFtdData lets the base class handle each batch first, then sends those
 * IDs to KilometerCounter, IndicatorValue or Extra, depending on ExtraSource and Indicator.
 * ExtraSource changes go through UpdateExtra. HasKilometerCounter rebinds the template's digital
 * display, and OnApplyTemplate repeats that step once the template part exists.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Gauges
{
    [TemplatePart(Name = "PART_DigitalDisplay", Type = typeof(DigitalDisplay))]
    [DisplayName("Tachometer")]
    public class TachometerGauge : Gauge
    {
        /// <summary>
        /// These are the keys that SetFtdData, UpdateExtra and OnIndicatorChanged later read from
        /// _additionalIDs.
        /// </summary>
        private static readonly ZFtdID[] _ids = new ZFtdID[] { ZFtdID.KM_GESCHWINDIGKEIT_KM_H ,
                                                ZFtdID.STREC_MAX_GNT,
                                                ZFtdID.ZF_SOLLWERT
        };

        /// <summary>
        /// Stays null until OnApplyTemplate finds a DigitalDisplay named PART_DigitalDisplay. Every
        /// use checks for null, so property changes made before the template is applied leave the
        /// display alone.
        /// </summary>
        private DigitalDisplay _digitalDisplay = null;

        public static readonly DependencyProperty ExtraSourceProperty;

        [Category("Tachometer")]
        public TachometerExtraSource ExtraSource
        {
            get { return (TachometerExtraSource)GetValue(ExtraSourceProperty); }
            set { SetValue(ExtraSourceProperty, value); }
        }

        public static readonly DependencyProperty HasKilometerCounterProperty;

        [Category("Tachometer")]
        public bool HasKilometerCounter
        {
            get { return (bool)GetValue(HasKilometerCounterProperty); }
            set { SetValue(HasKilometerCounterProperty, value); }
        }

        public static readonly DependencyProperty KilometerCounterProperty;

        [Category("Tachometer")]
        public double KilometerCounter
        {
            get { return (double)GetValue(KilometerCounterProperty); }
            set { SetValue(KilometerCounterProperty, value); }
        }

        static TachometerGauge()
        {
            // With the default None, OnExtraSourceChanged does not run until ExtraSource is set to
            // a different value, so this class leaves HasExtra and Extra alone until then.
            ExtraSourceProperty = DependencyProperty.Register(
                "ExtraSource", typeof(TachometerExtraSource), typeof(TachometerGauge),
                new PropertyMetadata(TachometerExtraSource.None, OnExtraSourceChanged));

            // Default true: once the template is applied, the digital display shows
            // KilometerCounter unless this is set to false.
            HasKilometerCounterProperty = DependencyProperty.Register(
                "HasKilometerCounter", typeof(bool), typeof(TachometerGauge),
                new PropertyMetadata(true, OnHasKilometerCounterChanged));

            KilometerCounterProperty = DependencyProperty.Register(
                "KilometerCounter", typeof(double), typeof(TachometerGauge),
                new PropertyMetadata(0.0));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TachometerGauge),
                new FrameworkPropertyMetadata(typeof(TachometerGauge)));
        }

        public TachometerGauge()
        {
            SetAdditionalIDs(_ids);
        }

        public override bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            // The base call runs first, so the _additionalIDs reads below see whatever it stored
            // for this batch. Its result is returned unchanged.
            var changed = base.SetFtdData(e);

            foreach (var value in e.Values)
            {
                switch (value.ID)
                {
                    case ZFtdID.KM_GESCHWINDIGKEIT_KM_H:
                        // A single chained assignment stores the float, widened to double, both in
                        // KilometerCounter and under its ID in _additionalIDs.
                        _additionalIDs[value.ID] = KilometerCounter = value.GetValue<float>();
                        if (ExtraSource == TachometerExtraSource.KilometerCounter)
                        {
                            // Scales the counter by 1/1000 and keeps one decimal: 1234 gives
                            // 12.34, Math.Round gives 12, and times 0.1 gives 1.2. Math.Round
                            // rounds halves to even, so 1250 gives 12.5, then 12, then 1.2.
                            Extra = Math.Round(KilometerCounter * 0.01) * 0.1;
                        }
                        break;
                    case ZFtdID.STREC_MAX_GNT:
                        // The indicator and the extra readout can follow the same ID, and each one
                        // is updated on its own.
                        if (Indicator == IndicatorType.TrackMaxSpeed)
                        {
                            IndicatorValue = _additionalIDs[value.ID];
                        }
                        if (ExtraSource == TachometerExtraSource.TrackMaxSpeed)
                        {
                            Extra = _additionalIDs[value.ID];
                        }
                        break;
                    case ZFtdID.ZF_SOLLWERT:
                        if (Indicator == IndicatorType.AFBTargetSpeed)
                        {
                            IndicatorValue = _additionalIDs[value.ID];
                        }
                        if (ExtraSource == TachometerExtraSource.AFBTargetSpeed)
                        {
                            Extra = _additionalIDs[value.ID];
                        }
                        break;
                }
            }

            return changed;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (Template is not null)
            {
                _digitalDisplay = Template.FindName("PART_DigitalDisplay", this) as DigitalDisplay;

                // The binding is applied again here because the default true never raises the
                // change callback, and any change made before the template existed found
                // _digitalDisplay null and did nothing.
                OnHasKilometerCounterChanged(HasKilometerCounter);
            }
        }

        public override void DidLoad()
        {
            base.DidLoad();

            // After the base DidLoad, the indicator position is recomputed from the current
            // IndicatorValue.
            IndicatorPos = CalcNeedlePos(IndicatorValue);
        }

        /// <summary>
        /// Sets HasExtra and Extra from data already stored, without waiting for new FTD values.
        /// KilometerCounter uses the same 1/1000 rounding as SetFtdData. A value outside the four
        /// cases leaves both unchanged.
        /// </summary>
        public void UpdateExtra(TachometerExtraSource value)
        {
            switch (value)
            {
                case TachometerExtraSource.None:
                    HasExtra = false;
                    break;
                case TachometerExtraSource.KilometerCounter:
                    HasExtra = true;
                    Extra = Math.Round(KilometerCounter * 0.01) * 0.1;
                    break;
                case TachometerExtraSource.TrackMaxSpeed:
                    HasExtra = true;
                    Extra = _additionalIDs[ZFtdID.STREC_MAX_GNT];
                    break;
                case TachometerExtraSource.AFBTargetSpeed:
                    HasExtra = true;
                    Extra = _additionalIDs[ZFtdID.ZF_SOLLWERT];
                    break;
            }
        }

        protected override void OnIndicatorChanged(IndicatorType value)
        {
            // The indicator type's integer value is mapped to a brush through a new
            // NumToIndicatorColorConverter instance on every change.
            IndicatorColor = (System.Windows.Media.Brush)new Converter.NumToIndicatorColorConverter().Convert((int)value, typeof(System.Windows.Media.Brush), null, null);

            // Only TrackMaxSpeed and AFBTargetSpeed pull a stored value. Any other type keeps the
            // current IndicatorValue.
            switch (value)
            {
                case IndicatorType.TrackMaxSpeed:
                    IndicatorValue = _additionalIDs[ZFtdID.STREC_MAX_GNT];
                    break;
                case IndicatorType.AFBTargetSpeed:
                    IndicatorValue = _additionalIDs[ZFtdID.ZF_SOLLWERT];
                    break;
            }
        }

        protected override void OnMaximumChanged(double value)
        {
            base.OnMaximumChanged(value);

            // A maximum below 140 gives LabelingFrequency 1, and anything from 140 up gives 2. For
            // example, 120 gives 1 and 160 gives 2.
            LabelingFrequency = (uint)(value < 140.0 ? 1 : 2);
        }

        private static void OnHasKilometerCounterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TachometerGauge).OnHasKilometerCounterChanged((bool)e.NewValue);
        }

        private void OnHasKilometerCounterChanged(bool value)
        {
            if (_digitalDisplay is not null)
            {
                // Clearing first removes the binding to whichever source property was used before.
                BindingOperations.ClearBinding(_digitalDisplay, DigitalDisplay.ValueProperty);
                // True binds DigitalDisplay.Value one way to this gauge's KilometerCounter, false
                // binds it to its Value property, and the display mode is then switched to match.
                var binding = new Binding(value ? "KilometerCounter" : "Value")
                {
                    Source = this,
                    Mode = BindingMode.OneWay,
                };
                BindingOperations.SetBinding(_digitalDisplay, DigitalDisplay.ValueProperty, binding);

                UpdateDigitalDisplayMode(value ? DigitalDisplayMode.KilometreageCounter : DigitalDisplayMode.CurrentSpeed);
            }
        }

        private static void OnExtraSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TachometerGauge).OnExtraSourceChanged((TachometerExtraSource)e.NewValue);
        }

        private void OnExtraSourceChanged(TachometerExtraSource value)
        {
            UpdateExtra(value);
        }

        private void UpdateDigitalDisplayMode(DigitalDisplayMode mode)
        {
            // Because of the null-conditional call, calling this before the template is applied
            // does nothing.
            _digitalDisplay?.SetValue(DigitalDisplay.ModeProperty, mode);
        }
    }
}
