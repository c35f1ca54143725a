/*
 * Uses the selector value directly as the index into the additional IDs and passes that ID to
 * UpdateValue.
 */
using System.Linq;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class DigitalFahrstufe
{
    public DigitalFahrstufe() => InitializeComponent();

    protected override void UpdateDevice(uint value)
    {
        device.FtdID = device.GetAdditionalIDs().ElementAt((int)value);
        device.UpdateValue(device.FtdID);
    }
}
