using Solnetro;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;

namespace ZusiMeterGaugesLib.Common
{
    /// <summary>
    /// Defines the default background setting type.
    /// </summary>
    [TypeConverter(typeof(BackgroundSettingConverter))]
    [SettingsSerializeAs(SettingsSerializeAs.String)]
    public sealed class BackgroundSetting : ObservableObject
    {
        #region Default Brushes
        /// <summary>
        /// Resolved from Application.Current resources when the type is first used. A missing key
        /// or a missing application throws at that point. SetVintageBackground can later replace
        /// this brush.
        /// </summary>
        static Brush _defaultDialBackground = (Brush)Application.Current.FindResource(GaugeColors.TileBrushKey);
        /// <summary>
        /// Gets the default dial background.
        /// </summary>
        public static Brush DefaultDialBackground => _defaultDialBackground;
        /// <summary>
        /// Gets the burlwood background brush.
        /// </summary>
        public static readonly Brush BurlwoodBackground = (Brush)Application.Current.FindResource(GaugeColors.BurlwoodBrushKey);
        /// <summary>
        /// Gets the default text background.
        /// </summary>
        public static readonly Brush DefaultTextBackground = (Brush)Application.Current.FindResource(GaugeColors.DigitalDisplay_BackgroundBrushKey);
        #endregion

        #region Properties
        private BackgroundMode _backgroundMode;
        /// <summary>
        /// Gets the mode this instance represents.
        /// </summary>
        public BackgroundMode BackgroundMode
        {
            get => _backgroundMode;
            internal set
            {
                if (_backgroundMode != value)
                {
                    _backgroundMode = value;
                    RaisePropertyChanged(nameof(BackgroundMode));
                }
            }
        }

        /// <summary>
        /// Holds the file name, or the colour text read from a serialized value.
        /// </summary>
        private string _value;
        private Color? _color;
        /// <summary>
        /// Gets the color of the background.
        /// </summary>
        public Color? Color
        {
            get => _color;
            internal set
            {
                if (_color != value)
                {
                    _color = value;
                    RaisePropertyChanged(nameof(Color));
                }
            }
        }
        /// <summary>
        /// Gets the filename for the image.
        /// </summary>
        public string Filename
        {
            get => _value;
            internal set
            {
                // Compared without regard to case, so a change of case alone keeps the old
                // spelling and raises no notification.
                if (String.Compare(_value, value, ignoreCase: true) != 0)
                {
                    _value = value;
                    RaisePropertyChanged(nameof(Filename));
                }
            }
        }
        #endregion

        internal BackgroundSetting(BackgroundMode mode)
        {
            _backgroundMode = mode;
        }

        internal BackgroundSetting(string serialized)
        {
            // The expected form is "Mode,value", e.g. "Color,#FF102030". A string without a comma
            // throws IndexOutOfRangeException, and an unknown mode makes Enum.Parse throw. Only the
            // first comma splits, so a file name keeps its own commas.
            string[] parts = serialized.Split(',', 2);
            _backgroundMode = (BackgroundMode)Enum.Parse(typeof(BackgroundMode), parts[0], ignoreCase: true);
            _value = parts[1];
            if (_value.StartsWith("#"))
            {
                _color = (Color)System.Windows.Media.ColorConverter.ConvertFromString(_value);
            }
        }

        [SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations",
            Justification = "Needs refactoring")]
        public static void SetVintageBackground()
        {
            // Only DefaultDialBackground changes; brushes already taken from it keep the old
            // value.
            _defaultDialBackground = (Brush)Application.Current.FindResource(GaugeColors.BurlwoodBrushKey);
        }
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString() =>
            string.Format("{0},{1}", _backgroundMode, _color.HasValue ? _color.ToString() : _value);
    }
}
