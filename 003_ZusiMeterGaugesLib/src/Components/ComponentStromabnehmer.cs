/*
 * Tracks two data objects, keyed by ZFtdID.Stromabnehmer and ZFtdID.Stromabnehmer2, and shows one
 * of them at a time as the DataContext. SetFtdData updates both, and each left-button press
 * switches which one is displayed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Components
{
    [DisplayName("Baugruppe Stromabnehmer")]
    public class ComponentStromabnehmer : ComponentControl
    {
        /// <summary>
        /// The keys here are the only IDs this control accepts, and GetAdditionalIDs reports them.
        /// Their enumeration order decides which entry counts as index 0 and which as index 1.
        /// </summary>
        private readonly Dictionary<ZFtdID, Stromabnehmer> _additionalIDs = new()
        {
            { ZFtdID.Stromabnehmer, new() },
            { ZFtdID.Stromabnehmer2, new() },
        };
        /// <summary>
        /// This flag blocks further toggles until the button is released, so each press switches
        /// the view only once.
        /// </summary>
        private bool _lmbDown = false;
        private int _curIndex = 0;

        static ComponentStromabnehmer()
        {
            _keyMiddleFrameLit = DependencyProperty.RegisterReadOnly("MiddleFrameLit", typeof(bool), typeof(ComponentStromabnehmer), new PropertyMetadata(false));
            MiddleFrameLitProperty = _keyMiddleFrameLit.DependencyProperty;
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentStromabnehmer), new FrameworkPropertyMetadata(typeof(ComponentStromabnehmer)));
        }

        public ComponentStromabnehmer()
        {
            MouseLeftButtonDown += ComponentStromabnehmer_MouseLeftButtonDown;
            MouseLeftButtonUp += (s, e) => _lmbDown = false;
            // The start view matches _curIndex = 0 and MiddleFrameLit = false.
            DataContext = _additionalIDs[ZFtdID.Stromabnehmer];
        }
        #region MiddleFrameLit
        private static readonly DependencyPropertyKey _keyMiddleFrameLit;
        public static readonly DependencyProperty MiddleFrameLitProperty;
        public bool MiddleFrameLit
        {
            get { return (bool)GetValue(MiddleFrameLitProperty); }
            private set { SetValue(_keyMiddleFrameLit, value); }
        }
        #endregion MiddleFrameLit

        [Browsable(false)]
        public override ZFtdID FtdID
        {
            // FtdID always reports the first dictionary key, and assignments to it are ignored, so
            // it cannot be changed from the designer or from code.
            get { return _additionalIDs.Keys.ElementAt(0); }
            set { }
        }

        public override IEnumerable<ZFtdID> GetAdditionalIDs()
        {
            return _additionalIDs.Keys;
        }

        public override bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            foreach(var x in e.Values)
            {
                // Both entries receive data whichever one is currently shown, so switching the
                // view shows the latest values at once.
                if(_additionalIDs.ContainsKey(x.ID) && x.Value is Stromabnehmer obj)
                {
                    _additionalIDs[x.ID].Update(obj);
                }
            }
            return false;
        }

        private void ComponentStromabnehmer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(!_lmbDown)
            {
                _lmbDown = true;
                // The index toggles between the two entries: from 0 a press gives 1, which shows
                // the second entry and sets MiddleFrameLit to true, and the next press returns to
                // 0.
                _curIndex = (_curIndex + 1) % 2;
                DataContext = _additionalIDs[_additionalIDs.Keys.ElementAt(_curIndex)];
                MiddleFrameLit = _curIndex == 1;
            }
        }
    }
}
