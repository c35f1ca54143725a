/*
 * The halved selector value picks one of six additional IDs along with a caption and unit, and the
 * ID index is capped at 5.
 */
using System;
using System.Linq;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class DigitalAccelerometer
{
    public DigitalAccelerometer() => InitializeComponent();

    protected override void UpdateDevice(uint value)
    {
        value >>= 1;
        // For value 13 the shifted value is 6, so the index is capped at 5 and the sixth
        // additional ID is used, but no case matches 6 and the caption and unit keep their
        // previous values.
        uint index = Math.Min(value, 5);

        ZFtdID ftdId;
        device.FtdID = ftdId = device.GetAdditionalIDs().ElementAt((int)index);

        switch (value)
        {
            case 0: // Fahren/Bremsen
                device.GaugeName = "Fahren/Bremsen";
                device.Unit = MeasuringUnit.Beschleunigung;
                break;

            case 1: // Seitenbeschleunigung
                device.GaugeName = "Seitenbeschl.";
                device.Unit = MeasuringUnit.Beschleunigung;
                break;

            case 2: // Vertikalbeschl.
                device.GaugeName = "Vertikalbeschl.";
                device.Unit = MeasuringUnit.Beschleunigung;
                break;

            case 3: // Drehbeschl. X-Achse
                device.GaugeName = "Drehbeschl. X-Achse";
                device.Unit = MeasuringUnit.Drehbeschleunigung;
                break;

            case 4: // Drehbeschl. Y-Achse
                device.GaugeName = "Drehbeschl. Y-Achse";
                device.Unit = MeasuringUnit.Drehbeschleunigung;
                break;

            case 5: // Drehbeschl. Z-Achse
                device.GaugeName = "Drehbeschl. Z-Achse";
                device.Unit = MeasuringUnit.Drehbeschleunigung;
                break;
        }

        // A zero-valued ID is not handed to UpdateValue.
        if ((short)ftdId != 0) device.UpdateValue(ftdId);
    }
}
