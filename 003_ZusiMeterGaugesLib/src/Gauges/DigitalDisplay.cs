/*
 * Turns a numeric Value into the string Text that the template shows, and recomputes it whenever
 * Mode or Value changes through one shared callback. In KilometreageCounter mode the value is
 * scaled by 0.001 and shown with one decimal in the current culture. In every other mode it is
 * rounded to a whole number. Text has a private setter, so only the callback sets it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// A digital display for the current speed or the kilometre counter
/// </summary>
public class DigitalDisplay : Control
{
    #region Dependency properties
    public static readonly DependencyProperty ModeProperty;
    /// <summary>
    /// Holding this key is the only way to write Text; it stays private so code outside the class
    /// can only read the text.
    /// </summary>
    private static readonly DependencyPropertyKey _keyText;
    public static readonly DependencyProperty TextProperty;
    public static readonly DependencyProperty ValueProperty;
    #endregion

    #region Computed properties
    public DigitalDisplayMode Mode
    {
        get { return (DigitalDisplayMode)GetValue(ModeProperty); }
        set { SetValue(ModeProperty, value); }
    }

    /// <summary>
    /// The value as shown, formatted according to <see cref="Mode"/>
    /// </summary>
    public string Text
    {
        get { return (string)GetValue(TextProperty); }
        private set { SetValue(_keyText, value); }
    }

    public double Value
    {
        get { return (double)GetValue(ValueProperty); }
        set { SetValue(ValueProperty, value); }
    }
    #endregion

    #region Construction and initialization
    static DigitalDisplay()
    {
        ModeProperty = DependencyProperty.Register(nameof(Mode), typeof(DigitalDisplayMode), typeof(DigitalDisplay),
            new PropertyMetadata(DigitalDisplayMode.CurrentSpeed, OnChanged));
        // Until Mode or Value first changes, Text keeps this default even in kilometre mode.
        _keyText = DependencyProperty.RegisterReadOnly(nameof(Text), typeof(string), typeof(DigitalDisplay),
            new PropertyMetadata("0"));
        TextProperty = _keyText.DependencyProperty;
        ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(DigitalDisplay),
            new PropertyMetadata(0.0, OnChanged));

        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(DigitalDisplay), new FrameworkPropertyMetadata(typeof(DigitalDisplay)));
    }
    #endregion

    #region DP callbacks
    /// <summary>
    /// Both Mode and Value use this callback, and it reads both current values from the control
    /// rather than e.NewValue, so Text follows whichever one changed.
    /// </summary>
    private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var display = d as DigitalDisplay;
        // Kilometre mode: Value 12340 gives 12.34, shown as "12.3". Speed mode: 79.6 rounds to 80
        // and shows "80"; Math.Round rounds halves to even, so 80.5 shows "80".
        display.Text = display.Mode == DigitalDisplayMode.KilometreageCounter
            ? (display.Value * 0.001).ToString("F1", CultureInfo.CurrentCulture)
            : ((int)Math.Round(display.Value)).ToString();
    }
    #endregion
}
