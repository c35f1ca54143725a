/*
 * Switches the embedded gauge between its first two additional IDs according to the selector and
 * refreshes the reading at once.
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
    /// Interaktionslogik für DigitalTorquemeter.xaml
    /// </summary>
    public partial class DigitalTorquemeter
    {
        public DigitalTorquemeter()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            // Clamped so that 0 gives index 0 and any value from 1 upward, such as 5, gives index
            // 1.
            uint index = Math.Min(value, 1);
            device.FtdID = device.GetAdditionalIDs().ElementAt(Convert.ToInt32(index));
            device.UpdateValue(device.FtdID);
        }
    }
}
