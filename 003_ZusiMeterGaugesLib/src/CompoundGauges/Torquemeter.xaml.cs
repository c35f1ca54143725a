/*
 * Shows the device's additional FTD ID at index value, after clearing overflow; no bit is shifted
 * off and the update always runs.
 */
using System.Linq;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.CompoundGauges;

/// <summary>
/// Interaktionslogik für Torquemeter.xaml
/// </summary>
public partial class Torquemeter {
    public Torquemeter() {
        InitializeComponent();
    }

    protected override void UpdateDevice(uint value) {
        ZFtdID id;

        // Reset overflow error
        device.ClearOverflow();

        device.FtdID = id = device.GetAdditionalIDs().ElementAt((int) value);

        device.UpdateValue(id);
    }
}
