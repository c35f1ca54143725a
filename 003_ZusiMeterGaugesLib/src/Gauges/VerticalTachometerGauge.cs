/*
 * Vertical gauge whose Maximum is picked from a fixed list by the index SelectedMaximum.
 * MaximumChanged steps that index up or down, coercion clamps it to the list, and the change
 * callback then sets Maximum, LabelingFrequency and TickFrequency. SetFtdData and
 * OnIndicatorChanged feed IndicatorValue from the stored values of the two indicator IDs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Converter;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// Ein vertikaler Tachometer für Geschwindigkeiten in km/h
/// </summary>
public class VerticalTachometerGauge : VerticalGauge
{
    /// <summary>
    /// Indexed by SelectedMaximum, and coercion keeps that index between 0 and 6.
    /// </summary>
    private static readonly double[] _maxima = { 100.0, 120.0, 140.0, 160.0, 200.0, 250.0, 300.0 };
    private static readonly ZFtdID[] _ids = new ZFtdID[] { ZFtdID.KM_GESCHWINDIGKEIT_KM_H ,
                                                ZFtdID.STREC_MAX_GNT,
                                                ZFtdID.ZF_SOLLWERT
    };

    public static readonly DependencyProperty SelectedMaximumProperty;

    [Category("Tachometer")]
    public uint SelectedMaximum
    {
        get { return (uint)GetValue(SelectedMaximumProperty); }
        set { SetValue(SelectedMaximumProperty, value); }
    }

    static VerticalTachometerGauge()
    {
        SelectedMaximumProperty = DependencyProperty.Register(
            "SelectedMaximum", typeof(uint), typeof(VerticalTachometerGauge),
            new PropertyMetadata(0u, OnSelectedMaximumChanged, OnCoerceSelectedMaximum));

        DefaultStyleKeyProperty.OverrideMetadata(typeof(VerticalTachometerGauge),
            new FrameworkPropertyMetadata(typeof(VerticalTachometerGauge)));
    }

    private readonly NumToIndicatorColorConverter _numToIndicatorColorConverter = new();

    public VerticalTachometerGauge()
    {
        SetAdditionalIDs(_ids);
    }

    protected override void MaximumChanged(bool upwards)
    {
        // Stepping down from 0 gives -1, which wraps to 4294967295 as uint. Coercion reads that
        // back as -1 through the int cast and clamps it to 0. Stepping up from 6 gives 7, which is
        // clamped to 6.
        SelectedMaximum = (uint)((long)SelectedMaximum + (upwards ? 1 : -1));
    }

    protected override void OnIndicatorChanged(IndicatorType value)
    {
        OnDirty();

        IndicatorColor = (Brush)_numToIndicatorColorConverter.Convert((int)value, typeof(Brush), null, null);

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

    private static object OnCoerceSelectedMaximum(DependencyObject d, object baseValue)
    {
        return (d as VerticalTachometerGauge).OnCoerceSelectedMaximum((uint)baseValue);
    }

    private uint OnCoerceSelectedMaximum(uint baseValue)
    {
        return (uint)Math.Max(0, Math.Min(_maxima.Length - 1, (int)baseValue));
    }

    private static void OnSelectedMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as VerticalTachometerGauge).OnSelectedMaximumChanged((uint)e.NewValue);
    }

    /// <summary>
    /// Runs only when the coerced index actually changes, so a step clamped back to the same index
    /// changes nothing.
    /// </summary>
    private void OnSelectedMaximumChanged(uint value)
    {
        OnDirty();

        Maximum = _maxima[value];

        // Index 0 (100) labels every tick, and higher indices label every second tick. Indices 0
        // to 3 (100 to 160) put ticks every 10, and indices 4 to 6 (200 to 300) every 20.
        LabelingFrequency = value == 0 ? 1u : 2;
        TickFrequency = value < 4 ? 10 : 20;
    }

    public override bool SetFtdData(FtdDataReceivedEventArgs e)
    {
        var changed = base.SetFtdData(e);

        // Only the two indicator IDs are routed here. Other values in the batch are left to the
        // base call above.
        foreach (var value in e.Values)
        {
            switch (value.ID)
            {
                case ZFtdID.STREC_MAX_GNT:
                    if (Indicator == IndicatorType.TrackMaxSpeed)
                    {
                        IndicatorValue = _additionalIDs[value.ID];
                    }
                    break;
                case ZFtdID.ZF_SOLLWERT:
                    if (Indicator == IndicatorType.AFBTargetSpeed)
                    {
                        IndicatorValue = _additionalIDs[value.ID];
                    }
                    break;
            }
        }

        return changed;
    }
}
