/*
 * Tells short presses of the settings button from long presses using a 1500 ms DispatcherTimer
 * that starts when the button goes down. A release before the timer fires counts as a short press
 * and steps the device setting forward. If the button is still held when the timer fires, a
 * three-state counter advances instead. The tick handler and the release handler share the
 * _longPress flag, so a long press does not also count as a short one. While settings mode is on,
 * the mouse wheel and the minus button step the setting forward or back.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ZusiMeterGaugesLib.Extensions;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaction logic for DigitalFahrschalter.xaml
    /// </summary>
    public partial class DigitalFahrschalter : DigitalGaugeControlBase
    {
        #region Property
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(DigitalFahrschalter), new PropertyMetadata(8.0));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion Property

        #region Fields

        private const int _settingsInterval = 1500;
        private readonly DispatcherTimer _timerSettings;

        /// <summary>
        /// Set by the timer tick when a hold outlasts the interval; the release handler reads it to
        /// skip the short-press step and then clears it for the next press.
        /// </summary>
        private bool _longPress;


        private bool IsSettingsMode
        {
            get { return device.IsSettingsMode; }
            set { device.IsSettingsMode = value; }
        }

        /// <summary>
        /// Stays in 0..2: 0 leaves settings mode, 1 enters it, 2 calls SetSettingsModeNeutral and
        /// leaves IsSettingsMode as it was.
        /// </summary>
        private int _settingsMode;
        #endregion Fields

        public DigitalFahrschalter()
        {
            this.InitializeComponent();
            _timerSettings = new DispatcherTimer();
            // TimeSpan(long) takes ticks, so the millisecond constant is converted first.
            _timerSettings.Interval = new TimeSpan(_settingsInterval.MillisecondsToTicks());
            _timerSettings.Tick += this.TimerSettings_Timeout;

            this.MouseWheel += this.DigitalFahrschalter_MouseWheel;
        }

        private void DigitalFahrschalter_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (IsSettingsMode)
            {
                // A positive Delta steps forward and a negative one steps back; marking it handled
                // stops the wheel event from bubbling further.
                device.ChangeSetting(e.Delta > 0);
                e.Handled = true;
            }
        }

        private void PB_Settings_StatusChanged(object sender, PushedChangedEventArgs e)
        {
            if (e.Pushed)
            {
                _timerSettings.Start();
            }
            else
            {
                // The release came before the timer fired, so this is a short press; this step
                // runs even outside settings mode.
                if (!_longPress)
                {
                    _timerSettings.Stop();
                    device.ChangeSetting(true);
                }
                _longPress = false;
            }
        }

        private void PB_Minus_StatusChanged(object sender, PushedChangedEventArgs e)
        {
            if (e.Pushed && IsSettingsMode)
            {
                device.ChangeSetting(false);
            }

        }

        private void TimerSettings_Timeout(object sender, EventArgs e)
        {
            _timerSettings.Stop();
            // Example: from 2, the increment gives 3 and 3 % 3 = 0, which wraps around to leave
            // settings mode.
            _settingsMode = ++_settingsMode % 3;

            switch (_settingsMode)
            {
                case 0:
                    IsSettingsMode = false;
                    break;
                case 1:
                    IsSettingsMode = true;
                    break;
                case 2:
                    device.SetSettingsModeNeutral();
                    break;
            }
            // Without this flag, the later release would also step the setting.
            _longPress = true;
        }
    }

}
