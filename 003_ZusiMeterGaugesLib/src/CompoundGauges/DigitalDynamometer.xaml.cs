/*
 * Selects one of five tractive-force quantities for a digital display, taking the caption from the
 * halved selector value and the ID index from the unshifted value capped at 8.
 */
using System;
using System.Linq;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class DigitalDynamometer
{
    public DigitalDynamometer() => InitializeComponent();

    protected override void UpdateDevice(uint value)
    {
        uint index = Math.Min(value, 8);

        ZFtdID id;
        device.FtdID = id = device.GetAdditionalIDs().ElementAt((int)index);

        // Value 9 gives index 8 and case 4, the autopilot suggestion; value 12 also gives index 8
        // but case 6, which leaves the caption unchanged.
        switch (value >> 1)
        {
            case 0: // Zugkraft Gesamt
                device.GaugeName = "Zugkraft Gesamt";
                break;

            case 1: // Zugkraft pro Achse
                device.GaugeName = "Zugkraft pro Achse";
                break;

            case 2: // Zug-/Bremskraftsoll Gesamt
                device.GaugeName = "Zug-/Bremskraftsoll Gesamt";
                break;

            case 3: // Zug-/Bremskraftsoll pro Achse
                device.GaugeName = "Zug-/Bremskraftsoll pro Achse";
                break;

            case 4: // Zugkraft-Vorschlag des Autopiloten
                device.GaugeName = "Zugkraftvorschlag Autopilot";
                break;
        }

        if ((short)id != 0) device.UpdateValue(id);
    }
}
