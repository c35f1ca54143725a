/*
 * Points one pressure dial at a brake-related FTD value chosen by a selector and reshapes the dial
 * to suit it. Each call clears the overflow state and drops the selector's lowest bit. A switch
 * then sets the monitored ID together with the sweep angles, name, range, tick spacing and
 * passepartout. Only after that is the reading refreshed through UpdateValue. For example, value 7
 * becomes 3 and shows the brake cylinder on a -78 to 78 degree dial scaled 0 to 4.
 */
using System.Windows;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges;

/// <summary>
/// Interaktionslogik für Manometer.xaml
/// </summary>
public partial class Manometer {
    /// <summary>
    /// Creates a new instance of <see cref="Manometer"/>.
    /// </summary>
    public Manometer() {
        InitializeComponent();
    }

    /// <summary>
    /// Because bit 0 is discarded, each pair of inputs 2n and 2n+1 gives the same dial, and values
    /// 0 to 13 reach the seven cases.
    /// </summary>
    protected override void UpdateDevice(uint value) {
        // Zero marks that no case matched and is tested before updating.
        var id = (ZFtdID) 0;

        // Reset overflow error
        device.ClearOverflow();

        // Shift one bit to get the relevant content
        value >>= 1;

        // Set the TextID to be monitored and update properties
        switch (value) {
            // Value 0 or 1 shows HLL on the full 270 degree sweep from 0 to 12, with a major tick
            // every 1 and a minor tick every 0.2; most cases reuse this layout.
            case 0:     // HLL
                id = device.FtdID = ZFtdID.ZFBVHLL;
                device.DialStartAngle = -135;
                device.DialEndAngle = 135;
                device.GaugeName = "HLL";
                device.LabelingFrequency = 1;
                device.Maximum = 12;
                device.SmallTickFrequency = 0.2;
                device.TickFrequency = 1;
                device.HasPassepartout = false;
                break;
            case 1:     // HBL
                id = device.FtdID = ZFtdID.ZFBVHBL;
                device.DialStartAngle = -135;
                device.DialEndAngle = 135;
                device.GaugeName = "HBL";
                device.LabelingFrequency = 1;
                device.Maximum = 12;
                device.SmallTickFrequency = 0.2;
                device.TickFrequency = 1;
                device.HasPassepartout = false;
                break;
            case 2:     // HL SBH
                id = device.FtdID = ZFtdID.ZFBVHLSBH;
                device.DialStartAngle = -135;
                device.DialEndAngle = 135;
                device.GaugeName = "Hilfsluft behälter";
                device.LabelingFrequency = 1;
                device.Maximum = 12;
                device.SmallTickFrequency = 0.2;
                device.TickFrequency = 1;
                device.HasPassepartout = false;
                break;
            // Cases 3 and 4 watch the same ZFBVBZ ID and differ only in layout: 3 uses the narrow
            // 156 degree sweep up to 4 with a passepartout, and 4 uses the standard 0 to 12 dial.
            case 3:     // BZ Kp
                id = device.FtdID = ZFtdID.ZFBVBZ;
                device.DialStartAngle = -78;
                device.DialEndAngle = 78;
                device.GaugeName = "Bremszylinder";
                device.LabelingFrequency = 1;
                device.Maximum = 4;
                device.SmallTickFrequency = 0.1;
                device.TickFrequency = 1;
                device.HasPassepartout = true;
                break;
            case 4:     // BZ Profi
                id = device.FtdID = ZFtdID.ZFBVBZ;
                device.DialStartAngle = -135;
                device.DialEndAngle = 135;
                device.GaugeName = "Bremszylinder";
                device.LabelingFrequency = 1;
                device.Maximum = 12;
                device.SmallTickFrequency = 0.2;
                device.TickFrequency = 1;
                device.HasPassepartout = false;
                break;
            case 5:   // HLL-Solldruck
                id = device.FtdID = ZFtdID.ZFBVHLLSolldruck;
                device.DialStartAngle = -135;
                device.DialEndAngle = 135;
                device.GaugeName = "Solldruck HLL";
                device.LabelingFrequency = 1;
                device.Maximum = 12;
                device.SmallTickFrequency = 0.2;
                device.TickFrequency = 1;
                device.HasPassepartout = false;
                break;
            // Value 12 or 13 uses the narrow sweep again, with a range of 0 to 2, major ticks
            // every 0.2 and minor ticks every 0.1.
            case 6:     // ZB
                id = device.FtdID = ZFtdID.ZFBVZBDruck;
                device.DialStartAngle = -78;
                device.DialEndAngle = 78;
                device.GaugeName = "Zeitbehälter";
                device.LabelingFrequency = 2;
                device.Maximum = 2;
                device.SmallTickFrequency = 0.1;
                device.TickFrequency = 0.2;
                device.HasPassepartout = true;
                break;
        }   // select

        // Selectors above 6 leave id at 0, so the dial keeps its last settings and ID and is not
        // updated.
        if (id is not 0) {
            // Runs after the switch so the reading is taken with the ID and scale just set.
            device.UpdateValue(id);
        }
    }

}
