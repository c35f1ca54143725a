using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static ZusiFahrpultLib.ZFtdID;
using static ZusiKlassenLib.Vehicle.DoorSystem;
using ZusiFahrpultLib;
using ZusiKlassenLib.Vehicle;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace ZusiMeterGaugesLib.Components
{
    [DisplayName("Baugruppe Türen")]
    [TemplatePart(Name = "PART_BtnForceClosing", Type = typeof(PushButton))]
    [TemplatePart(Name = "PART_BtnDoorRelease", Type = typeof(PushButton))]
    [TemplatePart(Name = "PART_Knob", Type = typeof(Knob))]
    public class ComponentTueren : ComponentControl
    {
        #region Fields
        /// <summary>
        /// Converts km/h to m/s (1000 m / 3600 s). Example: 20 km/h * 5/18 = 5.56 m/s.
        /// </summary>
        private const double Factor_M_S = 5.0 / 18.0;
        /// <summary>
        /// Maps the ordinal of _tueren.Seitenwahlschalter to the exposed switch position, e.g.
        /// ordinal 1 gives 3 and ordinal 3 gives 2. Only ordinals 0 to 3 are valid; any other value
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static readonly int[] _positionMap = { 0, 3, 1, 2 };
        /// <summary>
        /// Speed is requested in addition to FtdID so that SetFtdData can drive the door-release
        /// memory.
        /// </summary>
        private static readonly ZFtdID[] _zFtdIDs = { ZFtdID.ZF_BR_852_Fzg_V };
        /// <summary>
        /// Bound as DataContext and updated in place, so this instance is never replaced.
        /// </summary>
        private readonly Tueren _tueren = new Tueren();

        private PushButton _btnForceClosing, _btnDoorRelease;
        private Knob _knob;

        /// <summary>
        /// Infinity means no speed can arm the memory until door data has set a real threshold.
        /// </summary>
        private double _speedThreshold = double.PositiveInfinity;
        /// <summary>
        /// Armed once the speed exceeds _speedThreshold. Consumed by the first later sample between
        /// 0 and the threshold while the selector is at Mitte.
        /// </summary>
        private bool _canRememberDoorRelease;
        /// <summary>
        /// One-shot 10 s timer that ends a remembered release. Elapsed runs on a thread-pool
        /// thread.
        /// </summary>
        private readonly System.Timers.Timer _rememberDoorReleaseTimer = new System.Timers.Timer(10 * 1000) { AutoReset = false };
        #endregion

        #region Dependency Properties
        #region FtdID
        /// <summary>
        /// Defines the FtDID property.
        /// </summary>
        public static readonly DependencyProperty FtdIDProperty = DependencyProperty.Register(nameof(FtdID), typeof(ZFtdID), typeof(ComponentTueren),
            new PropertyMetadata(ZFtdID.ZF_BR_852_Fzg_Tueren));

        /// <summary>
        /// Gets und sets the FtdID property.
        /// </summary>
        [Category("Component")]
        public override ZFtdID FtdID
        {
            get { return (ZFtdID)GetValue(FtdIDProperty); }
            // Assignments are ignored, so this property always reports the registered default
            // ZF_BR_852_Fzg_Tueren unless the dependency property itself is set.
            set { } // note readonly
        }
        #endregion
        #region RememberDoorRelease
        /// <summary>
        /// Defines the RememberDoorRelease dependency property.
        /// </summary>
        public static readonly DependencyProperty RememberDoorReleaseProperty = DependencyProperty.Register(nameof(RememberDoorRelease), typeof(bool), typeof(ComponentTueren),
            new PropertyMetadata(false));

        /// <summary>
        /// Gets and sets the RememberDoorRelease dependency property.
        /// </summary>
        [Category("Component")]
        public bool RememberDoorRelease
        {
            get { return (bool)GetValue(RememberDoorReleaseProperty); }
            set { SetValue(RememberDoorReleaseProperty, value); }
        }
        #endregion
        #region Seitenwahlschalter
        /// <summary>
        /// Defines the Seitenwahlschalter dependency property.
        /// </summary>
        public static readonly DependencyProperty SeitenwahlschalterProperty = DependencyProperty.Register(nameof(Seitenwahlschalter), typeof(uint), typeof(ComponentTueren),
            new PropertyMetadata(0U));

        /// <summary>
        /// Gets and sets the Seitenwahlschalter dependency property.
        /// </summary>
        public uint Seitenwahlschalter
        {
            get { return (uint)GetValue(SeitenwahlschalterProperty); }
            set { SetValue(SeitenwahlschalterProperty, value); }
        }
        #endregion
        #region TextColor
        /// <summary>
        /// Defines the TextColor property.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor",
            typeof(Brush), typeof(ComponentTueren),
            new PropertyMetadata(null));
        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        [Category("Component")]
        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        #endregion
        #endregion

        #region Construction
        /// <summary>
        /// Initializes the <see cref="ComponentTueren"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1810:InitializeReferenceTypeStaticFieldsInline",
            Justification = "Needs to be somewhat complex.")]
        [SuppressMessage("Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations",
            Justification = "For debugging only")]
        static ComponentTueren()
        {
            // This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            // This style is defined in themes\generic.xaml
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentTueren), new FrameworkPropertyMetadata(typeof(ComponentTueren)));
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ComponentTueren"/>.
        /// </summary>
        public ComponentTueren()
        {
            // Template bindings resolve against the live door state.
            DataContext = _tueren;
            _tueren.PropertyChanged += Tueren_PropertyChanged;
            _rememberDoorReleaseTimer.Elapsed += RememberDoorReleaseTimer_Elapsed;
        }
        #endregion

        #region Event Handlers
        #region RememberDoorRelease Timer
        private void RememberDoorReleaseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires off the UI thread, and dependency properties may only be set on the
            // dispatcher thread. Invoke blocks the timer thread until the value is set.
            Dispatcher.Invoke(() => RememberDoorRelease = false);
        }

        #endregion
        #region PushButtons
        /// <summary>
        /// The button event is raised before the memory is cleared. Releasing the button always
        /// ends a remembered release.
        /// </summary>
        private void BtnDoorRelease_PushedChanged(object sender, PushedChangedEventArgs e)
        {
            OnDoorButton(DoorButtonType.DoorRelease, e.Pushed);
            if (!e.Pushed)
                RememberDoorRelease = false;
        }

        private void BtnForceClosing_PushedChanged(object sender, PushedChangedEventArgs e)
        {
            OnDoorButton(DoorButtonType.ForceClosing, e.Pushed);
        }
        #endregion
        #region Knob
        private void Knob_SelectedNotchChanged(object sender, SelectedNotchEventArgs e)
        {
            OnDoorSideSwitchPositionChanged(e.SelectedNotch);
        }
        #endregion
        #region Tueren
        private void Tueren_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Tueren.Seitenwahlschalter))
            {
                // Keeps the dependency property in step with the mapped position whenever the door
                // state reports a selector change.
                Seitenwahlschalter = (uint)_positionMap[(int)_tueren.Seitenwahlschalter];
            }
        }
        #endregion
        #endregion

        #region Remote Controlling
        public event DoorButtonEventHandler DoorButton;

        private void OnDoorButton(DoorButtonType type, bool pressed)
        {
            if (DoorButton != null) DoorButton(this, new DoorButtonEventArgs(type, pressed));
        }

        public event DoorSideSwitchPositionChangedEventHandler DoorSideSwitchPositionChanged;

        /// <summary>
        /// The current position goes through _positionMap, while desiredValue is passed on exactly
        /// as the knob reports it.
        /// </summary>
        private void OnDoorSideSwitchPositionChanged(int desiredValue)
        {
            if (DoorSideSwitchPositionChanged != null)
                DoorSideSwitchPositionChanged(this,
                    new DoorSideSwitchPositionEventArg(_positionMap[(int)_tueren.Seitenwahlschalter], desiredValue));

            // Any notch other than 0 ends a remembered release.
            if (desiredValue != 0)
                RememberDoorRelease = false;
        }
        #endregion

        #region Callback and Inherited Items
        /// <summary>
        /// Gets the additional Ftd IDs.
        /// </summary>
        public override IEnumerable<ZFtdID> GetAdditionalIDs()
        {
            return _zFtdIDs;
        }

        /// <summary>
        /// Returns the display name of this component.
        /// </summary>
        protected override string GetGaugeName()
        {
            return "Baugruppe Türen";
        }

        /// <summary>
        /// Handles data received.
        /// </summary>
        /// <param name="e">The <see cref="FtdDataReceivedEventArgs"/> instance containing the event data.</param>
        /// <returns>
        ///   <see langword="true" /> when the Ftd data values are used, otherwise <see langword="false" />.
        /// </returns>
        public override bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            // try to update the systems state
            foreach (FtdIdValuePair pair in e.Values)
            {
                // Door data comes first, so the threshold can follow the door system. Speed
                // samples that come earlier in the same batch are still compared against the
                // previous threshold.
                if (pair.ID == FtdID && pair.Value is Tueren newValue)
                {
                    _tueren.Update(newValue);
                    // Thresholds are kept in m/s to compare with the speed value. Example:
                    // THREE_DOORS_PER_SIDE gives 30 * 5/18 = 8.33 m/s. An unknown door system
                    // gives infinity, which means the memory can never be armed.
                    _speedThreshold = _tueren.DoorSystem switch {
                        DRIVING_CAB or INTERMEDIATE_CAR => Factor_M_S * 20.0,
                        THREE_DOORS_PER_SIDE => Factor_M_S * 30.0,
                        AUTO_SINGLE_DOOR_AT_A_TIME => Factor_M_S * 3.0,
                        AUTO_DOUBLE_DOOR_AT_A_TIME => Factor_M_S * 2.0,
                        SELF_DISPATCH => Factor_M_S * 8.0,
                        _ => double.PositiveInfinity,
                    };
                }
                else if (pair.ID == ZF_BR_852_Fzg_V)
                {
                    var v = pair.GetValue<double>();
                    // Above the threshold: clear the memory, arm it for the next slow-down, and
                    // cancel any running timeout.
                    if (v > _speedThreshold)
                    {
                        RememberDoorRelease = false;
                        _canRememberDoorRelease = true;
                        _rememberDoorReleaseTimer.Stop();
                    }
                    else if (v > 0.0)
                    {
                        // Between standstill and the threshold the memory fires only once per
                        // arming, and only with the selector at Mitte. The timer clears it again
                        // after 10 s.
                        if (_canRememberDoorRelease && _tueren.Seitenwahlschalter == StatusSeitenwahlschalter.Mitte)
                        {
                            RememberDoorRelease = true;
                            _canRememberDoorRelease = false;
                            _rememberDoorReleaseTimer.Start();
                        }
                    }
                    else
                    {
                        // At zero or negative speed everything is reset, so the memory needs a new
                        // pass above the threshold.
                        RememberDoorRelease = false;
                        _canRememberDoorRelease = false;
                        _rememberDoorReleaseTimer.Stop();
                    }
                }
            }
            // Always reports false, even after the door state has been updated.
            return false;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />.
        /// In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Style it with our tueren template
            IGaugeTemplate template = GaugeTemplates.GaugeTemplateBase.GetGaugeTemplate(this);
            template?.ApplyTemplate(this);

            // hook up our event handlers to the template controls
            _btnDoorRelease = Template.FindName("PART_BtnDoorRelease", this) as PushButton;
            if (_btnDoorRelease != null)
            {
                _btnDoorRelease.PushedChanged += BtnDoorRelease_PushedChanged;
            }
            _btnForceClosing = Template.FindName("PART_BtnForceClosing", this) as PushButton;
            if (_btnForceClosing != null)
            {
                _btnForceClosing.PushedChanged += BtnForceClosing_PushedChanged;
            }
            _knob = Template.FindName("PART_Knob", this) as Knob;
            if (_knob != null)
            {
                _knob.SelectedNotchChanged += Knob_SelectedNotchChanged;
            }
        }
        #endregion
    }
}
