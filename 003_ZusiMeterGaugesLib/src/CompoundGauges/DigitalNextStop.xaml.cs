/*
 * Wires the embedded display to its controls: a push button toggles its SetupVolume flag on each
 * press, and the selector value sets its IsGegengleis flag.
 */
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib.Bedien_Anzeigeelemente;
using static ZusiMeterGaugesLib.CompoundGauges.GaugeControlBase;
using static ZusiMeterGaugesLib.Gauges.PushButton;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Enumerations;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für DigitalNextStop.xaml
    /// </summary>
    public partial class DigitalNextStop
    {
        private void PB_SetupVolume_PushedChanged(object sender, Gauges.PushedChangedEventArgs e)
        {
            // Only the press toggles and the release is ignored, so one press and release flips
            // the flag once.
            if (e.Pushed)
                device.SetupVolume = !device.SetupVolume;
        }

        public DigitalNextStop()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            // Any nonzero selector sets the flag, not just 1.
            device.IsGegengleis = value != 0;
        }
    }
}
