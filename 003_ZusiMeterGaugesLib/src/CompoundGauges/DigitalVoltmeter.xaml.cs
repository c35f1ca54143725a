/*
 * Picks one of the embedded gauge's first four additional IDs from the selector, sets a caption
 * from the selector pair, and refreshes unless the chosen ID is Invalid.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib;
using ZusiFahrpultLib.Bedien_Anzeigeelemente;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für DigitalVoltmeter.xaml
    /// </summary>
    public partial class DigitalVoltmeter
    {
        public DigitalVoltmeter()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            // Selectors above 3 are clamped to index 3, so 9 reads the same ID as 3.
            uint index = Math.Min(value, 3);
            ZFtdID id;
            device.FtdID = id = device.GetAdditionalIDs().ElementAt(Convert.ToInt32(index));
            // Selectors 0 and 1 are captioned Fahrleitung and 2 and 3 Motor; from 4 upward the
            // caption stays unchanged.
            switch (value >> 1)
            {
                case 0: device.GaugeName = "Fahrleitung"; break;
                case 1: device.GaugeName = "Motor"; break;
            }

            if (id != ZFtdID.Invalid)
            {
                device.UpdateValue(id);
            }
        }
    }
}
