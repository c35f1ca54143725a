/*
 * Serves as a base for gauge controls that hold an IGauge element named "device". A gauge template
 * found for the control is applied to the control and to that element, both on each
 * control-template pass and on Loaded, and the element becomes Device. Each change of
 * SelectedVariant or IsSteuerwagen raises Dirty and then calls the overridable UpdateDevice with
 * both values packed into one number. DidLoad also makes that call once.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Solnetro.WPF;

using ZusiMeterGaugesLib.GaugeTemplates;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    public class GaugeControlBase : UserControl, IGaugeControl
    {
        /// <summary>
        /// The change callback keeps HasVariants in step: a count of 0 gives false and any other
        /// count gives true.
        /// </summary>
        public static readonly DependencyProperty CountVariantsProperty =
            DependencyProperty.Register("CountVariants", typeof(uint), typeof(GaugeControlBase),
                new PropertyMetadata(0u, (d, e) => ((GaugeControlBase)d).HasVariants = ((uint)e.NewValue != 0)));

        public static readonly DependencyProperty HasSteuerwagenButtonProperty =
            DependencyProperty.Register("HasSteuerwagenButton", typeof(bool), typeof(GaugeControlBase),
                new PropertyMetadata(true));

        /// <summary>
        /// Registered read-only, so only code holding this key can change the value. Here that is
        /// the private HasVariants setter. HasVariantsProperty is the public handle for reading and
        /// binding.
        /// </summary>
        private static readonly DependencyPropertyKey _keyHasVariants =
            DependencyProperty.RegisterReadOnly("HasVariants", typeof(bool), typeof(GaugeControlBase),
                new PropertyMetadata(false));
        public static readonly DependencyProperty HasVariantsProperty = _keyHasVariants.DependencyProperty;

        public static readonly DependencyProperty IsSteuerwagenProperty =
            DependencyProperty.Register("IsSteuerwagen", typeof(bool), typeof(GaugeControlBase),
                new PropertyMetadata(false, OnIsSteuerwagenChanged));

        public static readonly DependencyProperty SelectedVariantProperty =
            DependencyProperty.Register("SelectedVariant", typeof(uint), typeof(GaugeControlBase),
                new PropertyMetadata(0u, OnSelectedVariantChanged));

        [Category("Instrument")]
        public uint CountVariants
        {
            get { return (uint)GetValue(CountVariantsProperty); }
            set { SetValue(CountVariantsProperty, value); }
        }

        [Category("Instrument")]
        public bool HasSteuerwagenButton
        {
            get { return (bool)GetValue(HasSteuerwagenButtonProperty); }
            set { SetValue(HasSteuerwagenButtonProperty, value); }
        }

        public bool HasVariants
        {
            get { return (bool)GetValue(HasVariantsProperty); }
            private set { SetValue(_keyHasVariants, value); }
        }

        [Category("Instrument")]
        public bool IsSteuerwagen
        {
            get { return (bool)GetValue(IsSteuerwagenProperty); }
            set { SetValue(IsSteuerwagenProperty, value); }
        }

        [Category("Instrument")]
        public uint SelectedVariant
        {
            get { return (uint)GetValue(SelectedVariantProperty); }
            set { SetValue(SelectedVariantProperty, value); }
        }

        public event EventHandler Dirty;

        /// <summary>
        /// Replaced on every template pass and on load. It is null when no Template is set or no
        /// element named device is an IGauge.
        /// </summary>
        public IGauge Device { get; private set; }

        public string GaugeName { get => GetGaugeName(); }

        public GaugeControlBase()
        {
            Loaded += (s, e) => DidLoad();
        }

        protected virtual void DidLoad()
        {
            var template = GaugeTemplateBase.GetGaugeTemplate(this);
            if (template != null)
                template.ApplyTemplate(this);

            // The property callbacks run only on a change, so the loaded selection is handed on once here.
            UpdateDevice((SelectedVariant << 1) | (uint)(IsSteuerwagen ? 1 : 0));

            IGauge device = this.FindNamedChild("device") as IGauge;
            if (device != null && template != null)
                template.ApplyTemplate(device);

            // Device is assigned only after UpdateDevice has run. An override of UpdateDevice
            // therefore sees whatever the last OnApplyTemplate pass left there.
            Device = device;
        }

        /// <summary>
        /// Runs again each time a control template is applied. The device lives in the control's own
        /// XAML, so Device is known from the first template pass on, before Loaded.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Starts as null so that a pass without a Template clears Device instead of keeping
            // the previous element.
            IGauge device = null;

            base.OnApplyTemplate();

            if (Template != null)
            {
                var template = GaugeTemplateBase.GetGaugeTemplate(this);
                if (template != null)
                    template.ApplyTemplate(this);

                device = this.FindNamedChild("device") as IGauge;
                if (device != null && template != null)
                    template.ApplyTemplate(device);
            }

            Device = device;
        }

        protected virtual string GetGaugeName()
        {
            if (Device != null)
            {
                // The attribute is looked up on the device's runtime type, inherited attributes
                // included, and the first match is used.
                DisplayNameAttribute attr = Device.GetType().GetCustomAttributes(typeof(DisplayNameAttribute), true).FirstOrDefault() as DisplayNameAttribute;
                if (attr != null)
                {
                    return attr.DisplayName;
                }
            }

            // Without a device or attribute, the runtime type name is returned, so a derived
            // control reports its own class name.
            return GetType().Name;
        }
        protected void OnDirty()
        {
            Dirty?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The value carries IsSteuerwagen in bit 0 and SelectedVariant in the bits above it. For
        /// example, variant 2 with IsSteuerwagen true arrives as (2 &lt;&lt; 1) | 1 = 5. A variant
        /// of 2^31 or more loses its top bit in the shift.
        /// </summary>
        protected virtual void UpdateDevice(uint value)
        {
        }

        private static void OnIsSteuerwagenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as GaugeControlBase).OnIsSteuerwagenChanged((bool)e.NewValue);
        }

        private void OnIsSteuerwagenChanged(bool value)
        {
            // Dirty is raised before the device update. The callback runs only when the value
            // actually differs, so setting the same value again raises nothing.
            OnDirty();
            UpdateDevice((SelectedVariant << 1) | (uint)(value ? 1 : 0));
        }

        private static void OnSelectedVariantChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as GaugeControlBase).OnSelectedVariantChanged((uint)e.NewValue);
        }

        private void OnSelectedVariantChanged(uint value)
        {
            OnDirty();
            UpdateDevice((value << 1) | (uint)(IsSteuerwagen ? 1 : 0));
        }
    }
}
