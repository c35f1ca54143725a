/*
 * A push button whose Volume is set with the mouse wheel. A coerce callback clamps Volume to the
 * range 0 to 1. Each change updates MarkerAngle, a read-only angle that can only be set from
 * inside the class.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// A push button that is turned to set a volume
/// </summary>
public class VolumeDial : PushButton
{
    #region Dependency properties
    private static readonly DependencyPropertyKey _keyMarkerAngle;
    public static readonly DependencyProperty MarkerAngleProperty;
    public static readonly DependencyProperty VolumeProperty;
    #endregion

    #region Computed properties
    public double MarkerAngle
    {
        get { return (double)GetValue(MarkerAngleProperty); }
        private set { SetValue(_keyMarkerAngle, value); }
    }

    /// <summary>
    /// The volume from 0 to 1; binds two-way by default
    /// </summary>
    public double Volume
    {
        get { return (double)GetValue(VolumeProperty); }
        set { SetValue(VolumeProperty, value); }
    }
    #endregion

    #region Construction and initialization
    static VolumeDial()
    {
        _keyMarkerAngle = DependencyProperty.RegisterReadOnly(nameof(MarkerAngle), typeof(double), typeof(VolumeDial),
            new PropertyMetadata(0.0));
        MarkerAngleProperty = _keyMarkerAngle.DependencyProperty;
        // The coerce callback clamps any value into 0..1, so 1.3 becomes 1.0 and -0.2 becomes 0.0.
        // The change callback therefore only ever sees values in that range.
        VolumeProperty = DependencyProperty.Register(nameof(Volume), typeof(double), typeof(VolumeDial),
            new FrameworkPropertyMetadata(0.5, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnVolumeChanged,
                (d, v) => Math.Max(0.0, Math.Min(1.0, (double)v))));

        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(VolumeDial), new FrameworkPropertyMetadata(typeof(VolumeDial)));
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public VolumeDial()
    {
        MouseWheel += VolumeDial_MouseWheel;
    }
    #endregion

    #region Event handling
    /// <summary>
    /// The marker sweeps 270 degrees: Volume 0 gives -135, 0.5 gives 0 and 1 gives 135.
    /// </summary>
    private static void OnVolumeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as VolumeDial).MarkerAngle = -135.0 + 270.0 * (double)e.NewValue;
    }

    /// <summary>
    /// Adding 0.05 at Volume 1.0 coerces back to 1.0, so neither the angle nor the volume changes
    /// at either end.
    /// </summary>
    private void VolumeDial_MouseWheel(object sender, MouseWheelEventArgs e)
    {
        // One wheel step (delta 120) turns the volume by 0.05
        Volume += e.Delta / 2400.0;
        // Marking the event handled stops the wheel from also reaching parent elements.
        e.Handled = true;
    }
    #endregion
}
