/*
 * Lets one gauge show either catenary current or motor current, setting caption, range, tick
 * spacing and unit for the chosen quantity.
 */
using System.Linq;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class Amperemeter
{
    public Amperemeter() => InitializeComponent();

    protected override void UpdateDevice(uint value)
    {
        ZFtdID id = default;
        // Overflow state is cleared first, before the ID and scale change.
        device.ClearOverflow();
        // The ID index uses the full value while the switch uses value >> 1; value 3 takes the
        // fourth additional ID and applies the motor-current layout.
        device.FtdID = id = device.GetAdditionalIDs().ElementAt((int)value);

        switch (value >> 1)
        {
            case 0: // Oberstrom
                device.GaugeName = "Oberstrom";
                device.DialScale = 1;
                device.Minimum = -10;
                device.Maximum = 600;
                device.TickFrequency = 100;
                device.SmallTickFrequency = 10;
                device.Unit = MeasuringUnit.Current;
                break;

            case 1: // Motorstrom
                device.GaugeName = "Motorstrom";
                device.DialScale = 1000;
                device.Minimum = 0;
                device.Maximum = 14000;
                device.TickFrequency = 1000;
                device.SmallTickFrequency = 500;
                device.Unit = MeasuringUnit.Currentx1000;
                break;
        }

        if ((short)id != 0) device.UpdateValue(id);
    }
}
