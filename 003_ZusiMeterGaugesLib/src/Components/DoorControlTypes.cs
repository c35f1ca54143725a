/*
 * Door command types: which door button was used, and the handlers of the door button and door
 * side switch events.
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
