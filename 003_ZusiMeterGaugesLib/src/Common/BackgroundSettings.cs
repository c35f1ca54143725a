using Solnetro;
using System;
using System.Windows;
using System.Windows.Media;
using static System.StringComparison;
using ZusiMeterGaugesLib.Utils;
using System.Diagnostics.CodeAnalysis;

namespace ZusiMeterGaugesLib.Common
{
    /// <summary>
    /// Process-wide holder of the dial and text defaults. It tracks which of them changed in
    /// _dirty.
    /// </summary>
    public sealed class BackgroundSettings : Singleton<BackgroundSettings>, ISingletonBase
    {
        #region Constants
        /// <summary>
        /// Bit flags combined in _dirty: 1 for the dial, 2 for the text, 3 for both.
        /// </summary>
        private const int UpdateDial = 1;
        private const int UpdateText = 2;
        #endregion

        private BackgroundSetting _dial = new BackgroundSetting(BackgroundMode.Burlwood);
        /// <summary>
        /// Gets the global default dial background.
        /// </summary>
        public static BackgroundSetting DefaultDialBackground { get => Instance._dial; }
        private BackgroundSetting _text = new BackgroundSetting(BackgroundMode.Text);
        /// <summary>
        /// Gets the global default text background.
        /// </summary>
        public static BackgroundSetting DefaultTextBackground { get => Instance._text; }

        private int _dirty;

        /// <summary>
        /// Initializes this singleton.
        /// </summary>
        public void Initialize()
        {
            // Must run once for the initial instances; until then their changes set no dirty bits.
            _dial.PropertyChanged += (s, e) => _dirty |= UpdateDial;
            _text.PropertyChanged += (s, e) => _dirty |= UpdateText;
        }

        #region Apply User Settings
        private void ApplyUserSettings_impl(BackgroundSetting dial, BackgroundSetting text)
        {
            // A null argument keeps the current setting. A replacement gets its own handler so
            // that its changes are tracked as well.
            if (dial != null)
            {
                _dial = dial;
                _dial.PropertyChanged += (s, e) => _dirty |= UpdateDial;
            }

            if (text != null)
            {
                _text = text;
                _text.PropertyChanged += (s, e) => _dirty |= UpdateText;
            }
        }
        /// <summary>
        /// Applies the user settings.
        /// </summary>
        /// <param name="dial">The dial background setting, or <c>null</c> to keep the current one.</param>
        /// <param name="text">The text background setting, or <c>null</c> to keep the current one.</param>
        /// <remarks>
        /// Remarks: Must be called on Dispatcher thread.
        /// </remarks>
        public static void ApplyUserSettings(BackgroundSetting dial, BackgroundSetting text)
        {
            Instance.ApplyUserSettings_impl(dial, text);
        }
        #endregion

        #region Set default values
        private int SetSettings_impl(DefaultSettingTypeOptions flags, BackgroundMode mode, string filename, Color? color)
        {
            // The bit is cleared before the update, so it comes back set only if this call changed
            // the dial. A dial left out of flags always reports clean.
            _dirty &= ~UpdateDial;
            if (flags.HasFlag(DefaultSettingTypeOptions.Dial))
            {
                _dial.BackgroundMode = mode;
                switch (mode)
                {
                    case BackgroundMode.UserImage:
                        // The file name is used only for UserImage and the colour only for Color;
                        // the other fields are reset.
                        _dial.Filename = filename;
                        _dial.Color = default(Color?);
                        break;
                    case BackgroundMode.Color:
                        _dial.Filename = null;
                        _dial.Color = color;
                        break;
                    default:
                        _dial.Filename = null;
                        _dial.Color = default(Color?);
                        break;
                }
            }
            _dirty &= ~UpdateText;
            // Same rule for the text bit. Example: a call that changes only the text returns 2,
            // and a call that changes nothing returns 0.
            if (flags.HasFlag(DefaultSettingTypeOptions.Text))
            {
                _text.BackgroundMode = mode;
                switch (mode)
                {
                    case BackgroundMode.Color:
                        // BackgroundMode.UserImage is unsupported for text
                        _text.Filename = null;
                        _text.Color = color;
                        break;
                    default:
                        _text.Filename = null;
                        _text.Color = default(Color?);
                        break;
                }
            }
            return _dirty;
        }
        /// <summary>
        /// Sets new default settings.
        /// </summary>
        /// <remarks>
        /// Remarks: Must be called on Dispatcher thread.
        /// </remarks>
        public static int SetSettings(DefaultSettingTypeOptions flags, BackgroundMode mode, string filename, Color? color)
        {
            return Instance.SetSettings_impl(flags, mode, filename, color);
        }
        #endregion
    }
}
