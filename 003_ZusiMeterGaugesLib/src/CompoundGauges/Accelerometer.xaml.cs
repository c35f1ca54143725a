/*
 * Switches a compound acceleration gauge between six measured quantities: UpdateDevice halves the
 * incoming selector value, uses the result to pick one of the device's additional IDs, and sets
 * the matching caption and unit.
 */
using System.Linq;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class Accelerometer
{
    public Accelerometer() => InitializeComponent();

    protected override void UpdateDevice(uint value)
    {
        device.ClearOverflow();
        // Halving means two consecutive inputs pick the same quantity; for example 6 and 7 both
        // become 3, which selects the fourth additional ID and the X-axis rotational caption.
        value >>= 1;

        ZFtdID id;
        device.FtdID = id = device.GetAdditionalIDs().ElementAt((int)value);

        switch (value)
        {
            case 0: // Fahren/Bremsen
                device.GaugeName = "Fahren Bremsen";
                device.Unit = MeasuringUnit.Beschleunigung;
                break;

            case 1: // Seitenbeschleunigung
                device.GaugeName = "Seitenbeschl.";
                device.Unit = MeasuringUnit.Beschleunigung;
                break;

            case 2: // Vertikalbeschl.
                device.GaugeName = "Vertikal- beschl.";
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

        // An ID whose numeric value is zero is not passed on to UpdateValue.
        if ((short)id != 0) device.UpdateValue(id);
    }
}
