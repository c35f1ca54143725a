/*
 * Defines DialLabel, an extra label placed at a value, and the abstract Dial control that holds a
 * gauge scale's settings (range, tick spacing and lengths, labelling and stroke) as dependency
 * properties. Every property is registered through one helper with AffectsRender, so changing any
 * setting makes WPF render the control again; no drawing is done here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// An extra label drawn on the dial at the position of its value
/// </summary>
public class DialLabel
{
    public string Label { get; set; }

    /// <summary>
    /// Position of the label, in the same units as Minimum and Maximum.
    /// </summary>
    public double Value { get; set; }
}

/// <summary>
/// Scale of a gauge: range, ticks and labels
/// </summary>
public abstract class Dial : Control
{
    #region Dependency properties
    /// <summary>
    /// Null by default, which means no extra labels.
    /// </summary>
    public static readonly DependencyProperty AdditionalLabelsProperty = Register(nameof(AdditionalLabels), typeof(IEnumerable<DialLabel>), null);
    public static readonly DependencyProperty InscriptionOffsetProperty = Register(nameof(InscriptionOffset), typeof(double), 0.0);
    /// <summary>
    /// The default is 1u, not 1, because a default value must match the registered type exactly or
    /// registration fails. A value of 2 with TickFrequency 10 labels 0, 20, 40 and so on.
    /// </summary>
    public static readonly DependencyProperty LabelingFrequencyProperty = Register(nameof(LabelingFrequency), typeof(uint), 1u);
    /// <summary>
    /// The default range is 0 to 100.
    /// </summary>
    public static readonly DependencyProperty MaximumProperty = Register(nameof(Maximum), typeof(double), 100.0);
    public static readonly DependencyProperty MinimumProperty = Register(nameof(Minimum), typeof(double), 0.0);
    /// <summary>
    /// The default of 1 labels the ticks with their plain values.
    /// </summary>
    public static readonly DependencyProperty ScaleProperty = Register(nameof(Scale), typeof(double), 1.0);
    /// <summary>
    /// The default of 0 draws no small ticks unless a gauge sets a spacing.
    /// </summary>
    public static readonly DependencyProperty SmallTickFrequencyProperty = Register(nameof(SmallTickFrequency), typeof(double), 0.0);
    public static readonly DependencyProperty SmallTickLengthProperty = Register(nameof(SmallTickLength), typeof(double), 4.0);
    public static readonly DependencyProperty StrokeThicknessProperty = Register(nameof(StrokeThickness), typeof(double), 2.0);
    public static readonly DependencyProperty SuppressFirstTickLabelProperty = Register(nameof(SuppressFirstTickLabel), typeof(bool), false);
    /// <summary>
    /// Default: a big tick every 10 units, so the default range 0-100 gets 11 big ticks: 0, 10, ...
    /// 100.
    /// </summary>
    public static readonly DependencyProperty TickFrequencyProperty = Register(nameof(TickFrequency), typeof(double), 10.0);
    public static readonly DependencyProperty TickLengthProperty = Register(nameof(TickLength), typeof(double), 6.0);
    #endregion

    #region Computed properties
    /// <summary>
    /// Labels drawn besides the regular tick labels; values outside the range are skipped
    /// </summary>
    [Category("Dial")]
    public IEnumerable<DialLabel> AdditionalLabels
    {
        get { return (IEnumerable<DialLabel>)GetValue(AdditionalLabelsProperty); }
        set { SetValue(AdditionalLabelsProperty, value); }
    }

    /// <summary>
    /// Distance of the tick labels from the dial's edge (linear dials)
    /// </summary>
    [Category("Dial")]
    public double InscriptionOffset
    {
        get { return (double)GetValue(InscriptionOffsetProperty); }
        set { SetValue(InscriptionOffsetProperty, value); }
    }

    /// <summary>
    /// Every n-th tick gets a label
    /// </summary>
    [Category("Dial")]
    public uint LabelingFrequency
    {
        get { return (uint)GetValue(LabelingFrequencyProperty); }
        set { SetValue(LabelingFrequencyProperty, value); }
    }

    [Category("Dial")]
    public double Maximum
    {
        get { return (double)GetValue(MaximumProperty); }
        set { SetValue(MaximumProperty, value); }
    }

    [Category("Dial")]
    public double Minimum
    {
        get { return (double)GetValue(MinimumProperty); }
        set { SetValue(MinimumProperty, value); }
    }

    /// <summary>
    /// Divisor of the tick labels, e.g. 1000 labels a range of 0-5000 with 0-5
    /// </summary>
    [Category("Dial")]
    public double Scale
    {
        get { return (double)GetValue(ScaleProperty); }
        set { SetValue(ScaleProperty, value); }
    }

    /// <summary>
    /// Value distance of the small ticks; 0 draws none
    /// </summary>
    [Category("Dial")]
    public double SmallTickFrequency
    {
        get { return (double)GetValue(SmallTickFrequencyProperty); }
        set { SetValue(SmallTickFrequencyProperty, value); }
    }

    [Category("Dial")]
    public double SmallTickLength
    {
        get { return (double)GetValue(SmallTickLengthProperty); }
        set { SetValue(SmallTickLengthProperty, value); }
    }

    [Category("Dial")]
    public double StrokeThickness
    {
        get { return (double)GetValue(StrokeThicknessProperty); }
        set { SetValue(StrokeThicknessProperty, value); }
    }

    [Category("Dial")]
    public bool SuppressFirstTickLabel
    {
        // Meant for full-circle dials, where the first and last ticks meet, as in
        // ChronometerGauge.
        get { return (bool)GetValue(SuppressFirstTickLabelProperty); }
        set { SetValue(SuppressFirstTickLabelProperty, value); }
    }

    /// <summary>
    /// Value distance of the big (labelled) ticks
    /// </summary>
    [Category("Dial")]
    public double TickFrequency
    {
        get { return (double)GetValue(TickFrequencyProperty); }
        set { SetValue(TickFrequencyProperty, value); }
    }

    [Category("Dial")]
    public double TickLength
    {
        get { return (double)GetValue(TickLengthProperty); }
        set { SetValue(TickLengthProperty, value); }
    }
    #endregion

    #region Construction and initialization
    /// <summary>
    /// Subclasses that do not override the default style key again share the style keyed by Dial.
    /// </summary>
    static Dial()
    {
        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(Dial), new FrameworkPropertyMetadata(typeof(Dial)));
    }

    /// <summary>
    /// Every property goes through this helper, so each is owned by Dial and has AffectsRender set;
    /// each default value must already be of the property's type, as with 1u.
    /// </summary>
    private static DependencyProperty Register(string name, Type type, object defaultValue)
    {
        // AffectsRender marks the visual as needing a new render whenever a setting changes, so no
        // change callbacks are needed to redraw the dial.
        return DependencyProperty.Register(name, type, typeof(Dial),
            new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsRender));
    }
    #endregion
}
