/*
 * Bit 1 of the selector value chooses whether the digital watch shows the date (0) or the time
 * (1); for example, value 2 or 3 shows the time.
 */
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class DigitalChronometer
{
    public DigitalChronometer() => InitializeComponent();

    protected override void UpdateDevice(uint value) => device.WatchDisplay = ((value >> 1) & 1) switch
    {
        0 => WatchDisplayType.Date,
        1 => WatchDisplayType.Time,
        _ => device.WatchDisplay
    };
}
