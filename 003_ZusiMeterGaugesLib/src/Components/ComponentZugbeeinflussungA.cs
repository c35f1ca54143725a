using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZusiFahrpultLib;
using static ZusiFahrpultLib.ATC.ATCMelderbild;
using static ZusiFahrpultLib.ATC.StatusTrainControl;
using static ZusiFahrpultLib.ZFtdID;
using ZusiFahrpultLib.ATC;
using Solnetro.WPF;
using ZusiMeterGaugesLib.Gauges;
using static ZusiMeterGaugesLib.Utils.AppHelper;

namespace ZusiMeterGaugesLib.Components
{
    /// <summary>
    /// PART_Brd is optional. The three lamps are fetched with FindMandatoryTemplatePart.
    /// </summary>
    [TemplatePart(Name = "PART_Brd", Type = typeof(Border))]
    [TemplatePart(Name = "PART_ZAU", Type = typeof(ControlLamp))]
    [TemplatePart(Name = "PART_ZAM", Type = typeof(ControlLamp))]
    [TemplatePart(Name = "PART_ZAO", Type = typeof(ControlLamp))]
    [DisplayName("Baugruppe Zugbeeinflussung")]
    public class ComponentZugbeeinflussungA : ComponentControl
    {
        #region Fields
        /// <summary>
        /// Bound as DataContext and updated in place, so the subscription made in the constructor
        /// stays valid.
        /// </summary>
        private readonly AtcObject _atc = new AtcObject();
        private Border _brd;
        private ControlLamp _clZAU, _clZAM, _clZAO;
        #endregion

        #region Dependency Properties
        #region FtdID
        /// <summary>
        /// Defines the FtDID property.
        /// </summary>
        public static readonly DependencyProperty FtdIDProperty =
            DependencyProperty.Register(nameof(FtdID), typeof(ZFtdID), typeof(ComponentZugbeeinflussungA),
              new PropertyMetadata(ZF_BR_101_Sifa_ATC_Haupt));

        /// <summary>
        /// Gets und sets the FtdID property.
        /// </summary>
        [Category("Component")]
        public override ZFtdID FtdID
        {
            // Unlike ComponentTueren, this FtdID can be reassigned, which changes which records
            // SetFtdData accepts.
            get { return (ZFtdID)GetValue(FtdIDProperty); }
            set { SetValue(FtdIDProperty, value); }
        }
        #endregion
        #region DisplayMode
        /// <summary>
        /// Defines the DisplayMode property.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty =
            DependencyProperty.Register(nameof(DisplayMode), typeof(int), typeof(ComponentZugbeeinflussungA), new PropertyMetadata(0));

        /// <summary>
        /// Gets and sets the DisplayMode property.
        /// </summary>
        [Category("Component")]
        public int DisplayMode
        {
            // Kept in the range 0 to 2 by the border click, and doubles as the selected variant.
            get { return (int)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }
        #endregion
        #region LmFlash read only properties
        #region LmFlashU
        /// <summary>
        /// Read-only to callers. Only this class sets the flash flags, through the keys, and the
        /// template binds to the public properties.
        /// </summary>
        private static readonly DependencyPropertyKey _keyLmFlashU = DependencyProperty.RegisterReadOnly(
            nameof(LmFlashU), typeof(bool), typeof(ComponentZugbeeinflussungA),
            new PropertyMetadata(false));
        public static readonly DependencyProperty LmFlashUProperty = _keyLmFlashU.DependencyProperty;
        /// <summary>
        /// Gets a value indicating whether the 'LmFlashU' is visible.
        /// </summary>
        /// <value><c>true</c> if the 'LmFlashU' is visible; otherwise, <c>false</c>.</value>
        public bool LmFlashU { get { return (bool)GetValue(LmFlashUProperty); } private set { SetValue(_keyLmFlashU, value); } }
        #endregion
        #region LmFlashM
        private static readonly DependencyPropertyKey _keyLmFlashM = DependencyProperty.RegisterReadOnly(
            nameof(LmFlashM), typeof(bool), typeof(ComponentZugbeeinflussungA),
            new PropertyMetadata(false));
        public static readonly DependencyProperty LmFlashMProperty = _keyLmFlashM.DependencyProperty;
        /// <summary>
        /// Gets a value indicating whether the 'LmFlashM' is visible.
        /// </summary>
        /// <value><c>true</c> if the 'LmFlashM' is visible; otherwise, <c>false</c>.</value>
        public bool LmFlashM { get { return (bool)GetValue(LmFlashMProperty); } private set { SetValue(_keyLmFlashM, value); } }
        #endregion
        #region LmFlashO
        private static readonly DependencyPropertyKey _keyLmFlashO = DependencyProperty.RegisterReadOnly(
            nameof(LmFlashO), typeof(bool), typeof(ComponentZugbeeinflussungA),
            new PropertyMetadata(false));
        public static readonly DependencyProperty LmFlashOProperty = _keyLmFlashO.DependencyProperty;
        /// <summary>
        /// Gets a value indicating whether the 'LmFlashO' is visible.
        /// </summary>
        /// <value><c>true</c> if the 'LmFlashO' is visible; otherwise, <c>false</c>.</value>
        public bool LmFlashO { get { return (bool)GetValue(LmFlashOProperty); } private set { SetValue(_keyLmFlashO, value); } }
        #endregion
        #region LmFlashBefehl
        private static readonly DependencyPropertyKey _keyLmFlashBefehl = DependencyProperty.RegisterReadOnly(
            nameof(LmFlashBefehl), typeof(bool), typeof(ComponentZugbeeinflussungA),
            new PropertyMetadata(false));
        public static readonly DependencyProperty LmFlashBefehlProperty = _keyLmFlashBefehl.DependencyProperty;
        /// <summary>
        /// Gets a value indicating whether the 'LmFlashBefehl' is visible.
        /// </summary>
        /// <value><c>true</c> if the 'LmFlashBefehl' is visible; otherwise, <c>false</c>.</value>
        public bool LmFlashBefehl { get { return (bool)GetValue(LmFlashBefehlProperty); } private set { SetValue(_keyLmFlashBefehl, value); } }
        #endregion
        #region LmFlash500Hz
        private static readonly DependencyPropertyKey _keyLmFlash500Hz = DependencyProperty.RegisterReadOnly(
            nameof(LmFlash500Hz), typeof(bool), typeof(ComponentZugbeeinflussungA),
            new PropertyMetadata(false));
        public static readonly DependencyProperty LmFlash500HzProperty = _keyLmFlash500Hz.DependencyProperty;
        /// <summary>
        /// Gets a value indicating whether the 'LmFlash500Hz' is visible.
        /// </summary>
        /// <value><c>true</c> if the 'LmFlash500Hz' is visible; otherwise, <c>false</c>.</value>
        public bool LmFlash500Hz { get { return (bool)GetValue(LmFlash500HzProperty); } private set { SetValue(_keyLmFlash500Hz, value); } }
        #endregion
        #region LmFlash1000Hz
        private static readonly DependencyPropertyKey _keyLmFlash1000Hz = DependencyProperty.RegisterReadOnly(
            nameof(LmFlash1000Hz), typeof(bool), typeof(ComponentZugbeeinflussungA),
            new PropertyMetadata(false));
        public static readonly DependencyProperty LmFlash1000HzProperty = _keyLmFlash1000Hz.DependencyProperty;
        /// <summary>
        /// Gets a value indicating whether the 'LmFlash1000Hz' is visible.
        /// </summary>
        /// <value><c>true</c> if the 'LmFlash1000Hz' is visible; otherwise, <c>false</c>.</value>
        public bool LmFlash1000Hz { get { return (bool)GetValue(LmFlash1000HzProperty); } private set { SetValue(_keyLmFlash1000Hz, value); } }
        #endregion
        #endregion
        #endregion

        #region Construction
        /// <summary>
        /// Initializes the <see cref="ComponentZugbeeinflussungA"/> class.
        /// </summary>
        static ComponentZugbeeinflussungA()
        {
            // This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            // This style is defined in themes\generic.xaml
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentZugbeeinflussungA),
                new FrameworkPropertyMetadata(typeof(ComponentZugbeeinflussungA)));
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ComponentZugbeeinflussungA"/>.
        /// </summary>
        public ComponentZugbeeinflussungA()
        {
            DataContext = _atc;
            _atc.PropertyChanged += ATC_PropertyChanged;
        }
        #endregion

        #region Event Handlers
        private void ATC_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of RunningData recomputes the lamps; other ATC properties leave them
            // untouched.
            if (e.PropertyName == nameof(AtcObject.RunningData))
            {
                UpdateFlashingLights();
            }
        }
        #endregion

        #region Callback and Inherited Items
        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. This simply means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Template can be null before a style is applied, in which case no parts are looked
            // up.
            if (Template != null)
            {
                _brd = Template.FindName("PART_Brd", this) as Border;
                if (_brd != null)
                {
                    _brd.MouseLeftButtonUp += delegate (object s, MouseButtonEventArgs e)
                    {
                        // Cycles 0, 1, 2 and back to 0. Example: (2 + 1) % 3 = 0.
                        DisplayMode = (DisplayMode + 1) % 3;
                        OnDirty();
                        BringZusiToFront();
                    };
                }
                _clZAM = Template.FindMandatoryTemplatePart<ControlLamp>("PART_ZAM", this);
                _clZAO = Template.FindMandatoryTemplatePart<ControlLamp>("PART_ZAO", this);
                _clZAU = Template.FindMandatoryTemplatePart<ControlLamp>("PART_ZAU", this);
            }
        }

        /// <summary>
        /// When implemented in a derived component, gets the selected variant.
        /// </summary>
        /// <returns>The selected conponent variant.</returns>
        /// <seealso cref="AreVariantsSupported"/>
        /// <seealso cref="SelectedVariant"/>
        /// <seealso cref="GetVariants"/>
        protected override uint GetSelectedVariant() => (uint)DisplayMode;

        /// <summary>
        /// When implemented in a derived component, sets the selected variant.
        /// </summary>
        /// <param name="value">The selected variant.</param>
        /// <seealso cref="AreVariantsSupported"/>
        /// <seealso cref="SelectedVariant"/>
        /// <seealso cref="GetVariants"/>
        protected override void SetSelectedVariant(uint value) => DisplayMode = (int)value;

        /// <summary>
        /// Sets the new Ftd data if possible.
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
                // Only records carrying the configured FtdID with an AtcObject payload update
                // state. Other records are skipped.
                if (pair.ID == FtdID && pair.Value is AtcObject newValue)
                {
                    _atc.Update(newValue);
                }
            }
            // Always reports false, even after the ATC state has been updated.
            return false;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Recomputes the flash flags and lamp coupling from the current running data. Nothing
        /// changes while RunningData is not an AtcRunningData.
        /// </summary>
        private void UpdateFlashingLights()
        {
            if (_atc.RunningData is AtcRunningData data)
            {
                // The 1000 Hz flag depends only on the status B1 or B2, whichever branch below
                // runs.
                LmFlash1000Hz = data.Status == B1 || data.Status == B2;
                // For info U, M or O only the first set lamp among LMU, LMM and LMO is handled,
                // and its flag is only ever set to true here. Flags go back to false only when the
                // info leaves U, M and O.
                if (data.Info == U || data.Info == M || data.Info == O)
                {
                    if (data.LMU)
                    {
                        if (_clZAU != null)
                        {
                            // Couples U to M, M to U and O to M, in that order of priority.
                            _clZAU.DependentLamp = _clZAM;
                        }
                        LmFlashU = true;
                    }
                    else if (data.LMM)
                    {
                        if (_clZAM != null)
                        {
                            _clZAM.DependentLamp = _clZAU;
                        }
                        LmFlashM = true;
                    }
                    else if (data.LMO)
                    {
                        if (_clZAO != null)
                        {
                            _clZAO.DependentLamp = _clZAM;
                        }
                        LmFlashO = true;
                    }
                }
                else
                {
                    // Outside U, M and O every lamp is decoupled before its flag is recomputed.
                    if (_clZAU != null)
                    {
                        _clZAU.DependentLamp = null;
                    }
                    if (_clZAM != null)
                    {
                        _clZAM.DependentLamp = null;
                    }
                    if (_clZAO != null)
                    {
                        _clZAO.DependentLamp = null;
                    }
                    // Lamps flash only while LM1000Hz is set and the info is Zero or One. Example:
                    // LMO and LM1000Hz set with info Zero gives LmFlashO true; any other info
                    // gives all three false.
                    bool lm1000Hz = data.LM1000Hz && (data.Info == Zero || data.Info == One);
                    LmFlashO = data.LMO & lm1000Hz;
                    LmFlashM = data.LMM & lm1000Hz;
                    LmFlashU = data.LMU & lm1000Hz;
                }
            }
        }
        #endregion
    }
}
