using System.Windows;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges;

/// <summary>
/// Interaktionslogik für FlowmeterB.xaml
/// </summary>
public partial class FlowmeterB {
    public FlowmeterB() {
        InitializeComponent();
    }

    /// <summary>
    /// Bit 0 is ignored and the remaining bits choose the reading: inputs 0–1 give Fbv, 2–3 give
    /// Zbv.
    /// </summary>
    protected override void UpdateDevice(uint value) {
        var id = (ZFtdID) 0;

        // Reset overflow error
        device.ClearOverflow();

        // Shift one bit to get the relevant content
        value >>= 1;

        switch (value) {
            case 0:     // Fbv
                id = device.FtdID = ZFtdID.ZFBVLuftstromFBV;
                device.GaugeName = "Luftstrom Fbv";
                break;
            case 1:     // Zbv
                id = device.FtdID = ZFtdID.ZFBVLuftstromZBV;
                device.GaugeName = "Luftstrom Zbv";
                break;
        }   // select

        // Unknown selectors leave id at 0, so nothing is updated.
        if (id is not 0) {
            device.UpdateValue(id);
        }
    }
}
