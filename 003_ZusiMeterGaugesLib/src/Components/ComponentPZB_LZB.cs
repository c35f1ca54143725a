/*
 * Shows a train-control indicator panel and drives its flashing-lamp flags from the data kept in
 * one AtcObject. SetFtdData passes matching incoming entries to that object's Update. When the
 * object raises PropertyChanged for RunningData, UpdateFlashingLights recomputes the read-only
 * LmFlash* dependency properties, which the control template can bind to. It also links or unlinks
 * the three template lamps through their DependentLamp property. A click on the optional border
 * part cycles DisplayMode through 0, 1 and 2, and that value doubles as the variant number the
 * base class reads and writes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Solnetro.WPF;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Utils;
using ZusiFahrpultLib;
using ZusiFahrpultLib.ATC;

namespace ZusiMeterGaugesLib.Components
{
    /// <summary>
    /// PART_Brd is looked up with an as-cast and may be missing. The three lamp parts are fetched
    /// with FindMandatoryTemplatePart in OnApplyTemplate.
    /// </summary>
    [TemplatePart(Name = "PART_Brd", Type = typeof(Border))]
    [TemplatePart(Name = "PART_ZAU", Type = typeof(ControlLamp))]
    [TemplatePart(Name = "PART_ZAM", Type = typeof(ControlLamp))]
    [TemplatePart(Name = "PART_ZAO", Type = typeof(ControlLamp))]
    [DisplayName("Baugruppe Zugbeeinflussung PZB_LZB")]
    public class ComponentPZB_LZB : ComponentControl
    {
        /// <summary>
        /// The logger is shared by all instances and is used only for a debug trace each time the
        /// lamps are recomputed.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(ComponentPZB_LZB));
        /// <summary>
        /// This one instance is the DataContext and the PropertyChanged source for the control's
        /// whole life. Incoming data is merged into it rather than replacing it, so bindings and
        /// the subscription stay attached.
        /// </summary>
        private readonly AtcObject _atc = new AtcObject();
        /// <summary>
        /// This stays null if the template has no PART_Brd, and then the click-to-cycle behaviour
        /// is simply not wired.
        /// </summary>
        private Border _brd;
        /// <summary>
        /// These are null until OnApplyTemplate runs, which is why UpdateFlashingLights null-checks
        /// each one before touching it.
        /// </summary>
        private ControlLamp _clZAU, _clZAM, _clZAO;

        static ComponentPZB_LZB()
        {
            // New instances report ZFtdID.PZB_LZB unless FtdID is set otherwise. SetFtdData
            // matches that fixed ID, not this property.
            FtdIDProperty = DependencyProperty.Register("FtdID", typeof(ZFtdID), typeof(ComponentPZB_LZB), new PropertyMetadata(ZFtdID.PZB_LZB));
            #region DependencyProperties for the individual signal lamps
            // Each flag is registered read-only, so only this class can write it through the
            // private key. Public code and bindings get the DependencyProperty taken from that
            // key.
            _lmFlashE40Key = DependencyProperty.RegisterReadOnly("LmFlashE40", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashE40Property = _lmFlashE40Key.DependencyProperty;
            _lmFlashEndeKey = DependencyProperty.RegisterReadOnly("LmFlashEnde", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashEndeProperty = _lmFlashEndeKey.DependencyProperty;
            _lmFlashUeKey = DependencyProperty.RegisterReadOnly("LmFlashUe", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashUeProperty = _lmFlashUeKey.DependencyProperty;
            _lmFlashBKey = DependencyProperty.RegisterReadOnly("LmFlashB", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashBProperty = _lmFlashBKey.DependencyProperty;
            _lmFlashGKey = DependencyProperty.RegisterReadOnly("LmFlashG", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashGProperty = _lmFlashGKey.DependencyProperty;
            _lmFlashV40Key = DependencyProperty.RegisterReadOnly("LmFlashV40", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashV40Property = _lmFlashV40Key.DependencyProperty;
            _lmFlashBefehlKey = DependencyProperty.RegisterReadOnly("LmFlashBefehl", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashBefehlProperty = _lmFlashBefehlKey.DependencyProperty;
            _lmFlashHKey = DependencyProperty.RegisterReadOnly("LmFlashH", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashHProperty = _lmFlashHKey.DependencyProperty;
            _lmFlashSKey = DependencyProperty.RegisterReadOnly("LmFlashS", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashSProperty = _lmFlashSKey.DependencyProperty;
            _lmFlashStoerKey = DependencyProperty.RegisterReadOnly("LmFlashStoer", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashStoerProperty = _lmFlashStoerKey.DependencyProperty;
            #endregion DependencyProperties for the individual signal lamps
            // DisplayMode starts at 0, and the border click keeps it in 0..2 from then on.
            DisplayModeProperty = DependencyProperty.Register("DisplayMode", typeof(int), typeof(ComponentPZB_LZB), new PropertyMetadata(0));
            _keyLmFlashU = DependencyProperty.RegisterReadOnly("LmFlashU", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashUProperty = _keyLmFlashU.DependencyProperty;
            _keyLmFlashM = DependencyProperty.RegisterReadOnly("LmFlashM", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashMProperty = _keyLmFlashM.DependencyProperty;
            _keyLmFlashO = DependencyProperty.RegisterReadOnly("LmFlashO", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlashOProperty = _keyLmFlashO.DependencyProperty;
            _keyLmFlash500Hz = DependencyProperty.RegisterReadOnly("LmFlash500Hz", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlash500HzProperty = _keyLmFlash500Hz.DependencyProperty;
            _keyLmFlash1000Hz = DependencyProperty.RegisterReadOnly("LmFlash1000Hz", typeof(bool), typeof(ComponentPZB_LZB), new PropertyMetadata(false));
            LmFlash1000HzProperty = _keyLmFlash1000Hz.DependencyProperty;

            // This makes WPF look up the default style keyed by this exact type, rather than the
            // base class's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentPZB_LZB), new FrameworkPropertyMetadata(typeof(ComponentPZB_LZB)));
        }

        public ComponentPZB_LZB()
        {
            // Template bindings resolve against the ATC data object instead of against the control
            // itself.
            DataContext = _atc;
            // This subscription is the only path from new data to the lamp flags.
            _atc.PropertyChanged += ATC_PropertyChanged;
        }

        public static readonly DependencyProperty FtdIDProperty;
        [Category("Component")]
        public override ZFtdID FtdID
        {
            get { return (ZFtdID)GetValue(FtdIDProperty); }
            set { SetValue(FtdIDProperty, value); }
        }

        /// <summary>
        /// Every entry whose ID is ZFtdID.PZB_LZB and whose value is an AtcObject is handed to
        /// _atc.Update, in the order given. Other entries are ignored. The method always returns
        /// false.
        /// </summary>
        public override bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            foreach(var x in e.Values)
            {
                if(x.ID == ZFtdID.PZB_LZB && x.Value is AtcObject obj)
                {
                    _atc.Update(obj);
                }
            }
            return false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // With no template nothing is looked up, so the part fields keep their earlier values,
            // or null.
            if(Template is not null)
            {
                _brd = Template.FindName("PART_Brd", this) as Border;
                if(_brd is not null)
                {
                    // This handler is attached to whichever border the current template supplies.
                    _brd.MouseLeftButtonUp += (s, e) =>
                    {
                        // The mode cycles 0 → 1 → 2 → 0, since (2 + 1) % 3 = 0. A value of 5 set
                        // from outside becomes (5 + 1) % 3 = 0. OnDirty is called after the
                        // change.
                        DisplayMode = (DisplayMode + 1) % 3;
                        OnDirty();
                        AppHelper.BringZusiToFront();
                    };
                }
                // The lamps are looked up again on every template application, so the fields
                // always refer to the current template's lamps.
                _clZAM = Template.FindMandatoryTemplatePart<ControlLamp>("PART_ZAM", this);
                _clZAO = Template.FindMandatoryTemplatePart<ControlLamp>("PART_ZAO", this);
                _clZAU = Template.FindMandatoryTemplatePart<ControlLamp>("PART_ZAU", this);
            }
        }

        #region Signal lamps
        private static readonly DependencyPropertyKey _lmFlashE40Key;
        public static readonly DependencyProperty LmFlashE40Property;
        public bool LmFlashE40
        {
            get { return (bool)GetValue(LmFlashE40Property); }
            private set { SetValue(_lmFlashE40Key, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashEndeKey;
        public static readonly DependencyProperty LmFlashEndeProperty;
        public bool LmFlashEnde
        {
            get { return (bool)GetValue(LmFlashEndeProperty); }
            private set { SetValue(_lmFlashEndeKey, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashUeKey;
        public static readonly DependencyProperty LmFlashUeProperty;
        public bool LmFlashUe
        {
            get { return (bool)GetValue(LmFlashUeProperty); }
            private set { SetValue(_lmFlashUeKey, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashBKey;
        public static readonly DependencyProperty LmFlashBProperty;
        public bool LmFlashB
        {
            get { return (bool)GetValue(LmFlashBProperty); }
            private set { SetValue(_lmFlashBKey, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashGKey;
        public static readonly DependencyProperty LmFlashGProperty;
        public bool LmFlashG
        {
            get { return (bool)GetValue(LmFlashGProperty); }
            private set { SetValue(_lmFlashGKey, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashV40Key;
        public static readonly DependencyProperty LmFlashV40Property;
        public bool LmFlashV40
        {
            get { return (bool)GetValue(LmFlashV40Property); }
            private set { SetValue(_lmFlashV40Key, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashBefehlKey;
        public static readonly DependencyProperty LmFlashBefehlProperty;
        public bool LmFlashBefehl
        {
            get { return (bool)GetValue(LmFlashBefehlProperty); }
            private set { SetValue(_lmFlashBefehlKey, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashHKey;
        public static readonly DependencyProperty LmFlashHProperty;
        public bool LmFlashH
        {
            get { return (bool)GetValue(LmFlashHProperty); }
            private set { SetValue(_lmFlashHKey, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashSKey;
        public static readonly DependencyProperty LmFlashSProperty;
        public bool LmFlashS
        {
            get { return (bool)GetValue(LmFlashSProperty); }
            private set { SetValue(_lmFlashSKey, value); }
        }
        private static readonly DependencyPropertyKey _lmFlashStoerKey;
        public static readonly DependencyProperty LmFlashStoerProperty;
        public bool LmFlashStoer
        {
            get { return (bool)GetValue(LmFlashStoerProperty); }
            private set { SetValue(_lmFlashStoerKey, value); }
        }
        #endregion Signal lamps

        public static readonly DependencyProperty DisplayModeProperty;
        [Category("Component")]
        public int DisplayMode
        {
            get { return (int)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        private static readonly DependencyPropertyKey _keyLmFlashU;
        public static readonly DependencyProperty LmFlashUProperty;
        public bool LmFlashU
        {
            get { return (bool)GetValue(LmFlashUProperty); }
            private set { SetValue(_keyLmFlashU, value); }
        }

        private static readonly DependencyPropertyKey _keyLmFlashM;
        public static readonly DependencyProperty LmFlashMProperty;
        public bool LmFlashM
        {
            get { return (bool)GetValue(LmFlashMProperty); }
            private set { SetValue(_keyLmFlashM, value); }
        }

        private static readonly DependencyPropertyKey _keyLmFlashO;
        public static readonly DependencyProperty LmFlashOProperty;
        public bool LmFlashO
        {
            get { return (bool)GetValue(LmFlashOProperty); }
            private set { SetValue(_keyLmFlashO, value); }
        }

        private static readonly DependencyPropertyKey _keyLmFlash500Hz;
        public static readonly DependencyProperty LmFlash500HzProperty;
        public bool LmFlash500Hz
        {
            get { return (bool)GetValue(LmFlash500HzProperty); }
            private set { SetValue(_keyLmFlash500Hz, value); }
        }

        private static readonly DependencyPropertyKey _keyLmFlash1000Hz;
        public static readonly DependencyProperty LmFlash1000HzProperty;
        public bool LmFlash1000Hz
        {
            get { return (bool)GetValue(LmFlash1000HzProperty); }
            private set { SetValue(_keyLmFlash1000Hz, value); }
        }
        /// <summary>
        /// The variant number seen by the base class is just DisplayMode cast to uint. Setting a
        /// variant writes DisplayMode back as an int.
        /// </summary>
        protected override uint GetSelectedVariant() => (uint)DisplayMode;

        protected override void SetSelectedVariant(uint value)
        {
            DisplayMode = (int)value;
        }

        private void ATC_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a RunningData change triggers a recompute. Changes to other properties of _atc
            // leave the lamp flags as they are.
            if(e.PropertyName == nameof(_atc.RunningData))
            {
                UpdateFlashingLights();
            }
        }

        /// <summary>
        /// The flags are recomputed from the current RunningData. If that object is not an
        /// AtcRunningData, the as-cast yields null and every flag and lamp link is left unchanged.
        /// </summary>
        private void UpdateFlashingLights()
        {
            _log.Debug("UpdateFlashingLights");
            AtcRunningData data = _atc.RunningData as AtcRunningData;
            if (data is not null)
            {
                bool flashAll, lmFlashUe;
                // A Failed transmission status takes precedence. Only the Ue lamp flashes and all
                // the other group lamps are forced off, whatever FunctionCheck says.
                if (data.TransmissionFailure != null && data.TransmissionFailure.Status == AtcLZBTransmissionFailureStatus.Failed)
                {
                    flashAll = false;
                    lmFlashUe = true;
                }
                else
                {
                    // Without a failure, the group lamps flash together only when FunctionCheck
                    // exists and reports AllFlashing. A null FunctionCheck counts as not flashing.
                    flashAll = data.FunctionCheck != null && data.FunctionCheck.AllFlashing;
                    lmFlashUe = false;
                }
                // Flashing lights:
                LmFlashB      = flashAll;
                LmFlashBefehl = flashAll;
                LmFlashE40    = flashAll;
                LmFlashH      = flashAll;
                LmFlashEnde   = flashAll;
                LmFlashG      = flashAll;
                LmFlashS      = flashAll;
                LmFlashStoer  = flashAll;
                LmFlashUe     = lmFlashUe;
                LmFlashV40    = flashAll;
                // The 1000Hz flag depends only on Status: it is true for Fault_50Hz or Fault_70Hz
                // and false for any other value.
                LmFlash1000Hz = data.Status == StatusTrainControl.Fault_50Hz ||
                                data.Status == StatusTrainControl.Fault_70Hz;
                // Up/Dn/Blind
                if (data.Info == ATCMelderbild.Up ||
                    data.Info == ATCMelderbild.Dn ||
                    data.Info == ATCMelderbild.Blind)
                {
                    // LMU, LMM and LMO are tested in that order and only the first true one acts.
                    // If LMU and LMO are both true, only U is handled. The U, M and O flags not
                    // handled here keep their previous values.
                    if (data.LMU)
                    {
                        if(_clZAU is not null)
                        {
                            // Each pairing is fixed: ZAU gets ZAM as its dependent, ZAM gets ZAU,
                            // and ZAO gets ZAM.
                            _clZAU.DependentLamp = _clZAM;
                        }
                        LmFlashU = true;
                    }
                    else if (data.LMM)
                    {
                        if (_clZAM is not null)
                        {
                            _clZAM.DependentLamp = _clZAU;
                        }
                        LmFlashM = true;
                    }
                    else if (data.LMO)
                    {
                        if (_clZAO is not null)
                        {
                            _clZAO.DependentLamp = _clZAM;
                        }
                        LmFlashO = true;
                    }
                }
                else // none of Up/Dn/Blind shown
                {
                    // Outside Up, Dn and Blind, every lamp link is cleared, so a pairing set
                    // earlier does not carry over.
                    if (_clZAU is not null)
                    {
                        _clZAU.DependentLamp = null;
                    }
                    if (_clZAM is not null)
                    {
                        _clZAM.DependentLamp = null;
                    }
                    if (_clZAO is not null)
                    {
                        _clZAO.DependentLamp = null;
                    }
                    // A lamp flashes only when its own flag is set, LM1000Hz is set, and Info is
                    // None or Off. For example, LMM = true, LM1000Hz = true and Info = None gives
                    // LmFlashM = true. The same flags with any other Info value give false for all
                    // three.
                    var lm1000Hz = data.LM1000Hz && (data.Info == ATCMelderbild.None ||
                                                     data.Info == ATCMelderbild.Off);
                    LmFlashO = data.LMO && lm1000Hz;
                    LmFlashM = data.LMM && lm1000Hz;
                    LmFlashU = data.LMU && lm1000Hz;
                }
            }
        }
    }
}
