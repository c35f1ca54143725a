using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ZusiMeterGaugesLib.Extensions;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// EventArgs for PlusMinusKnob's Tick event
/// </summary>
public class PlusMinusKnobEventArgs : EventArgs
{
    /// <summary>
    /// Wether the knob moves upwards or downwards
    /// </summary>
    public bool Upwards { get; private set; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="upwards">Wether the knob moved upwards (true) or downwards (false)</param>
    public PlusMinusKnobEventArgs(bool upwards)
    {
        Upwards = upwards;
    }
}

/// <summary>
/// A three notch knob (- | +) whose additional action can be performed if one knob is pressed longer than a specific timespan (<see cref="_interval"/>).
/// </summary>
/// <remarks>
/// On triggering an action - which can either be the first one or one of the following actions - the <see cref="Tick"/>-Event is raised. It allows to distinguish between the left and the right knob.
/// </remarks>
public class PlusMinusKnob : Knob
{
    #region Fields
    /// <summary>
    /// Repeat period in milliseconds while a button is held: one Tick on press, then one every 500
    /// ms.
    /// </summary>
    private const int _interval = 500;
    private DispatcherTimer? _timer = null;

    private bool _upwards;
    #endregion

    #region Dependency properties

    public static readonly DependencyProperty EnableMouseWheelProperty;

    #endregion

    #region Events

    /// <summary>
    /// Event raised if the knob has been activated
    /// </summary>
    public event PlusMinusKnobEventHandler Tick;

    #endregion

    #region Computed properties
    /// <summary>
    /// False only during a wheel step, so that step raises a single Tick without starting the
    /// repeat timer; the button methods set it back to true afterwards.
    /// </summary>
    private bool _startTimer = true;

    public bool EnableMouseWheel
    {
        get { return (bool)GetValue(EnableMouseWheelProperty); }
        set { SetValue(EnableMouseWheelProperty, value); }
    }
    #endregion

    #region Construction and Initialization
    static PlusMinusKnob()
    {
        // Defaults to false; the change callback runs only on an actual change, so the wheel
        // handler is never attached twice.
        EnableMouseWheelProperty = DependencyProperty.Register(nameof(EnableMouseWheel), typeof(bool), typeof(PlusMinusKnob), new PropertyMetadata(false, OnEnableMouseWheel));

        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(PlusMinusKnob), new FrameworkPropertyMetadata(typeof(PlusMinusKnob)));
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public PlusMinusKnob()
    {
        // Knob has notches from -1 to +1 where the middle one is pre-selected
        for (int i = -1; i < 2; ++i)
        {
            // Positions -45, 0 and 45; only the two outer notches are lit.
            Notches.Add(new Notch { Position = i * 45, IsLit = i != 0 });
        }

        // Index 1 is the middle notch, the resting position.
        SelectedNotch = 1;

        MouseLeftButtonUp += Knob_MouseButtonUp;
        // Releasing either button stops the repeat and returns the knob to the middle notch.
        MouseRightButtonUp += Knob_MouseButtonUp;
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// Event Handler for DispatcherTimer's Tick-Event
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">EventArgs of the event</param>
    private void Timer_Tick(object? sender, EventArgs e)
    {
        OnTick();
    }

    /// <summary>
    /// Raises the left button event - either initially or cyclic until mouse button is released
    /// </summary>
    protected override void LeftButtonDown()
    {
        if (_timer == null && _startTimer)
        {
            // Initial raise of the event
            _timer = new DispatcherTimer
            {
                Interval = new TimeSpan(_interval.MillisecondsToTicks())
            };
            // Timer_Tick reads _upwards each time it fires, so pressing the other button while one
            // is held turns the repeated ticks around.
            _timer.Tick += Timer_Tick;
            _upwards = false;
            _timer.Start();
            OnTick();
        }
        else
        {
            // Repeated/additional raise of the event while a timer is active/has been initiated
            _upwards = false;
            OnTick();
        }

        // Notch 0 is the minus position.
        SelectedNotch = 0;
        _startTimer = true;

    }

    /// <summary>
    /// Raises the right button event - either initially or cyclic until mouse button is released
    /// </summary>
    protected override void RightButtonDown()
    {

        if (_timer == null && _startTimer)
        {
            // Initial raise of the event
            _timer = new DispatcherTimer
            {
                Interval = new TimeSpan(_interval.MillisecondsToTicks())
            };
            _timer.Tick += Timer_Tick;
            _upwards = true;
            _timer.Start();
            OnTick();
        }
        else
        {
            // Repeated/additional raise of the event while a timer is active/has been initiated
            _upwards = true;
            OnTick();
        }

        // Notch 2 is the plus position.
        SelectedNotch = 2;
        _startTimer = true;
    }

    private void OnTick()
    {
        Tick?.Invoke(this, new PlusMinusKnobEventArgs(_upwards));
    }

    private void Knob_MouseButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (_timer != null)
        {
            _timer.Stop();
            // Cleared so the next press creates a fresh timer and raises its immediate Tick again.
            _timer = null;
        }

        SelectedNotch = 1;
    }
    #endregion

    #region DP callbacks
    private static void OnEnableMouseWheel(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as PlusMinusKnob).OnEnableMouseWheel((bool)e.NewValue);
    }
    #endregion

    #region Other methods

    private void OnEnableMouseWheel(bool value)
    {
        if (value)
        {
            this.MouseWheel += PlusMinusKnob_MouseWheel;
        }
        else
        {
            this.MouseWheel -= PlusMinusKnob_MouseWheel;
        }
    }

    private void PlusMinusKnob_MouseWheel(object sender, MouseWheelEventArgs e)
    {
        // Execute the same methods as left and right mouse button and mark the event as handled
        // so that WPF does not repeat the action when element is scrolled
        if (e.Delta < 0)
        {
            _startTimer = false;
            LeftButtonDown();
        }
        else if (e.Delta > 0)
        {
            _startTimer = false;
            RightButtonDown();
        }
        // No button is released after a wheel step, so the knob returns to the middle at once.
        SelectedNotch = 1;

        // Marked handled even for a zero delta, so parent elements do not scroll.
        e.Handled = true;
    }
    #endregion
}
