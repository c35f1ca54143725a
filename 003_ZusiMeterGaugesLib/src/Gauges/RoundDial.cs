using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using ZusiMeterGaugesLib.Enumerations;
using Solnetro.WPF;
using Solnetro.WPF.MathEx;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// A full circular dial
/// </summary>
public class RoundDial : Dial
{
    #region Dependency Properties
    public static readonly DependencyProperty DrawDialRangeProperty;
    public static readonly DependencyProperty EndAngleProperty;
    public static readonly DependencyProperty LabelPositionProperty;

    public static readonly DependencyProperty StartAngleProperty;
    #endregion

    #region Computed Properties
    /// <summary>
    /// Whether to draw the arc of the dial range
    /// </summary>
    [Category("Dial")]
    public bool DrawDialRange
    {
        get { return (bool)GetValue(DrawDialRangeProperty); }
        set { SetValue(DrawDialRangeProperty, value); }
    }
    /// <summary>
    /// Angle of the ending scale
    /// </summary>
    [Category("Dial")]
    public double EndAngle
    {
        get { return (double)GetValue(EndAngleProperty); }
        set { SetValue(EndAngleProperty, value); }
    }

    /// <summary>
    /// Position of labels In- or Outside (of the dial circle)
    /// </summary>
    [Category("Dial")]
    public LabelPosition LabelPosition
    {
        get { return (LabelPosition)GetValue(LabelPositionProperty); }
        set { SetValue(LabelPositionProperty, value); }
    }

    /// <summary>
    /// Angle of the starting scale
    /// </summary>
    [Category("Dial")]
    public double StartAngle
    {
        get { return (double)GetValue(StartAngleProperty); }
        set { SetValue(StartAngleProperty, value); }
    }
    #endregion

    #region Construction and initialization
    static RoundDial()
    {
        DrawDialRangeProperty = DependencyProperty.Register(nameof(DrawDialRange), typeof(bool), typeof(RoundDial),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
        // The defaults -135° and 135° give a 270° sweep centred on the top.
        EndAngleProperty = DependencyProperty.Register(nameof(EndAngle), typeof(double), typeof(RoundDial),
            new FrameworkPropertyMetadata(135.0, FrameworkPropertyMetadataOptions.AffectsRender));
        LabelPositionProperty = DependencyProperty.Register(nameof(LabelPosition), typeof(LabelPosition), typeof(RoundDial),
            new FrameworkPropertyMetadata(LabelPosition.Outside, FrameworkPropertyMetadataOptions.AffectsRender));
        StartAngleProperty = DependencyProperty.Register(nameof(StartAngle), typeof(double), typeof(RoundDial),
            new FrameworkPropertyMetadata(-135.0, FrameworkPropertyMetadataOptions.AffectsRender));
        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(RoundDial), new FrameworkPropertyMetadata(typeof(RoundDial)));
    }

    /// <summary>
    /// Renders the round dial
    /// </summary>
    /// <param name="dc">The DrawingContext in which the drawing will take place</param>
    protected override void OnRender(DrawingContext dc)
    {
        // A new renderer per render pass, so no state carries over from an earlier layout.
        var renderer = new Renderer(this);
        renderer.Render(dc);
    }
    #endregion

    #region Helper classes
    /// <summary>
    /// Renderer class that takes care of drawing the round dial
    /// </summary>
    private class Renderer
    {
        #region Fields
        private readonly RoundDial _dial;

        private Pen? _pen;
        private Pen? _smallPen;

        private readonly Typeface _typeface;

        private double _start;
        private double _end;
        private double _x;
        private double _y;
        private double _w;
        private double _h;
        private double _tickEndRadiusX;
        private double _tickEndRadiusY;
        private double _labelRadiusX;
        private double _labelRadiusY;
        #endregion

        #region Construction and Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dial">The round dial to draw</param>
        public Renderer(RoundDial dial)
        {
            _dial = dial;
            _typeface = new Typeface(_dial.FontFamily, _dial.FontStyle, _dial.FontWeight, _dial.FontStretch);
        }
        #endregion

        #region Rendering
        /// <summary>
        /// Renders the dial
        /// </summary>
        /// <param name="dc">The included drawing context</param>
        public void Render(DrawingContext dc)
        {
            // Ticks
            _pen = new Pen(_dial.Foreground, _dial.StrokeThickness)
            {
                EndLineCap = PenLineCap.Square,
                StartLineCap = PenLineCap.Square
            };
            _smallPen = new Pen(_dial.Foreground, 1)
            {
                EndLineCap = PenLineCap.Square,
                StartLineCap = PenLineCap.Square
            };
            // Angles are measured clockwise from straight up; subtracting 90° moves them onto
            // WPF's x axis, where 0 radians points right and y grows downwards. E.g. StartAngle
            // -135 becomes -225°, the lower left.
            _start = Math2D.Radians(_dial.StartAngle - 90);
            _end = Math2D.Radians(_dial.EndAngle - 90);

            // Draw the dial range
            if (_dial.DrawDialRange)
            {
                // The arc spans the whole control, so in a non-square control it is an ellipse.
                var rect = new Rect(new Size(_dial.ActualWidth, _dial.ActualHeight));
                dc.DrawArcR(Brushes.Transparent, _pen, rect, _start,
                    _end - _start);
            }

            // Centre and radii are both half the size; ticks and labels lie on an ellipse with
            // radii _w and _h.
            _w = _x = _dial.ActualWidth * 0.5;
            _h = _y = _dial.ActualHeight * 0.5;

            // Calculate label positions
            if (_dial.LabelPosition == LabelPosition.Outside)
            {
                // Labels sit 18 units outside the rim or 31 inside it, on the same side as the
                // ticks.
                _labelRadiusX = _w + 18;
                _labelRadiusY = _h + 18;
            }
            else
            {
                _labelRadiusX = _w - 31;
                _labelRadiusY = _h - 31;
            }

            // Draw small ticks
            double a, angleStep, angleLimit, tickValue, delta;
            // A zero frequency would give a zero angle step and the loop would never end.
            if (_dial.SmallTickFrequency != 0)
            {
                // Calculate radius endpoint
                if (_dial.LabelPosition == LabelPosition.Outside)
                {
                    _tickEndRadiusX = _w + _dial.SmallTickLength;
                    _tickEndRadiusY = _h + _dial.SmallTickLength;
                }
                else
                {
                    _tickEndRadiusX = _w - _dial.SmallTickLength;
                    _tickEndRadiusY = _h - _dial.SmallTickLength;
                }

                // Fraction of the value range per small tick; e.g. range 0–100 with frequency 5
                // gives 0.05, i.e. 13.5° of a 270° sweep.
                delta = _dial.SmallTickFrequency / (_dial.Maximum - _dial.Minimum);
                angleStep = Math2D.Radians((_dial.EndAngle - _dial.StartAngle) * delta);
                // The extra tenth of a step lets the tick at exactly _end be drawn despite
                // rounding in the repeated additions.
                angleLimit = _end + (angleStep * 0.1);

                for (a = _start; a < angleLimit; a += angleStep)
                    DrawTick(dc, a, _smallPen);
            }

            // Calculate tickFrequency, value of the first label and initial i for tick count
            var tickFrequency = _dial.TickFrequency / _dial.Scale;
            // Labels are in scaled units: with Minimum 0, TickFrequency 20 and Scale 10 they read
            // 0, 2, 4 and so on.
            var labelValue = _dial.Minimum / _dial.Scale;
            int i = 0;

            // Calculate radius endpoint
            if (_dial.LabelPosition == LabelPosition.Outside)
            {
                _tickEndRadiusX = _w + _dial.TickLength;
                _tickEndRadiusY = _h + _dial.TickLength;
            }
            else
            {
                _tickEndRadiusX = _w - _dial.TickLength;
                _tickEndRadiusY = _h - _dial.TickLength;
            }

            // Same step calculation as for the small ticks; e.g. range 0–200 with TickFrequency 20
            // gives 27° per tick.
            delta = _dial.TickFrequency / (_dial.Maximum - _dial.Minimum);
            angleStep = Math2D.Radians((_dial.EndAngle - _dial.StartAngle) * delta);
            angleLimit = _end + (angleStep * 0.1);

            // Draw ticks and labels. As with the small ticks, a zero frequency draws none.
            for (a = _start; _dial.TickFrequency != 0 && a < angleLimit; a += angleStep)
            {
                DrawTick(dc, a, _pen);

                // Skip the first tick label if it is suppressed
                if (i > 0 || !_dial.SuppressFirstTickLabel)
                {
                    // Labels go on every LabelingFrequency-th tick counted from the first; zero or
                    // below draws none. i still counts a suppressed first tick, so the pattern
                    // does not shift. Whole-number steps are printed through an int cast, which
                    // truncates toward zero; fractional steps, such as 1.5, get one decimal in the
                    // current culture.
                    if (_dial.LabelingFrequency > 0 && i % _dial.LabelingFrequency == 0)
                    {
                        // For values that in effect would be 0 we do not want to have problems with rounding
                        // because of "-0"-values, so if the tick frequency is below 1, engineer values that differ
                        // +/- from 0.
                        if (labelValue == 0 || tickFrequency % 1 == 0)
                            DrawTickLabel(dc, (int)labelValue, a);
                        else
                            DrawTickLabel(dc, labelValue, a);
                    }
                }

                labelValue += tickFrequency;
                i++;
            }

            // Draw additional labels
            if (_dial.AdditionalLabels != null)
            {
                // Each extra label is placed by linear interpolation between Minimum and Maximum;
                // e.g. value 50 on 0–200 lands a quarter of the sweep, 67.5° with the defaults,
                // past the start. Values outside the range are skipped.
                foreach (var addLabel in _dial.AdditionalLabels)
                {
                    // Only draw additional labels if their values match the min and max value
                    if (addLabel.Value >= _dial.Minimum && addLabel.Value <= _dial.Maximum)
                    {
                        delta = (addLabel.Value - _dial.Minimum) / (_dial.Maximum - _dial.Minimum);
                        a = _start + Math2D.Radians((_dial.EndAngle - _dial.StartAngle) * delta);
                        DrawTickLabel(dc, addLabel.Label, a);
                    }
                }
            }
        }

        private void DrawTick(DrawingContext dc, double angle, Pen pen)
        {
            double x = Math.Cos(angle);
            double y = Math.Sin(angle);
            // The inner point is on the rim and the outer one uses the tick end radii, so ticks
            // point outward or inward depending on LabelPosition.
            double x1 = _x + (x * _w);
            double y1 = _y + (y * _h);
            double x2 = _x + (x * _tickEndRadiusX);
            double y2 = _y + (y * _tickEndRadiusY);

            dc.DrawLine(pen, new Point(x1, y1), new Point(x2, y2));
        }

        /// <summary>
        /// Draws a double tick label at the specified angle
        /// </summary>
        /// <param name="dc">The target drawing context</param>
        /// <param name="value">The label's value</param>
        /// <param name="angle">The angle to draw the label at</param>
        private void DrawTickLabel(DrawingContext dc, double value, double angle)
        {
            DrawTickLabel(dc, value.ToString("N1"), angle);
        }

        /// <summary>
        /// Draws an int tick label at the specified angle
        /// </summary>
        /// <param name="dc">The target drawing context</param>
        /// <param name="value">The label's value</param>
        /// <param name="angle">The angle to draw the label at</param>
        private void DrawTickLabel(DrawingContext dc, int value, double angle)
        {
            DrawTickLabel(dc, value.ToString(), angle);
        }

        /// <summary>
        /// Draws a string tick label at the specified angle
        /// </summary>
        /// <param name="dc">The target drawing context</param>
        /// <param name="label">The label's text</param>
        /// <param name="angle">The angle to draw the label at</param>
        private void DrawTickLabel(DrawingContext dc, string label, double angle)
        {
            double x = Math.Cos(angle);
            double y = Math.Sin(angle);
            var formattedText = new FormattedText(
                label,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                _typeface,
                _dial.FontSize,
                _dial.Foreground,
                VisualTreeHelper.GetDpi(_dial).PixelsPerDip);
            double x3 = _x + (x * _labelRadiusX);
            double y3 = _y + (y * _labelRadiusY);
            // Centres the text horizontally on the label point and lifts it by 0.8 of its ink
            // height.
            dc.DrawText(formattedText, new Point(x3 - (formattedText.Width * 0.5), y3 - (formattedText.Extent * 0.8)));
        }
        #endregion
    }
    #endregion
}
