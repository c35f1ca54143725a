/*
 * Defines the two kinds of door button and the handler signatures for door button presses and for
 * door side switch position changes.
 */
namespace ZusiMeterGaugesLib.Components
{
    public enum DoorButtonType
    {
        DoorRelease,
        ForceClosing
    }

    public delegate void DoorButtonEventHandler(object sender, DoorButtonEventArgs e);

    public delegate void DoorSideSwitchPositionChangedEventHandler(object sender, DoorSideSwitchPositionEventArg e);
}
