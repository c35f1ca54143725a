/*
 * Switches a digital display between the air-flow readings Fbv and Zbv, using the halved selector
 * value for both ID and caption.
 */
using System;
using System.Linq;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class DigitalFlowmeterB
{
    public DigitalFlowmeterB() => InitializeComponent();

    protected override void UpdateDevice(uint value)
    {
        value >>= 1;
        // Halved values above 1 still use the second ID; for example, 5 becomes 2 and index 1.
        uint index = Math.Min(value, 1);

        ZFtdID id;
        device.FtdID = id = device.GetAdditionalIDs().ElementAt((int)index);

        switch (value)
        {
            case 0: // LuftstromFbv
                device.GaugeName = "Luftstrom Fbv";
                break;

            case 1: // Luftstrom Zbv
                device.GaugeName = "Luftstrom Zbv";
                break;
        }

        if ((short)id != 0) device.UpdateValue(id);
    }
}
