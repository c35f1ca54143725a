/*
 * Shows one Sifa data object by making it the control's DataContext. Incoming entries whose ID
 * equals the FtdID property, which defaults to ZFtdID.Sifa, are merged into that object.
 */
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Components
{
    [DisplayName("Baugruppe Sifa")]
    public class ComponentSifa : ComponentControl
    {
        static ComponentSifa()
        {
            FtdIDProperty = DependencyProperty.Register("FtdID", typeof(ZFtdID), typeof(ComponentSifa), new PropertyMetadata(ZFtdID.Sifa));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentSifa), new FrameworkPropertyMetadata(typeof(ComponentSifa)));
        }

        private readonly Sifa _sifa = new Sifa();

        public ComponentSifa()
        {
            DataContext = _sifa;
        }

        [Category("Component")]
        public override ZFtdID FtdID
        {
            get { return (ZFtdID)GetValue(FtdIDProperty); }
            set { SetValue(FtdIDProperty, value); }
        }
        public static DependencyProperty FtdIDProperty;
        public override bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            foreach (var x in e.Values)
            {
                // Matching uses the current FtdID property, so changing FtdID changes which
                // entries are accepted. Each match is applied in order, and the method returns
                // false.
                if(x.ID == FtdID && x.Value is Sifa obj)
                {
                    _sifa.Update(obj);
                }
            }
            return false;
        }
    }
}
