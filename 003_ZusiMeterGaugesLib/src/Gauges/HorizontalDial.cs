/*
 * Draws a horizontal scale along the bottom edge of the control: a baseline, evenly spaced small
 * ticks, major ticks with optional centred labels, and slightly taller end marks at both ends of
 * the range. Each OnRender call builds a new Renderer that reads the dial's current range, tick
 * and font properties. It draws everything in one pass into the supplied DrawingContext.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace ZusiMeterGaugesLib.Gauges
{
public class HorizontalDial : Dial
    {
        protected override void OnRender(DrawingContext dc)
        {
            Renderer renderer = new Renderer(this, dc);
            renderer.Render();
        }

        /// <summary>
        /// Holds the dial, the drawing context and a typeface built from the dial's font properties
        /// for a single render pass.
        /// </summary>
        private class Renderer
        {
            private readonly HorizontalDial _dial;
            private readonly DrawingContext _dc;
            private readonly Typeface _typeface;

            public Renderer(HorizontalDial dial, DrawingContext dc)
            {
                _dial = dial;
                _dc = dc;
                _typeface = new Typeface(_dial.FontFamily, _dial.FontStyle, _dial.FontWeight, _dial.FontStretch);
            }

            public void Render()
            {
                double dist, scale;

                // The baseline sits one pixel above the bottom edge, and ticks span from 13 pixels
                // in on the left to 13 pixels in on the right. The baseline itself starts and ends
                // at 12, so it reaches one pixel past the end marks.
                double y = _dial.ActualHeight - 1.0;
                double yEnd;
                double x1 = 13.0;
                double x2 = _dial.ActualWidth - 13.0;

                Pen pen_bold = new Pen(_dial.Foreground, _dial.StrokeThickness);
                Pen pen_thin = new Pen(_dial.Foreground, 1.0);

                _dc.DrawLine(pen_bold, new Point(12.0, y), new Point(_dial.ActualWidth - 12.0, y));

                if (_dial.SmallTickFrequency != 0)
                {
                    // Example: range 0 to 100, SmallTickFrequency 5 and width 226 give x2 - x1 =
                    // 200, scale 0.05 and dist 10. Small ticks fall at 23, 33 and so on up to 203,
                    // and both end positions are skipped.
                    scale = (_dial.SmallTickFrequency / (_dial.Maximum - _dial.Minimum));
                    dist = (x2 - x1) * scale;
                    yEnd = y - _dial.SmallTickLength;

                    for (double pos = x1 + dist; pos < x2; pos += dist)
                    {
                        _dc.DrawLine(pen_thin, new Point(pos, y), new Point(pos, yEnd));
                    }
                }

                // Labels show the range divided by Scale. For example, Minimum 0, TickFrequency 10
                // and Scale 10 give labels 0, 1, 2 and so on.
                double labelStep = _dial.TickFrequency / _dial.Scale;
                double labelValue = _dial.Minimum / _dial.Scale;
                int labelIndex = 0;

                FormattedText formattedText;

                scale = (_dial.TickFrequency / (_dial.Maximum - _dial.Minimum));
                dist = (x2 - x1) * scale;

                // A zero or negative step draws no major ticks, labels or end marks.
                if (dist <= 0.0) { return; }

                // Running to half a step past x2 keeps the last major tick at x2 even when
                // repeated addition of dist drifts slightly above it.
                double xEnd = x2 + dist * 0.5;
                yEnd = y - _dial.TickLength;

                for (double x = x1; x < xEnd; x += dist)
                {
                    _dc.DrawLine(pen_bold, new Point(x, y), new Point(x, yEnd));

                    // Labels every LabelingFrequency-th major tick, counting from the first. For
                    // example, 2 labels ticks 0, 2, 4 and so on, and 0 draws no labels.
                    if (_dial.LabelingFrequency > 0 && labelIndex % _dial.LabelingFrequency == 0)
                    {
                        // Whole steps and zero use the default number format. Fractional steps use
                        // one decimal place in the current culture, so a step of 0.5 gives 0, then
                        // 0.5, 1.0 and so on.
                        if (labelValue == 0.0 || labelStep >= 1.0)
                        {
                            formattedText = new FormattedText(labelValue.ToString(), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, _typeface, _dial.FontSize, _dial.Foreground, VisualTreeHelper.GetDpi(_dial).PixelsPerDip);
                        }
                        else
                        {
                            formattedText = new FormattedText(labelValue.ToString("N1"), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, _typeface, _dial.FontSize, _dial.Foreground, VisualTreeHelper.GetDpi(_dial).PixelsPerDip);
                        }

                        // Centres the text horizontally on the tick, with its top at
                        // InscriptionOffset.
                        _dc.DrawText(formattedText, new Point(x - formattedText.Width * 0.5, _dial.InscriptionOffset));
                    }

                    labelValue += labelStep;
                    ++labelIndex;
                }

                // End marks are drawn 2 pixels longer than the major ticks.
                yEnd = y - _dial.TickLength - 2.0;

                _dc.DrawLine(pen_bold, new Point(x1, y), new Point(x1, yEnd));
                _dc.DrawLine(pen_bold, new Point(x2, y), new Point(x2, yEnd));
            }
        }
    }
}
