/*
 * Switches a digital display between catenary and motor current, changing only the caption.
 */
using System;
using System.Linq;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class DigitalAmperemeter
{
    public DigitalAmperemeter() => InitializeComponent();

    protected override void UpdateDevice(uint value)
    {
        ZFtdID id;
        // The index comes from the unshifted value capped at 3, while the caption uses value >> 1;
        // value 5 gives index 3 and no matching caption case.
        uint index = Math.Min(value, 3u);

        device.FtdID = id = device.GetAdditionalIDs().ElementAt((int)index);

        switch (value >> 1)
        {
            case 0: // Oberstrom
                device.GaugeName = "Oberstrom";
                break;

            case 1: // Motorstrom
                device.GaugeName = "Motorstrom";
                break;
        }

        if ((short)id != 0) device.UpdateValue(id);
    }
}
