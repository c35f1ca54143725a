using System.Windows;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// A gauge whose needle slides along a straight scale
/// </summary>
[TemplatePart(Name = "PART_Rect", Type = typeof(FrameworkElement))]
[TemplatePart(Name = "PART_PlusMinusKnob", Type = typeof(PlusMinusKnob))]
public abstract class LinearGaugeBase : Gauge
{
    /// <summary>
    /// The travel area of the needle; CalcNeedlePos of the subclasses reads its size
    /// </summary>
    protected FrameworkElement _rect;

    private PlusMinusKnob _knob;

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        if (_rect != null)
            _rect.SizeChanged -= Rect_SizeChanged;
        if (_knob != null)
            _knob.Tick -= Knob_Tick;

        _rect = Template?.FindName("PART_Rect", this) as FrameworkElement;
        _knob = Template?.FindName("PART_PlusMinusKnob", this) as PlusMinusKnob;

        if (_rect != null)
            _rect.SizeChanged += Rect_SizeChanged;
        if (_knob != null)
            _knob.Tick += Knob_Tick;
    }

    /// <summary>
    /// Steps the scale maximum up or down; gauges with selectable maxima override this
    /// </summary>
    protected virtual void MaximumChanged(bool upwards)
    {
    }

    private void Rect_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        NeedlePos = CalcNeedlePos(Value);
        IndicatorPos = CalcNeedlePos(IndicatorValue);
    }

    private void Knob_Tick(object sender, PlusMinusKnobEventArgs e)
    {
        ClearOverflow();
        MaximumChanged(e.Upwards);
    }
}
