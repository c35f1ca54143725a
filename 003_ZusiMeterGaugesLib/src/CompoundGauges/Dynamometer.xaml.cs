/*
 * Reconfigures the embedded dial gauge for one of six force readings. The selector picks the data
 * ID from the device's additional IDs, while the selector pair sets caption, unit, dial scale,
 * maximum and tick spacing. The overflow state is cleared before the switch, and the value is
 * refreshed only after the scale settings are in place.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib;
using ZusiFahrpultLib.Bedien_Anzeigeelemente;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für Dynamometer.xaml
    /// </summary>
    public partial class Dynamometer
    {
        public Dynamometer()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            ZFtdID id = ZFtdID.Invalid;
            device.ClearOverflow();

            // Indices run from 0 to 8, and larger selectors read index 8, so 12 reads the same ID
            // as 8.
            uint index = Math.Min(value, 8);
            device.FtdID = id = device.GetAdditionalIDs().ElementAt(Convert.ToInt32(index));

            // Bit 0 is dropped for the layout only: selectors 0 and 1 share the Zugkraft Gesamt
            // settings but read IDs at index 0 and 1. Selectors of 12 and above match no case and
            // keep the previous layout, yet still take the ID at index 8.
            switch (value >> 1)
            {
                case 0: device.GaugeName = "Zugkraft Gesamt"; device.DialScale = 1000; device.Maximum = 300000; device.SmallTickFrequency = 10000; device.TickFrequency = 50000; device.Unit = MeasuringUnit.Kraftx1000;break;
                case 1: device.GaugeName = "Zugkraft pro Achse"; device.DialScale = 100; device.Maximum = 10000; device.SmallTickFrequency = 500; device.TickFrequency = 1000; device.Unit = MeasuringUnit.Kraftx100; break;
                case 2: device.GaugeName = "Zugkraftsoll Gesamt"; device.DialScale = 1000; device.Maximum = 300000; device.SmallTickFrequency = 10000; device.TickFrequency = 50000; device.Unit = MeasuringUnit.Kraftx1000; break;
                case 3: device.GaugeName = "Zugkraftsoll pro Achse"; device.DialScale = 100; device.Maximum = 10000; device.SmallTickFrequency = 500; device.TickFrequency = 1000; device.Unit = MeasuringUnit.Kraftx100; break;
                case 4: device.GaugeName = "Zugkraftvor. Autopilot"; device.DialScale = 1000; device.Maximum = 300000; device.SmallTickFrequency = 10000; device.TickFrequency = 50000; device.Unit = MeasuringUnit.Kraftx1000; break;
                // Scale, maximum and tick spacings are negative here, so the dial runs from 0 to
                // -100000 with major ticks every -10000 and minor ticks every -5000.
                case 5: device.GaugeName = "E-Bremskraft"; device.DialScale = -1000; device.Maximum = -100000; device.SmallTickFrequency = -5000; device.TickFrequency = -10000; device.Unit = MeasuringUnit.Kraftx1000; break;
            }

            if (id != ZFtdID.Invalid)
            {
                device.UpdateValue(id);
            }
        }
    }
}
