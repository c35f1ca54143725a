/*
 * Switches a digital flow display between engine load, tractive/braking force demand and that
 * demand's absolute value, changing only the caption.
 */
using System;
using System.Linq;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class DigitalFlowmeterA
{
    public DigitalFlowmeterA() => InitializeComponent();

    protected override void UpdateDevice(uint value)
    {
        // Value 5 gives index 5 and case 2, the absolute demand; value 4 gives index 4 with the
        // same caption.
        uint index = Math.Min(value, 5);

        ZFtdID id;
        device.FtdID = id = device.GetAdditionalIDs().ElementAt((int)index);

        switch (value >> 1)
        {
            case 0: // Motorlast
                device.GaugeName = "Motorlast";
                break;

            case 1: // Zug-/Bremskraftsoll
                device.GaugeName = "Zug-/Bremskraftsoll";
                break;

            case 2: // Zug-/Bremskraftsoll absolut
                device.GaugeName = "Zug-/Bremskraftsoll absolut";
                break;
        }

        if ((short)id != 0) device.UpdateValue(id);
    }
}
