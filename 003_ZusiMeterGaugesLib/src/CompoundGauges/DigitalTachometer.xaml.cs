/*
 * Changes what the embedded gauge shows next to the speed: the selector picks one of four extra
 * sources and sets a caption to match.
 */
using System.Windows;
using System.Windows.Controls;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für DigitalTachometer.xaml
    /// </summary>
    public partial class DigitalTachometer
    {
        public DigitalTachometer()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            // Bit 0 is ignored, so 2 and 3 both give KilometerCounter and 6 and 7 both give
            // AFBTargetSpeed; selectors of 8 and above match no case and leave caption and source
            // as they were.
            switch (value >> 1)
            {
                case 0: device.GaugeName = "Geschwindigkeit"; device.ExtraSource = TachometerExtraSource.None; break;
                case 1: device.GaugeName = "Geschw./Weg"; device.ExtraSource = TachometerExtraSource.KilometerCounter; break;
                case 2: device.GaugeName = "Geschw./max. Geschw."; device.ExtraSource = TachometerExtraSource.TrackMaxSpeed; break;
                case 3: device.GaugeName = "Geschw./AFB-Sollgeschw."; device.ExtraSource = TachometerExtraSource.AFBTargetSpeed; break;
            }
        }
    }
}
