/*
 * Provides a TextBlock that tightens its line spacing to exactly the font size when its text does
 * not fit its current size, and restores default spacing otherwise. The fit test in Adjust runs
 * whenever Text or AutoAdjust changes, and again once the control has loaded. Turning AutoAdjust
 * off, or clearing the text, always restores the default spacing.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZusiMeterGaugesLib.Gauges
{
    public class Inscription : TextBlock
    {
        public static readonly DependencyProperty AutoAdjustProperty;

        static Inscription()
        {
            // AutoAdjust defaults to true, so new instances adjust their text unless this is
            // switched off.
            AutoAdjustProperty = DependencyProperty.Register("AutoAdjust", typeof(bool), typeof(Inscription), new PropertyMetadata(true, OnAutoAdjustChanged));

            // Attaches OnTextChanged to Text for this type, so every text change reruns Adjust
            // with the current AutoAdjust setting.
            TextProperty.AddOwner(typeof(Inscription), new FrameworkPropertyMetadata(OnTextChanged));
        }

        [Category("Allgemein")]
        public bool AutoAdjust
        {
            get => (bool)GetValue(AutoAdjustProperty);
            set => SetValue(AutoAdjustProperty, value);
        }

        public Inscription()
            : base()
        {
            Loaded += Inscription_Loaded;
        }

        /// <summary>
        /// Runs Adjust's fit test again once the box has its size, whatever AutoAdjust says.
        /// </summary>
        private void Inscription_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(base.Text))
            {
                Adjust(Text, true);
            }
        }

        private static void OnAutoAdjustChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Inscription).OnAutoAdjustChanged((bool)e.NewValue);
        }

        private void OnAutoAdjustChanged(bool value)
        {
            Adjust(Text, value);
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Inscription).OnTextChanged((string)e.NewValue);
        }

        private void OnTextChanged(string value)
        {
            Adjust(value, AutoAdjust);
        }

        private void Adjust(string text, bool enabled)
        {
            if (enabled && !string.IsNullOrEmpty(text))
            {
                // Measurement uses normal weight regardless of the FontWeight set on the control.
                Typeface typeface = new Typeface(FontFamily, FontStyle, FontWeights.Normal, FontStretch);
                FormattedText formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, FontSize, Foreground, VisualTreeHelper.GetDpi(this).PixelsPerDip);

                // ActualWidth and ActualHeight are 0 before layout, so at that point any non-empty
                // text counts as overflowing; the Loaded check tests it again. Text that fits gets
                // the default spacing.
                if (formattedText.Width > ActualWidth || formattedText.Height > ActualHeight)
                {
                    // BlockLineHeight with LineHeight equal to FontSize makes each line exactly
                    // the font size tall, so FontSize 12 gives 12-unit lines.
                    LineHeight = FontSize;
                    LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                }
                else
                {
                    LineHeight = double.NaN;
                    LineStackingStrategy = LineStackingStrategy.MaxHeight;
                }
            }
            else
            {
                // This branch undoes any earlier tightening when adjustment is disabled or the
                // text is empty.
                LineHeight = double.NaN;
                LineStackingStrategy = LineStackingStrategy.MaxHeight;
            }
        }
    }
}
