using System;
using System.Windows;
using System.Windows.Media;

using ZusiMeterGaugesLib.Common;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.Managers
{
    public static class GaugeThemeManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme", typeof(GaugeTheme), typeof(GaugeThemeManager), new PropertyMetadata(GaugeTheme.None));

        public static GaugeTheme GetTheme(DependencyObject d) => (GaugeTheme)d.GetValue(ThemeProperty);

        /// <summary>
        /// Assigns the very brush instances that GetBackground and GetForeground return.
        /// </summary>
        public static void ApplyTheme(Gauge gauge, GaugeTheme theme)
        {
            gauge.Background = GetBackground(theme);
            gauge.Foreground = GetForeground(theme);
            gauge.SetValue(ThemeProperty, theme);
        }

        /// <summary>
        /// The theme whose name is part of the name of the gauge type or one of its bases (e.g.
        /// HorizontalTachometerGauge gives Tachometer, DigitalGauge Digital); else BlackOnWhite.
        /// </summary>
        public static GaugeTheme GetDefaultTheme(Gauge gauge)
        {
            for (var type = gauge.GetType(); type != typeof(Gauge); type = type.BaseType)
            {
                foreach (GaugeTheme theme in Enum.GetValues<GaugeTheme>())
                {
                    if (theme != GaugeTheme.None && type.Name.Contains(theme.ToString(), StringComparison.Ordinal))
                        return theme;
                }
            }
            return GaugeTheme.BlackOnWhite;
        }

        public static Brush GetBackground(GaugeTheme theme) => GetBrush($"{theme}BackgroundBrushKey");

        public static Brush GetForeground(GaugeTheme theme) => GetBrush($"{theme}ForegroundBrushKey");

        private static Brush GetBrush(string keyName)
        {
            var key = typeof(GaugeThemeColors).GetProperty(keyName)?.GetValue(null);
            return key == null ? null : Application.Current.TryFindResource(key) as Brush;
        }
    }
}
