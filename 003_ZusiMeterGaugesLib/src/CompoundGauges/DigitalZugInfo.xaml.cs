/*
 * Passes the selector to the embedded display to choose what it shows.
 */
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib.Bedien_Anzeigeelemente;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für DigitalZugInfo.xaml
    /// </summary>
    public partial class DigitalZugInfo
    {
        public DigitalZugInfo()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            // Bit 0 is shifted out, so selectors 4 and 5 both choose display 2.
            device.UpdateDisplay(value >> 1);
        }
    }
}
