/*
 * A lamp gauge. On comes from data (any nonzero value for the lamp's FtdID) or from a binding.
 * Flashing runs a dispatcher timer that flips a half-second phase, and IsLit is the read-only
 * result of On and that phase. A coupled dependent lamp shows the opposite phase while this lamp
 * flashes and gets its own state back when flashing stops or the coupling changes. On Loaded the
 * lamp raises the register event, and on template application it applies any gauge template
 * attached to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.GaugeTemplates;
using ZusiMeterGaugesLib.Interfaces;
using ZusiMeterGaugesLib.Managers;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// A lamp that lights, or flashes, in its color
/// </summary>
[DisplayName("Kontrollleuchte")]
public class ControlLamp : ContentControl, IGauge, IGaugeControl
{
    #region Fields
    /// <summary>
    /// Milliseconds per phase: the phase flips every 500 ms, so one lit-and-dark cycle takes a
    /// second.
    /// </summary>
    private const int _flashInterval = 500;
    /// <summary>
    /// Exists only while Flashing is true; a new timer is made each time Flashing turns true.
    /// </summary>
    private DispatcherTimer _timer;
    /// <summary>
    /// True is the lit half of a flash. It is reset to true when flashing stops, so that OwnLit
    /// then depends on On alone.
    /// </summary>
    private bool _phase = true;
    /// <summary>
    /// Not owned by this lamp: it only writes the other lamp's IsLit, and only while this lamp
    /// flashes.
    /// </summary>
    private ControlLamp _dependentLamp;
    #endregion

    #region Dependency properties
    public static readonly DependencyProperty ColorProperty;
    public static readonly DependencyProperty FlashingProperty;
    public static readonly DependencyProperty FtdIDProperty;
    private static readonly DependencyPropertyKey _keyIsLit;
    public static readonly DependencyProperty IsLitProperty;
    public static readonly DependencyProperty OnProperty;
    #endregion

    #region Events
    public event EventHandler Dirty;
    #endregion

    #region Computed properties
    [Category("Instrument")]
    public ControlLampColor Color
    {
        get { return (ControlLampColor)GetValue(ColorProperty); }
        set { SetValue(ColorProperty, value); }
    }

    /// <summary>
    /// The lamp that flashes in the opposite phase while this lamp flashes; null uncouples it
    /// </summary>
    [Browsable(false)]
    public ControlLamp DependentLamp
    {
        get { return _dependentLamp; }
        set
        {
            // The old dependent lamp gets its own state back; otherwise it could stay stuck in the
            // last opposite phase this lamp gave it.
            var old = _dependentLamp;
            _dependentLamp = value;
            if (old != null)
                old.IsLit = old.OwnLit;
            UpdateLit();
        }
    }

    /// <summary>
    /// The control is its own gauge.
    /// </summary>
    public IGauge Device => this;

    [Category("Instrument")]
    public bool Flashing
    {
        get { return (bool)GetValue(FlashingProperty); }
        set { SetValue(FlashingProperty, value); }
    }

    [Category("Instrument")]
    public ZFtdID FtdID
    {
        get { return (ZFtdID)GetValue(FtdIDProperty); }
        set { SetValue(FtdIDProperty, value); }
    }

    /// <summary>
    /// The layout's name is the lamp's inscription
    /// </summary>
    public string GaugeName
    {
        // Content that is null or not a string gives the DisplayName attribute, or the type name,
        // instead.
        get { return Content as string ?? GetGaugeName(); }
        set { Content = value; }
    }

    /// <summary>
    /// Whether the lamp shines at this moment
    /// </summary>
    [Browsable(false)]
    public bool IsLit
    {
        get { return (bool)GetValue(IsLitProperty); }
        // The setter is private, but within the class one lamp can set another lamp's IsLit, which
        // is how the coupling drives the dependent lamp.
        private set { SetValue(_keyIsLit, value); }
    }

    [Category("Instrument")]
    public bool On
    {
        get { return (bool)GetValue(OnProperty); }
        set { SetValue(OnProperty, value); }
    }

    /// <summary>
    /// Lit when On and either not flashing or in the lit half; e.g. On with Flashing and _phase
    /// false gives dark.
    /// </summary>
    private bool OwnLit => On && (!Flashing || _phase);
    #endregion

    #region Construction and initialization
    static ControlLamp()
    {
        ColorProperty = DependencyProperty.Register(nameof(Color), typeof(ControlLampColor), typeof(ControlLamp),
            new PropertyMetadata(ControlLampColor.Red));
        FlashingProperty = DependencyProperty.Register(nameof(Flashing), typeof(bool), typeof(ControlLamp),
            new PropertyMetadata(false, OnFlashingChanged));
        FtdIDProperty = DependencyProperty.Register(nameof(FtdID), typeof(ZFtdID), typeof(ControlLamp),
            new PropertyMetadata((ZFtdID)0));
        _keyIsLit = DependencyProperty.RegisterReadOnly(nameof(IsLit), typeof(bool), typeof(ControlLamp),
            new PropertyMetadata(false));
        IsLitProperty = _keyIsLit.DependencyProperty;
        // Plain PropertyMetadata, so that subclasses can add their own callback with AddOwner
        OnProperty = DependencyProperty.Register(nameof(On), typeof(bool), typeof(ControlLamp),
            new PropertyMetadata(false, OnOnChanged));

        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ControlLamp), new FrameworkPropertyMetadata(typeof(ControlLamp)));
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public ControlLamp()
    {
        // Registration waits for Loaded so that the lamp is in the element tree when the event is
        // raised; Loaded can fire again after the lamp is re-added, so DidLoad may run more than
        // once.
        Loaded += (s, e) => DidLoad();
    }
    #endregion

    #region IGauge
    public virtual void DidLoad()
    {
        RaiseEvent(new RoutedEventArgs(GaugeEventsManager.RegisterGaugeEvent, this));
    }

    public IEnumerable<ZFtdID> GetAdditionalIDs()
    {
        // The lamp needs no data beyond its own FtdID.
        return Array.Empty<ZFtdID>();
    }

    public IEnumerable<ZProgID> GetProgIDs()
    {
        return Array.Empty<ZProgID>();
    }

    /// <summary>
    /// Switches the lamp off; a binding on On is kept
    /// </summary>
    public void ResetValue()
    {
        SetCurrentValue(OnProperty, false);
    }

    /// <summary>
    /// Returns true if the data held a value for the lamp's FtdID
    /// </summary>
    public bool SetFtdData(FtdDataReceivedEventArgs e)
    {
        var found = false;
        // Each entry with the lamp's ID is applied in turn, so with duplicates the last one wins;
        // any nonzero value switches the lamp on, e.g. 0.5 gives On.
        foreach (var pair in e.Values.Where(p => p.ID == FtdID))
        {
            SetCurrentValue(OnProperty, pair.GetValue<float>() != 0);
            found = true;
        }
        return found;
    }

    public void SetProgData(ProgDataReceivedEventArgs e)
    {
    }
    #endregion

    #region Event invocations
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        // Lamps without an attached gauge template are left as they are; otherwise the template's
        // values are set once the control template is in place.
        GaugeTemplateBase.GetGaugeTemplate(this)?.ApplyTemplate(this);
    }

    protected void OnDirty()
    {
        Dirty?.Invoke(this, EventArgs.Empty);
    }
    #endregion

    #region DP callbacks
    private static void OnFlashingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as ControlLamp).OnFlashingChanged((bool)e.NewValue);
    }

    private static void OnOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as ControlLamp).UpdateLit();
    }
    #endregion

    #region Other methods
    private void OnFlashingChanged(bool value)
    {
        if (value)
        {
            // A fresh timer each time flashing is switched on; the previous timer was stopped and
            // dropped when flashing was switched off.
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(_flashInterval) };
            _timer.Tick += (s, e) =>
            {
                // Each tick flips the phase, so a lamp that is On shows 500 ms lit and 500 ms
                // dark.
                _phase = !_phase;
                UpdateLit();
            };
            _timer.Start();
        }
        else
        {
            // Back to the lit half so that OwnLit equals On, and the dependent lamp is restored
            // here because UpdateLit leaves it alone when not flashing.
            _timer?.Stop();
            _timer = null;
            _phase = true;
            if (_dependentLamp != null)
                _dependentLamp.IsLit = _dependentLamp.OwnLit;
        }
        UpdateLit();
    }

    /// <summary>
    /// Shows the lamp's own state and, while it flashes, the opposite phase on the dependent lamp
    /// </summary>
    private void UpdateLit()
    {
        // The dependent lamp is driven only while this lamp flashes: it is lit when it is On
        // itself and this lamp is dark, e.g. this lamp lit gives the dependent lamp dark.
        IsLit = OwnLit;
        if (_dependentLamp != null && Flashing)
            _dependentLamp.IsLit = _dependentLamp.On && !IsLit;
    }

    protected virtual string GetGaugeName()
    {
        // Inherited DisplayName attributes count too, so a subclass without its own attribute
        // shows the nearest base's name, here Kontrollleuchte.
        var attr = GetType().GetCustomAttributes(typeof(DisplayNameAttribute), true).FirstOrDefault() as DisplayNameAttribute;
        return attr != null ? attr.DisplayName : GetType().Name;
    }
    #endregion
}
