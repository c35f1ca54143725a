/*
 * Shows a speed gauge whose scale maximum is chosen from the list Maxima, with SelectedMaximum as
 * the index into it. Any change of that index raises Dirty and writes Maxima[index] to
 * device.Maximum. The change can come from a property set, a plus/minus knob tick or the load-time
 * match against the device. Coercion keeps Maxima non-empty and the index inside it. The variant
 * knob switches the device's kilometer counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Solnetro.WPF;

using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.GaugeTemplates;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaction logic for Tachometer.xaml
    /// </summary>
    public partial class Tachometer : UserControl, IGaugeControl, IDialRange
    {
        /// <summary>
        /// Default scale maxima. The plus/minus knob steps through Maxima, and SelectedMaximum is an
        /// index into it.
        /// </summary>
        private static readonly double[] _maxima = [ 100.0, 120.0, 140.0, 160.0, 200.0, 250.0, 300.0 ];

        public static readonly DependencyProperty HasKilometerCounterProperty =
            DependencyProperty.Register("HasKilometerCounter", typeof(bool), typeof(Tachometer), new PropertyMetadata(false));

        public static readonly DependencyProperty IndicatorProperty =
            DependencyProperty.Register("Indicator", typeof(IndicatorType), typeof(Tachometer), new PropertyMetadata(IndicatorType.Off));

        /// <summary>
        /// The default list is created once at registration and is shared as the default value by
        /// every Tachometer that never sets Maxima.
        /// </summary>
        public static readonly DependencyProperty MaximaProperty =
            DependencyProperty.Register("Maxima", typeof(List<double>), typeof(Tachometer),
                new PropertyMetadata(_maxima.ToList(), OnMaximaChanged, OnCoerceMaxima));

        public static readonly DependencyProperty SelectedMaximumProperty =
            DependencyProperty.Register("SelectedMaximum", typeof(uint), typeof(Tachometer),
                new PropertyMetadata(0u, OnSelectedMaximumChanged, OnCoerceSelectedMaximum));

        /// <summary>
        /// A change of the variant only raises Dirty; nothing else here reads SelectedVariant.
        /// </summary>
        public static readonly DependencyProperty SelectedVariantProperty =
            DependencyProperty.Register("SelectedVariant", typeof(uint), typeof(Tachometer),
                new PropertyMetadata(0u, (d, e) => (d as Tachometer).OnDirty()));

        [System.ComponentModel.Category("Tachometer")]
        public bool HasKilometerCounter
        {
            get { return (bool)GetValue(HasKilometerCounterProperty); }
            set { SetValue(HasKilometerCounterProperty, value); }
        }

        [System.ComponentModel.Category("Tachometer")]
        public IndicatorType Indicator
        {
            get { return (IndicatorType)GetValue(IndicatorProperty); }
            set { SetValue(IndicatorProperty, value); }
        }

        [System.ComponentModel.Category("Tachometer")]
        public List<double> Maxima
        {
            get { return (List<double>)GetValue(MaximaProperty); }
            set { SetValue(MaximaProperty, value); }
        }

        [System.ComponentModel.Category("Tachometer")]
        public uint SelectedMaximum
        {
            get { return (uint)GetValue(SelectedMaximumProperty); }
            set { SetValue(SelectedMaximumProperty, value); }
        }

        public uint SelectedVariant
        {
            get { return (uint)GetValue(SelectedVariantProperty); }
            set { SetValue(SelectedVariantProperty, value); }
        }

        public event EventHandler Dirty;

        public IGauge Device { get => device; }

        public string GaugeName { get => "Tachometer"; }

        public bool IsSelected { get; set; }

        public Tachometer()
        {
            InitializeComponent();

            Loaded += (s, e) => DidLoad();
        }

        protected void OnDirty()
        {
            Dirty?.Invoke(this, EventArgs.Empty);
        }

        private void KnobVariants_SelectedNotchChanged(object sender, SelectedNotchEventArgs e)
        {
            // Notch 0 turns the device's counter on and every other notch turns it off. This
            // writes to the device directly and leaves this control's HasKilometerCounter
            // unchanged.
            device.HasKilometerCounter = e.SelectedNotch == 0;
        }

        private void PlusMinusKnob_Tick(object sender, PlusMinusKnobEventArgs e)
        {
            // Overflow is cleared on every tick, even a tick that cannot move past either end of
            // the list.
            device.ClearOverflow();

            if (e.Upwards)
            {
                // Stops at the last entry of Maxima, so there an upward tick changes only the
                // overflow state.
                if (SelectedMaximum < Maxima.Count - 1)
                {
                    // The pre-increment sets SelectedMaximum, and its change callback already
                    // writes device.Maximum and raises Dirty. This assignment writes the same
                    // entry again. For example, index 3 of the defaults (160) steps to 4, and the
                    // maximum becomes 200.
                    device.Maximum = Maxima[(int)++SelectedMaximum];
                }
            }
            else
            {
                if (SelectedMaximum != 0u)
                {
                    device.Maximum = Maxima[(int)--SelectedMaximum];
                }
            }
        }

        private void DidLoad()
        {
            IGaugeTemplate template = GaugeTemplateBase.GetGaugeTemplate(this);
            if (template != null)
            {
                template.ApplyTemplate(this);
                // device is used without a null check here and below, so the element must exist by
                // the time Loaded fires.
                template.ApplyTemplate(device);
            }

            double maximum = device.Maximum;
            // Matches the index to a maximum the device already has, by exact double equality,
            // taking the first equal entry. For example, with the defaults and index 0, a device
            // maximum of 160 differs from 100. It is found at index 3, and SelectedMaximum becomes
            // 3.
            if (maximum != Maxima[(int)SelectedMaximum])
            {
                bool found = false;
                for (int i = 0; i < Maxima.Count; i++)
                {
                    if (Maxima[i] == maximum)
                    {
                        SelectedMaximum = (uint)i;
                        found = true;
                        break;
                    }
                }

                // A maximum that is not in the list falls back to the first entry, and so does
                // the index.
                if (!found)
                {
                    // If SelectedMaximum is already 0, this set changes nothing and its callback
                    // does not run. That is why the next line writes the first maximum itself.
                    SelectedMaximum = 0;
                    device.Maximum = Maxima[0];
                }
            }
        }

        private static void OnMaximaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Tachometer).OnMaximaChanged((List<double>)e.NewValue);
        }

        private void OnMaximaChanged(List<double> value)
        {
            // Only an index past the new end is moved; an index that still fits is kept. For
            // example, index 5 with a new three-entry list becomes 2.
            if (SelectedMaximum >= value.Count)
                SelectedMaximum = (uint)Math.Max(0, value.Count - 1);
        }

        private static object OnCoerceMaxima(DependencyObject d, object baseValue)
        {
            return OnCoerceMaxima((List<double>)baseValue);
        }

        private static List<double> OnCoerceMaxima(List<double> baseValue)
        {
            // A null or empty list is replaced by a new copy of the defaults, so each set of
            // Maxima yields at least one entry.
            return baseValue != null && baseValue.Count >= 1
                ? baseValue
                : [.. _maxima];
        }

        private static object OnCoerceSelectedMaximum(DependencyObject d, object baseValue)
        {
            return (d as Tachometer).OnCoerceSelectedMaximum((uint)baseValue);
        }

        private uint OnCoerceSelectedMaximum(uint baseValue)
        {
            // Clamps to the range 0 to Count - 1, so with seven maxima, 9 becomes 6. A uint above
            // int.MaxValue turns negative in the int cast and therefore ends at 0.
            return (uint)Math.Max(0, Math.Min(Maxima.Count - 1, (int)baseValue));
        }

        private static void OnSelectedMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Tachometer).OnSelectedMaximumChanged((uint)e.NewValue);
        }

        private void OnSelectedMaximumChanged(uint value)
        {
            OnDirty();
            // The callback receives the coerced value, so the index fits Maxima as it stood when
            // the value was set.
            device.Maximum = Maxima[(int)value];
        }
    }

}
