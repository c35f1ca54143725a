/*
 * A WPF control for a pointer gauge. It holds the measured Value, its range, the dial angles and
 * the display options as dependency properties, and maps Value and IndicatorValue onto angles
 * (NeedlePos, IndicatorPos) through CalcNeedlePos whenever a value, the range or an angle changes.
 * Incoming FTD data is matched against FtdID and a set of additional IDs and scaled by
 * ValueMultiplier. Changes that alter the look raise Dirty. ClassicStyle switches a RoundDial
 * found in the applied template between two style presets, saving and restoring the digital
 * display and overflow LED settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Common;
using ZusiMeterGaugesLib.Editors;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.GaugeTemplates;
using ZusiMeterGaugesLib.Interfaces;
using ZusiMeterGaugesLib.Managers;

namespace ZusiMeterGaugesLib.Gauges
{
    public class Gauge : Control, IGauge, IGaugeControl
    {
        /// <summary>
        /// The Dial named PART_Dial in the current template. It is null until OnApplyTemplate has
        /// run, or when that part is missing or is not a Dial, and then ClassicStyle has no effect.
        /// </summary>
        Dial _dial;
        /// <summary>
        /// Values saved by ApplyClassicStyle before it forces the digital display and overflow LED
        /// off, and restored by ApplyDefaultStyle. Both start false, so switching to the default
        /// style without an earlier classic switch sets both options to false.
        /// </summary>
        bool _bakHasDigitalDisplay;
        bool _bakHasOverflowLED;

        /// <summary>
        /// Properties with a change callback either recompute NeedlePos and IndicatorPos (Value,
        /// IndicatorValue, Minimum, Maximum, dial angles) or raise Dirty through OnPropertyDirty or
        /// their own handlers. Properties without one only feed the template.
        /// </summary>
        public static readonly DependencyProperty ClassicStyleProperty = DependencyProperty.Register("ClassicStyle", typeof(bool), typeof(Gauge), new PropertyMetadata(false, OnClassicStyleChanged));
        public static readonly DependencyProperty ExtraProperty = DependencyProperty.Register("Extra", typeof(double), typeof(Gauge), new PropertyMetadata(0.0));
        public static readonly DependencyProperty GaugeNameProperty = DependencyProperty.Register("GaugeName", typeof(string), typeof(Gauge), new PropertyMetadata("Gauge"));
        public static readonly DependencyProperty GaugeNameFontSizeProperty = DependencyProperty.Register("GaugeNameFontSize", typeof(double), typeof(Gauge), new PropertyMetadata(12.0));
        public static readonly DependencyProperty HasDigitalDisplayProperty = DependencyProperty.Register("HasDigitalDisplay", typeof(bool), typeof(Gauge), new PropertyMetadata(false, OnPropertyDirty));
        public static readonly DependencyProperty HasExtraProperty = DependencyProperty.Register("HasExtra", typeof(bool), typeof(Gauge), new PropertyMetadata(false));
        public static readonly DependencyProperty HasOverflowLEDProperty = DependencyProperty.Register("HasOverflowLED", typeof(bool), typeof(Gauge), new PropertyMetadata(false, OnPropertyDirty));
        public static readonly DependencyProperty HasPassepartoutProperty = DependencyProperty.Register("HasPassepartout", typeof(bool), typeof(Gauge), new PropertyMetadata(false));
        public static readonly DependencyProperty IndicatorProperty = DependencyProperty.Register("Indicator", typeof(IndicatorType), typeof(Gauge), new PropertyMetadata(IndicatorType.Off, OnIndicatorChanged));
        public static readonly DependencyProperty IndicatorColorProperty = DependencyProperty.Register("IndicatorColor", typeof(Brush), typeof(Gauge), new PropertyMetadata());
        /// <summary>
        /// Each change recomputes IndicatorPos through CalcNeedlePos, so the indicator follows the
        /// same range, clamping and Overflow rules as the needle.
        /// </summary>
        public static readonly DependencyProperty IndicatorValueProperty = DependencyProperty.Register("IndicatorValue", typeof(double), typeof(Gauge), new PropertyMetadata(0.0, OnIndicatorValueChanged));
        public static readonly DependencyProperty IndicatorPosProperty = DependencyProperty.Register("IndicatorPos", typeof(double), typeof(Gauge), new PropertyMetadata(0.0));
        public static readonly DependencyProperty IsSteuerwagenProperty = DependencyProperty.Register("IsSteuerwagen", typeof(bool), typeof(Gauge), new PropertyMetadata(false, OnIsSteuerwagenChanged));
        public static readonly DependencyProperty LabelingFrequencyProperty = DependencyProperty.Register("LabelingFrequency", typeof(uint), typeof(Gauge), new PropertyMetadata((uint)1));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(Gauge), new PropertyMetadata(100.0, OnMaximumChanged));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(Gauge), new PropertyMetadata(0.0, OnMinimumChanged));
        public static readonly DependencyProperty NeedleColorProperty = DependencyProperty.Register("NeedleColor", typeof(Brush), typeof(Gauge), new PropertyMetadata(Brushes.Yellow, OnNeedleColorChanged));
        public static readonly DependencyProperty NeedleFaceProperty = DependencyProperty.Register("NeedleFace", typeof(NeedleFaceType), typeof(Gauge), new PropertyMetadata(NeedleFaceType.Simple, OnPropertyDirty));
        public static readonly DependencyProperty NeedlePosProperty = DependencyProperty.Register("NeedlePos", typeof(double), typeof(Gauge), new PropertyMetadata(0.0));
        public static readonly DependencyProperty NumDecimalsProperty = DependencyProperty.Register("NumDecimals", typeof(uint), typeof(Gauge), new PropertyMetadata((uint)0, OnPropertyDirty));
        /// <summary>
        /// Overflow can only be written through this key, that is, from CalcNeedlePos,
        /// ClearOverflow or a derived class via the protected setter.
        /// </summary>
        static readonly DependencyPropertyKey _keyOverflow = DependencyProperty.RegisterReadOnly("Overflow", typeof(bool), typeof(Gauge), new PropertyMetadata(false));
        public static readonly DependencyProperty OverflowProperty = _keyOverflow.DependencyProperty;
        public static readonly DependencyProperty SmallTickFrequencyProperty = DependencyProperty.Register("SmallTickFrequency", typeof(double), typeof(Gauge), new PropertyMetadata(0.0));
        public static readonly DependencyProperty SuppressFirstTickLabelProperty = DependencyProperty.Register("SuppressFirstTickLabel", typeof(bool), typeof(Gauge), new PropertyMetadata(false));
        public static readonly DependencyProperty TickFrequencyProperty = DependencyProperty.Register("TickFrequency", typeof(double), typeof(Gauge), new PropertyMetadata(10.0));
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(MeasuringUnit), typeof(Gauge), new PropertyMetadata(MeasuringUnit.None));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(Gauge), new PropertyMetadata(0.0, OnValueChanged));
        public static readonly DependencyProperty ValueMultiplierProperty = DependencyProperty.Register("ValueMultiplier", typeof(double), typeof(Gauge), new PropertyMetadata(1.0));
        public static readonly DependencyProperty DialColorProperty = DependencyProperty.Register("DialColor", typeof(Brush), typeof(Gauge), new PropertyMetadata(Brushes.WhiteSmoke));
        public static readonly DependencyProperty DialScaleProperty = DependencyProperty.Register("DialScale", typeof(double), typeof(Gauge), new PropertyMetadata(1.0));
        /// <summary>
        /// With the defaults of -135 and 135 the needle sweeps 270 units from Minimum to Maximum.
        /// Changing either end repositions both needle and indicator at once.
        /// </summary>
        public static readonly DependencyProperty DialStartAngleProperty = DependencyProperty.Register("DialStartAngle", typeof(double), typeof(Gauge), new PropertyMetadata(-135.0, OnDialAngleChanged));
        public static readonly DependencyProperty DialEndAngleProperty = DependencyProperty.Register("DialEndAngle", typeof(double), typeof(Gauge), new PropertyMetadata(135.0, OnDialAngleChanged));
        public static readonly DependencyProperty DialStrokeThicknessProperty = DependencyProperty.Register("DialStrokeThickness", typeof(double), typeof(Gauge), new PropertyMetadata(2.0));
        public static readonly DependencyProperty DrawDialRangeProperty = DependencyProperty.Register("DrawDialRange", typeof(bool), typeof(Gauge), new PropertyMetadata(true));
        public static readonly DependencyProperty LabelPositionProperty = DependencyProperty.Register("LabelPosition", typeof(LabelPosition), typeof(Gauge), new PropertyMetadata(LabelPosition.Outside));
        public static readonly DependencyProperty SmallTickLengthProperty = DependencyProperty.Register("SmallTickLength", typeof(double), typeof(Gauge), new PropertyMetadata(4.0));
        public static readonly DependencyProperty TickLengthProperty = DependencyProperty.Register("TickLength", typeof(double), typeof(Gauge), new PropertyMetadata(6.0));
        public static readonly DependencyProperty FtdIDProperty = DependencyProperty.Register("FtdID", typeof(ZFtdID), typeof(Gauge), new PropertyMetadata((ZFtdID)0));

        /// <summary>
        /// These four read-only layout values are written only by ApplyClassicStyle and
        /// ApplyDefaultStyle. Their registered defaults equal what ApplyDefaultStyle sets.
        /// </summary>
        static readonly DependencyPropertyKey _gaugeNameAlignmentKey = DependencyProperty.RegisterReadOnly("GaugeNameAlignment", typeof(VerticalAlignment), typeof(Gauge), new PropertyMetadata(VerticalAlignment.Top));
        public static readonly DependencyProperty GaugeNameAlignmentProperty = _gaugeNameAlignmentKey.DependencyProperty;

        static readonly DependencyPropertyKey _gaugeNameMarginKey = DependencyProperty.RegisterReadOnly("GaugeNameMargin", typeof(Thickness), typeof(Gauge), new PropertyMetadata(new Thickness(0.0, 55, 0.0, 0.0)));
        public static readonly DependencyProperty GaugeNameMarginProperty = _gaugeNameMarginKey.DependencyProperty;

        static readonly DependencyPropertyKey _unitDisplayAlignmentKey = DependencyProperty.RegisterReadOnly("UnitDisplayAlignment", typeof(VerticalAlignment), typeof(Gauge), new PropertyMetadata(VerticalAlignment.Bottom));
        public static readonly DependencyProperty UnitDisplayAlignmentProperty = _unitDisplayAlignmentKey.DependencyProperty;

        static readonly DependencyPropertyKey _unitDisplayMarginKey = DependencyProperty.RegisterReadOnly("UnitDisplayMargin", typeof(Thickness), typeof(Gauge), new PropertyMetadata(new Thickness(0.0, 0.0, 0.0, 20)));
        public static readonly DependencyProperty UnitDisplayMarginProperty = _unitDisplayMarginKey.DependencyProperty;

        /// <summary>
        /// Setting this changes many other properties at once (theme, needle, ticks, padding,
        /// layout), which is why the property grid is told to refresh all properties.
        /// </summary>
        [Category("Instrument")]
        [DisplayName("alternativer Stil")]
        [Description("Skala mit außen liegender Teilung und innen liegender Beschriftung")]
        [RefreshProperties(RefreshProperties.All)]
        public bool ClassicStyle
        {
            get { return (bool)GetValue(ClassicStyleProperty); }
            set { SetValue(ClassicStyleProperty, value); }
        }

        [Category("Instrument")]
        public double Extra
        {
            get { return (double)GetValue(ExtraProperty); }
            set { SetValue(ExtraProperty, value); }
        }

        [Category("Instrument")]
        public string GaugeName
        {
            get { return (string)GetValue(GaugeNameProperty); }
            set { SetValue(GaugeNameProperty, value); }
        }

        [Category("Instrument")]
        public double GaugeNameFontSize
        {
            get { return (double)GetValue(GaugeNameFontSizeProperty); }
            set { SetValue(GaugeNameFontSizeProperty, value); }
        }

        [Category("Instrument")]
        [DisplayName("Digitalanzeige")]
        [Editor(typeof(HasDigitalDisplayEditor), typeof(HasDigitalDisplayEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Instrument hat eine zusätzliche Digitalanzeige")]
        public bool HasDigitalDisplay
        {
            get { return (bool)GetValue(HasDigitalDisplayProperty); }
            set { SetValue(HasDigitalDisplayProperty, value); }
        }

        [Category("Instrument")]
        public bool HasExtra
        {
            get { return (bool)GetValue(HasExtraProperty); }
            set { SetValue(HasExtraProperty, value); }
        }

        [Category("Instrument")]
        [DisplayName("Überlauf-LED")]
        [Description("LED zur Anzeige, dass der Wert den Skalenbereich über- oder unterschritten hat")]
        public bool HasOverflowLED
        {
            get { return (bool)GetValue(HasOverflowLEDProperty); }
            set { SetValue(HasOverflowLEDProperty, value); }
        }

        [Category("Instrument")]
        public bool HasPassepartout
        {
            get { return (bool)GetValue(HasPassepartoutProperty); }
            set { SetValue(HasPassepartoutProperty, value); }
        }

        [Category("Instrument")]
        public IndicatorType Indicator
        {
            get { return (IndicatorType)GetValue(IndicatorProperty); }
            set { SetValue(IndicatorProperty, value); }
        }

        [Category("Instrument")]
        public Brush IndicatorColor
        {
            get { return (Brush)GetValue(IndicatorColorProperty); }
            set { SetValue(IndicatorColorProperty, value); }
        }

        [Category("Instrument")]
        public double IndicatorValue
        {
            get { return (double)GetValue(IndicatorValueProperty); }
            set { SetValue(IndicatorValueProperty, value); }
        }

        [Browsable(false)]
        public double IndicatorPos
        {
            get { return (double)GetValue(IndicatorPosProperty); }
            set { SetValue(IndicatorPosProperty, value); }
        }

        [Category("Instrument")]
        public bool IsSteuerwagen
        {
            get { return (bool)GetValue(IsSteuerwagenProperty); }
            set { SetValue(IsSteuerwagenProperty, value); }
        }

        [Category("Instrument")]
        public uint LabelingFrequency
        {
            get { return (uint)GetValue(LabelingFrequencyProperty); }
            set { SetValue(LabelingFrequencyProperty, value); }
        }

        /// <summary>
        /// Lowering Maximum below the current Value or IndicatorValue pulls those values down to
        /// it. See OnMaximumChanged.
        /// </summary>
        [Category("Instrument")]
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        [Category("Instrument")]
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        [Category("Farben")]
        [DisplayName("Zeigerfarbe")]
        [Description("Die Farbe des Zeigers")]
        public Brush NeedleColor
        {
            get { return (Brush)GetValue(NeedleColorProperty); }
            set { SetValue(NeedleColorProperty, value); }
        }

        [Category("Instrument")]
        [DisplayName("Zeigertyp")]
        [Description("Ändert das Aussehen des Zeigers")]
        public NeedleFaceType NeedleFace
        {
            get { return (NeedleFaceType)GetValue(NeedleFaceProperty); }
            set { SetValue(NeedleFaceProperty, value); }
        }

        /// <summary>
        /// Computed output, not user input: CalcNeedlePos writes the angle here, in the units of
        /// DialStartAngle and DialEndAngle, and the template rotates the needle by it.
        /// </summary>
        [Browsable(false)]
        public double NeedlePos
        {
            get { return (double)GetValue(NeedlePosProperty); }
            set { SetValue(NeedlePosProperty, value); }
        }

        [Category("Instrument")]
        [DisplayName("Nachkommastellen")]
        [Description("Anzahl der Nachkommastellen der Digitalanzeige")]
        [Editor(typeof(NumDecimalsEditor), typeof(NumDecimalsEditor))]
        public uint NumDecimals
        {
            get { return (uint)GetValue(NumDecimalsProperty); }
            set { SetValue(NumDecimalsProperty, value); }
        }

        /// <summary>
        /// Latches: CalcNeedlePos sets it when a value falls outside the range but never resets it.
        /// Only ClearOverflow or a derived class clears it.
        /// </summary>
        public bool Overflow
        {
            get { return (bool)GetValue(OverflowProperty); }
            protected set { SetValue(_keyOverflow, value); }
        }

        [Category("Instrument")]
        public double SmallTickFrequency
        {
            get { return (double)GetValue(SmallTickFrequencyProperty); }
            set { SetValue(SmallTickFrequencyProperty, value); }
        }

        [Category("Instrument")]
        public bool SuppressFirstTickLabel
        {
            get { return (bool)GetValue(SuppressFirstTickLabelProperty); }
            set { SetValue(SuppressFirstTickLabelProperty, value); }
        }

        [Category("Instrument")]
        public double TickFrequency
        {
            get { return (double)GetValue(TickFrequencyProperty); }
            set { SetValue(TickFrequencyProperty, value); }
        }

        [Category("Instrument")]
        public MeasuringUnit Unit
        {
            get { return (MeasuringUnit)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        /// <summary>
        /// Every change moves the needle through OnValueChanged. Values outside Minimum..Maximum
        /// are kept as they are; only the needle angle is clamped, and Overflow is set.
        /// </summary>
        [Category("Instrument")]
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Applied only to numbers arriving through SetFtdData, for FtdID and for the additional
        /// IDs alike. Values set directly on Value are not scaled.
        /// </summary>
        [Category("Instrument")]
        public double ValueMultiplier
        {
            get { return (double)GetValue(ValueMultiplierProperty); }
            set { SetValue(ValueMultiplierProperty, value); }
        }

        public Brush DialColor
        {
            get { return (Brush)GetValue(DialColorProperty); }
            set { SetValue(DialColorProperty, value); }
        }

        [Category("Instrument")]
        public double DialScale
        {
            get { return (double)GetValue(DialScaleProperty); }
            set { SetValue(DialScaleProperty, value); }
        }

        [Category("Instrument")]
        public double DialStartAngle
        {
            get { return (double)GetValue(DialStartAngleProperty); }
            set { SetValue(DialStartAngleProperty, value); }
        }

        [Category("Instrument")]
        public double DialEndAngle
        {
            get { return (double)GetValue(DialEndAngleProperty); }
            set { SetValue(DialEndAngleProperty, value); }
        }

        [Category("Instrument")]
        public double DialStrokeThickness
        {
            get { return (double)GetValue(DialStrokeThicknessProperty); }
            set { SetValue(DialStrokeThicknessProperty, value); }
        }

        [Category("Dial")]
        public bool DrawDialRange
        {
            get { return (bool)GetValue(DrawDialRangeProperty); }
            set { SetValue(DrawDialRangeProperty, value); }
        }

        [Category("Dial")]
        public LabelPosition LabelPosition
        {
            get { return (LabelPosition)GetValue(LabelPositionProperty); }
            set { SetValue(LabelPositionProperty, value); }
        }

        [Category("Instrument")]
        public double SmallTickLength
        {
            get { return (double)GetValue(SmallTickLengthProperty); }
            set { SetValue(SmallTickLengthProperty, value); }
        }

        [Category("Instrument")]
        public double TickLength
        {
            get { return (double)GetValue(TickLengthProperty); }
            set { SetValue(TickLengthProperty, value); }
        }

        [Category("Instrument")]
        public ZFtdID FtdID
        {
            get { return (ZFtdID)GetValue(FtdIDProperty); }
            set { SetValue(FtdIDProperty, value); }
        }

        public VerticalAlignment GaugeNameAlignment
        {
            get { return (VerticalAlignment)GetValue(GaugeNameAlignmentProperty); }
            private set { SetValue(_gaugeNameAlignmentKey, value); }
        }

        public Thickness GaugeNameMargin
        {
            get { return (Thickness)GetValue(GaugeNameMarginProperty); }
            private set { SetValue(_gaugeNameMarginKey, value); }
        }

        public VerticalAlignment UnitDisplayAlignment
        {
            get { return (VerticalAlignment)GetValue(UnitDisplayAlignmentProperty); }
            private set { SetValue(_unitDisplayAlignmentKey, value); }
        }

        public Thickness UnitDisplayMargin
        {
            get { return (Thickness)GetValue(UnitDisplayMarginProperty); }
            private set { SetValue(_unitDisplayMarginKey, value); }
        }

        /// <summary>
        /// The control acts as its own device, so IGaugeControl callers reach the IGauge members on
        /// the same instance.
        /// </summary>
        public IGauge Device => this;

        public event EventHandler Dirty;

        /// <summary>
        /// Maps each extra FTD ID to its last received value, already scaled by ValueMultiplier.
        /// The keys are the subscription list that GetAdditionalIDs reports.
        /// </summary>
        protected Dictionary<ZFtdID, double> _additionalIDs = new Dictionary<ZFtdID, double>();

        static Gauge()
        {
            // Makes the control look up its default style by the Gauge type instead of inheriting
            // the Control style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Gauge), new FrameworkPropertyMetadata(typeof(Gauge)));

            // Registers change callbacks for the inherited Background and Foreground so that
            // colour changes raise Dirty like the gauge's own appearance properties.
            BackgroundProperty.AddOwner(typeof(Gauge), new FrameworkPropertyMetadata(OnPropertyDirty));
            ForegroundProperty.AddOwner(typeof(Gauge), new FrameworkPropertyMetadata(OnPropertyDirty));
        }

        public Gauge()
        {
            // Loaded can fire more than once, for example after the control is removed and added
            // again, so DidLoad may run repeatedly.
            Loaded += (s, e) => DidLoad();
        }

        #region public

        /// <summary>
        /// The only public way to reset the latched Overflow flag after a value has returned into
        /// range.
        /// </summary>
        public void ClearOverflow()
        {
            Overflow = false;
        }

        /// <summary>
        /// Returns the live key collection, not a copy, so it reflects later calls to
        /// SetAdditionalIDs.
        /// </summary>
        public virtual IEnumerable<ZFtdID> GetAdditionalIDs()
        {
            return _additionalIDs.Keys;
        }

        public virtual IEnumerable<ZProgID> GetProgIDs()
        {
            // The base gauge needs no program data, so it returns an empty array.
            return Array.Empty<ZProgID>();
        }

        /// <summary>
        /// Resets to 0 only when Value has no Binding or MultiBinding, so a bound Value keeps
        /// following its source instead of being overwritten by a local value.
        /// </summary>
        public virtual void ResetValue()
        {
            var binding = BindingOperations.GetBinding(this, ValueProperty);
            var multiBinding = BindingOperations.GetMultiBinding(this, ValueProperty);
            if (binding == null && multiBinding == null)
                Value = 0;
        }

        /// <summary>
        /// Merges the new IDs into the existing ones instead of replacing them, and resets every
        /// stored value to 0. For example, with {A: 5} and the input [A, B, B] the result is {A: 0,
        /// B: 0}.
        /// </summary>
        public void SetAdditionalIDs(IEnumerable<ZFtdID> collection)
        {
            // The old keys are copied into a list first because the dictionary is cleared before
            // it is refilled.
            var keys = new List<ZFtdID>(_additionalIDs.Keys);
            keys.AddRange(collection);

            _additionalIDs.Clear();
            foreach (var key in keys.Distinct())
            {
                _additionalIDs[key] = 0;
            }
        }

        /// <summary>
        /// Walks all received pairs. A pair whose ID equals FtdID drives Value, and a pair whose ID
        /// is in _additionalIDs updates its stored value. One pair can do both.
        /// </summary>
        public virtual bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            var additionalUpdated = false;
            foreach (var pair in e.Values)
            {
                if (pair.ID == FtdID)
                {
                    try
                    {
                        // The raw value is read as float and scaled, so with a multiplier of 3.6
                        // an incoming 10 becomes 36. If the conversion throws, the exception is
                        // swallowed and Value keeps its previous reading.
                        Value = pair.GetValue<float>() * ValueMultiplier;
                    }
                    catch { }
                }
                // Unlike the FtdID branch, this conversion has no try block, so a failing GetValue
                // here leaves the method with an exception.
                if (_additionalIDs.ContainsKey(pair.ID))
                {
                    _additionalIDs[pair.ID] = pair.GetValue<float>() * ValueMultiplier;
                    additionalUpdated = true;
                }
            }
            // True means at least one additional value changed, so a caller knows whether anything
            // beyond Value needs redrawing. Changes to Value alone return false.
            return additionalUpdated;
        }

        public virtual void SetProgData(ProgDataReceivedEventArgs e) { }

        #endregion

        /// <summary>
        /// Recomputes both angles from the current properties, then raises RegisterGaugeEvent as a
        /// bubbling routed event with this gauge as source, so an ancestor can pick the gauge up
        /// once it is in the visual tree.
        /// </summary>
        public virtual void DidLoad()
        {
            IndicatorPos = CalcNeedlePos(IndicatorValue);
            NeedlePos = CalcNeedlePos(Value);
            RaiseEvent(new RoutedEventArgs(GaugeEventsManager.RegisterGaugeEvent, this));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (Template != null)
            {
                // A ClassicStyle set before the first template found no dial; it is applied now.
                bool missedClassicStyle = _dial == null && ClassicStyle;
                _dial = Template.FindName("PART_Dial", this) as Dial;
                if (missedClassicStyle)
                {
                    OnClassicStyleChanged(true);
                }
            }

            // The attached gauge template, if any, is applied after the dial part has been looked
            // up, so it works on the fully built visual tree.
            IGaugeTemplate template = GaugeTemplateBase.GetGaugeTemplate(this);
            if (template == null) return;
            template.ApplyTemplate(this);
        }

        protected virtual string GetGaugeName()
        {
            // The name comes from the first DisplayNameAttribute on the runtime type or its bases,
            // falling back to the bare type name. A subclass with no attribute reports its own
            // class name.
            var attr = GetType().GetCustomAttributes(typeof(DisplayNameAttribute), true).FirstOrDefault() as DisplayNameAttribute;
            if (attr != null)
                return attr.DisplayName;
            else
                return GetType().Name;
        }

        /// <summary>
        /// Central point for raising Dirty. It does nothing when no handler is attached.
        /// </summary>
        protected void OnDirty()
        {
            Dirty?.Invoke(this, EventArgs.Empty);
        }

        #region private

        private static void OnClassicStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge)?.OnClassicStyleChanged((bool)e.NewValue);
        }

        /// <summary>
        /// _dial is found in OnApplyTemplate. If ClassicStyle is set before the template has been
        /// applied, OnApplyTemplate applies it then. If the part is not a RoundDial, nothing is
        /// applied and Dirty is not raised.
        /// </summary>
        private void OnClassicStyleChanged(bool value)
        {
            // Only applicable for RoundDial
            if (_dial is RoundDial)
            {
                // The two presets are not complementary in every respect: each sets its own
                // explicit values, so custom settings made between switches, such as tick lengths
                // or padding, are overwritten.
                if (value)
                    ApplyClassicStyle();
                else
                    ApplyDefaultStyle();

                // Dirty may already have fired several times during the preset, because properties
                // such as HasDigitalDisplay, NeedleFace and NeedleColor raise it themselves. This
                // call adds one final notification.
                OnDirty();
            }
        }

        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge).OnMaximumChanged((double)e.NewValue);
        }

        /// <summary>
        /// A value above the new maximum is pulled down with SetCurrentValue, which keeps any
        /// binding on Value in place. The resulting change callback recomputes NeedlePos. Otherwise
        /// the position is recomputed directly because the range has changed. IndicatorValue is
        /// handled the same way.
        /// </summary>
        protected virtual void OnMaximumChanged(double value)
        {
            if (Value > value)
            {
                // Since the value lands exactly on Maximum, the recomputed angle is DialEndAngle
                // and no new Overflow is raised.
                SetCurrentValue(ValueProperty, value);
            }
            else
            {
                NeedlePos = CalcNeedlePos(Value);
            }

            if (IndicatorValue > value)
            {
                SetCurrentValue(IndicatorValueProperty, value);
            }
            else
            {
                IndicatorPos = CalcNeedlePos(IndicatorValue);
            }
        }

        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge).OnMinimumChanged((double)e.NewValue);
        }

        /// <summary>
        /// Mirror image of OnMaximumChanged: values below the new minimum are raised to it, and the
        /// others only get new positions. For example, with range 0..100, Value 20 and a new
        /// Minimum of 50, Value becomes 50 and the needle goes to DialStartAngle.
        /// </summary>
        protected virtual void OnMinimumChanged(double value)
        {
            if (Value < value)
            {
                SetCurrentValue(ValueProperty, value);
            }
            else
            {
                NeedlePos = CalcNeedlePos(Value);
            }

            if (IndicatorValue < value)
            {
                SetCurrentValue(IndicatorValueProperty, value);
            }
            else
            {
                IndicatorPos = CalcNeedlePos(IndicatorValue);
            }
        }

        private static void OnIndicatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge).OnIndicatorChanged((IndicatorType)e.NewValue);
        }

        /// <summary>
        /// The base class ignores changes to Indicator. Derived gauges can react by overriding
        /// this.
        /// </summary>
        protected virtual void OnIndicatorChanged(IndicatorType value) { }


        private static void OnIndicatorValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge).OnIndicatorValueChanged((double)e.NewValue);
        }

        protected void OnIndicatorValueChanged(double newValue)
        {
            IndicatorPos = CalcNeedlePos(newValue);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge).OnValueChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// The old value is passed on only for overrides. The base gauge uses just the new value.
        /// </summary>
        protected virtual void OnValueChanged(double oldValue, double newValue)
        {
            NeedlePos = CalcNeedlePos(newValue);
        }

        private static void OnDialAngleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge).OnDialAngleChanged();
        }

        /// <summary>
        /// Both positions depend on the angle range, so both are recomputed even when only one end
        /// changed.
        /// </summary>
        private void OnDialAngleChanged()
        {
            NeedlePos = CalcNeedlePos(Value);
            IndicatorPos = CalcNeedlePos(IndicatorValue);
        }

        private static void OnIsSteuerwagenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge).OnIsSteuerwagenChanged((bool)e.NewValue);
        }

        /// <summary>
        /// Virtual so that derived gauges can adjust themselves. The base behaviour only reports
        /// the change through Dirty.
        /// </summary>
        protected virtual void OnIsSteuerwagenChanged(bool value)
        {
            OnDirty();
        }

        /// <summary>
        /// Shared callback for the appearance properties. The null-conditional call leaves it
        /// inactive for objects that are not a Gauge.
        /// </summary>
        private static void OnPropertyDirty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge)?.OnDirty();
        }

        private void ApplyClassicStyle()
        {
            // The whole preset depends on the dial being a RoundDial. With any other dial nothing
            // changes, not even the style-independent properties.
            var dial = _dial as RoundDial;
            if (dial != null)
            {
                dial.DrawDialRange = false;
                dial.LabelPosition = LabelPosition.Inside;
                // The theme is applied first, and the explicit needle, tick and layout values
                // below are assigned after it.
                GaugeThemeManager.ApplyTheme(this, GaugeTheme.WhiteOnBlack);

                // The digital display and overflow LED settings are saved before they are forced
                // off, so that ApplyDefaultStyle can restore them. The property callback fires only
                // on a real change, so setting ClassicStyle to true twice does not overwrite the
                // saved values.
                _bakHasDigitalDisplay = HasDigitalDisplay;
                _bakHasOverflowLED = HasOverflowLED;
                // Both assignments raise Dirty through OnPropertyDirty when they actually change a
                // value.
                HasDigitalDisplay = false;
                HasOverflowLED = false;

                // ClassicStyle
                NeedleColor = Application.Current.FindResource(GaugeColors.Needle_RedBrushKey) as Brush;
                NeedleFace = NeedleFaceType.VDO;
                // The classic layout pulls the dial almost to the edge (padding 2 instead of 40)
                // and lengthens the ticks to 16 and 19, so the tick marks run along the outside.
                Padding = new Thickness(2);
                SmallTickLength = 16;
                TickLength = 19;

                // GaugeName
                GaugeNameAlignment = VerticalAlignment.Bottom;
                // UnitDisplayAlignment keeps its Bottom default in both styles. Only the margins
                // change, and the name moves from above the centre to the lower edge.
                GaugeNameMargin = new Thickness(0.0, 0.0, 0.0, 16);

                // UnitDisplay
                UnitDisplayMargin = new Thickness(0.0, 0.0, 0.0, 60);
            }
        }

        private void ApplyDefaultStyle()
        {
            var dial = _dial as RoundDial;
            if (dial != null)
            {
                // Restores range drawing and outside labels on the dial and switches to the theme
                // that GaugeThemeManager reports as default for this gauge.
                dial.DrawDialRange = true;
                dial.LabelPosition = LabelPosition.Outside;
                GaugeThemeManager.ApplyTheme(this, GaugeThemeManager.GetDefaultTheme(this));

                // Restores the settings saved by ApplyClassicStyle, so an overflow LED that was on
                // before the classic switch comes back.
                HasDigitalDisplay = _bakHasDigitalDisplay;
                HasOverflowLED = _bakHasOverflowLED;

                // Default
                Padding = new Thickness(40.0);
                NeedleColor = Application.Current.FindResource(GaugeColors.Needle_YellowBrushKey) as Brush;
                NeedleFace = NeedleFaceType.Simple;
                // The tick lengths of 4 and 6 equal the registered defaults, but they are set here
                // as local values rather than cleared.
                SmallTickLength = 4.0;
                TickLength = 6.0;

                // GaugeName
                GaugeNameAlignment = VerticalAlignment.Top;
                // Equals the registered default of GaugeNameMargin, as the unit margin below
                // equals its own default.
                GaugeNameMargin = new Thickness(0.0, 55, 0.0, 0.0);

                // UnitDisplay
                UnitDisplayMargin = new Thickness(0.0, 0.0, 0.0, 20);
            }
        }

        /// <summary>
        /// Maps a value linearly from Minimum..Maximum onto DialStartAngle..DialEndAngle. Virtual,
        /// so a derived gauge can use a non-linear scale.
        /// </summary>
        protected virtual double CalcNeedlePos(double value)
        {
            // Gives the fraction of the range covered. For example, with range 0..100 the value 25
            // gives 0.25.
            var relVal = (value - Minimum) / (Maximum - Minimum);
            // Out of range means below 0 or above 1. Values exactly at Minimum or Maximum do not
            // count as overflow.
            if (relVal < 0 || relVal > 1)
                Overflow = true;
            // The needle stops at the scale ends. For example, 120 on a 0..100 scale gives 1.2,
            // which sets Overflow and is then clamped to 1.
            relVal = Math.Max(0.0, Math.Min(1.0, relVal));
            // With the defaults, 0.25 gives -135 + 270 × 0.25 = -67.5, and a clamped 1 gives 135.
            return DialStartAngle + (DialEndAngle - DialStartAngle) * relVal;
        }

        private static void OnNeedleColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Gauge)?.OnNeedleColorChanged();
        }

        /// <summary>
        /// Only signals Dirty. The new brush reaches the needle through the template, not through
        /// this method.
        /// </summary>
        private void OnNeedleColorChanged()
        {
            OnDirty();
        }

        #endregion

    }
}
