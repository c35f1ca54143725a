/*
 * Vertical scale drawn in OnRender by a helper created for each render, which reads the dial's
 * size, range, tick and font settings. The helper draws a line along the right edge, then optional
 * small ticks. Next come major ticks whose labels count down from Maximum divided by Scale at the
 * top. Last are slightly longer end strokes at both ends of the scale.
 */
using System.Windows;
using System.Windows.Media;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// Ein vertikaler Skälenbogen mit Beschriftung
/// </summary>
public class VerticalDial : Dial
{
    /// <summary>
    /// Zeichnet den Skälenbogen
    /// </summary>
    /// <param name="dc">Bestehender DrawingContext den verwendet werden soll</param>
    protected override void OnRender(DrawingContext dc)
    {
        var renderer = new Renderer(this, dc);
        renderer.Render();
    }

    private class Renderer
    {
        public Renderer(VerticalDial dial, DrawingContext dc)
        {
            _dial = dial;
            _dc = dc;
            _typeface = new Typeface(_dial.FontFamily, _dial.FontStyle, _dial.FontWeight, _dial.FontStretch);
        }

        private readonly VerticalDial _dial;
        private readonly DrawingContext _dc;
        private readonly Typeface _typeface;

        public void Render()
        {
            FormattedText formatted;

            double relativeTickFrequency;
            double relativeHeight;
            double tickStep;

            double widthMax = _dial.ActualWidth - 1;        //< Halbe Strichbreite abziehen
            double widthShort;

            double heightMax;
            // The scale runs from y = 13 down to ActualHeight - 13, and every tick position is
            // spread over that span.
            const double scaleTop = 13;

            var pen = new Pen(_dial.Foreground, _dial.StrokeThickness);
            var penThin = new Pen(_dial.Foreground, 1.0);

            // Die vertikale Linie auf der rechten Seite zeichnen
            _dc.DrawLine(pen, new(widthMax, 12), new(widthMax, _dial.ActualHeight - 12));

            // Unter- und Oberstrich (etwas mehr, um die Skala auszugleichen)
            heightMax = _dial.ActualHeight - 13;

            if (_dial.SmallTickFrequency != 0)
            {
                // Example: ActualHeight 226 leaves a 200-pixel span. A range of 0 to 100 with
                // SmallTickFrequency 5 gives a share of 0.05 and a step of 10, so small ticks land
                // at 23, 33 and so on up to 203. The two ends are left to the major ticks.
                relativeHeight = _dial.SmallTickFrequency / (_dial.Maximum - _dial.Minimum);
                // Pixel step between ticks: the usable height from scaleTop to heightMax
                // times that share.
                tickStep = (heightMax - scaleTop) * relativeHeight;
                widthShort = widthMax - _dial.SmallTickLength;
                for (double pos = scaleTop + tickStep; pos < heightMax; pos += tickStep)
                {
                    _dc.DrawLine(penThin, new(widthMax, pos), new(widthShort, pos));
                }
            }

            // Die Skala mit der Beschriftung zeichnen
            formatted = new FormattedText("888", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, _typeface, _dial.FontSize, _dial.Foreground, VisualTreeHelper.GetDpi(_dial).PixelsPerDip);
            var textWidth = formatted.Width;

            // Labels start at Maximum/Scale and drop by TickFrequency/Scale per major tick. With
            // Maximum 100, TickFrequency 10 and Scale 1 they read 100, 90 and so on down to 0.
            // With Scale 20 they step by 0.5 and use the N1 format.
            relativeTickFrequency = _dial.TickFrequency / _dial.Scale;
            double label = _dial.Maximum / _dial.Scale;
            int labelCounter = 0;

            relativeHeight = _dial.TickFrequency / (_dial.Maximum - _dial.Minimum);
            tickStep = (heightMax - scaleTop) * relativeHeight;
            // The step is not positive when TickFrequency is zero or negative, when Maximum is
            // below Minimum, or when ActualHeight is under 26. In those cases the method returns
            // before the major ticks and end strokes are drawn.
            if (tickStep <= 0)
                return;

            // The extra half step lets the tick at heightMax be drawn even if the summed positions
            // drift slightly past it. With a 200-pixel span and a step of 20, ticks fall at 13, 33
            // and so on up to 213, and 233 ends the loop.
            double endPos = heightMax + tickStep * 0.5;
            widthShort = widthMax - _dial.TickLength;
            for (double pos = scaleTop; pos < endPos; pos += tickStep)
            {
                _dc.DrawLine(pen, new(widthMax, pos), new(widthShort, pos));

                // LabelingFrequency 0 suppresses all labels, and 2 labels every second tick,
                // starting with the top one.
                if (_dial.LabelingFrequency > 0 && labelCounter % _dial.LabelingFrequency == 0)
                {
                    if (label == 0.0 || relativeTickFrequency >= 1.0)
                    {
                        formatted = new FormattedText(label.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, _typeface, _dial.FontSize, _dial.Foreground, VisualTreeHelper.GetDpi(_dial).PixelsPerDip);
                    }
                    else
                    {
                        formatted = new FormattedText(label.ToString("N1"), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, _typeface, _dial.FontSize, _dial.Foreground, VisualTreeHelper.GetDpi(_dial).PixelsPerDip);
                    }
                    // Each label is centred vertically on its tick.
                    _dc.DrawText(formatted, new(_dial.InscriptionOffset + textWidth - formatted.Width, pos - formatted.Height * 0.5));
                }

                label -= relativeTickFrequency;
                labelCounter++;
            }

            // The end strokes are 2 pixels longer than the major ticks and are drawn last, over
            // the first and last tick.
            widthShort = widthMax - _dial.TickLength - 2;
            _dc.DrawLine(pen, new(widthMax, scaleTop), new(widthShort, scaleTop));
            _dc.DrawLine(pen, new(widthMax, heightMax), new(widthShort, heightMax));
        }
    }
}
