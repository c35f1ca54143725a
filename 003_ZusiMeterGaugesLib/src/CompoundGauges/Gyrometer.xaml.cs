using System.Linq;
using System.Windows;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges;

/// <summary>
/// Interaktionslogik für Gyrometer.xaml
/// </summary>
public partial class Gyrometer {
    public Gyrometer() {
        InitializeComponent();
    }

    /// <summary>
    /// Bit 0 picks the ID and the higher bits pick the scale, e.g. 3 gives the second ID on the
    /// 0–50 scale.
    /// </summary>
    protected override void UpdateDevice(uint value) {
        // ElementAt below throws unless at least two additional IDs exist.
        ZFtdID id;

        // Clear overflow error
        device.ClearOverflow();

        // Extract the lowest bit identifying the FTD ID
        device.FtdID = id = device.GetAdditionalIDs().ElementAt((int) value & 0x01);
        // Shift one bit to get the relevant content
        value >>= 1;

        // Selectors above 1 keep the previous scale but still switch the ID and update.
        switch (value) {
            case 0: // Wg.Drehz.(Generator)
                device.DialScale = 100;
                device.Maximum = 2600;
                device.TickFrequency = 200;
                device.SmallTickFrequency = 100;
                device.Unit = MeasuringUnit.Drehzahlx100;
                break;
            case 1: // 5 t per.
                device.DialScale = 1;
                device.Maximum = 50;
                device.TickFrequency = 10;
                device.SmallTickFrequency = 1;
                device.Unit = MeasuringUnit.Drehzahl;
                break;
        }   // select

        if (id is not 0) {
            device.UpdateValue(id);
        }
    }
}
