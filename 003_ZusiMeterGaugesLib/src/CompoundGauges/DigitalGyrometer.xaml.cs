/*
 * Lets the embedded gauge switch between two data sources, taking the lowest selector bit as an
 * index into the device's additional IDs and refreshing the reading at once.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib.Bedien_Anzeigeelemente;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für DigitalGyrometer.xaml
    /// </summary>
    public partial class DigitalGyrometer
    {
        public DigitalGyrometer()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            // Only bit 0 counts, so a selector of 2 gives index 0 and 3 gives index 1.
            device.FtdID = device.GetAdditionalIDs().ElementAt(Convert.ToInt32(value & 0x01));
            device.UpdateValue(device.FtdID);
        }
    }
}
