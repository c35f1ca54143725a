/*
 * Defines the event-argument types for a door button press and for a door-side switch move. Each
 * carries its values in read-only properties that are set once at construction.
 */
using System;

namespace ZusiMeterGaugesLib.Components
{
    #region DoorControlButton
    public class DoorButtonEventArgs : EventArgs
    {
        public DoorButtonType ButtonType { get; private set; }
        public bool IsPressed { get; private set; }
        /// <summary>
        /// The constructor is internal, so only this assembly can create these event arguments.
        /// </summary>
        internal DoorButtonEventArgs(DoorButtonType type, bool pressed)
        {
            ButtonType = type;
            IsPressed = pressed;
        }
    }
    #endregion DoorControlButton

    #region DoorControlSwitch
    public class DoorSideSwitchPositionEventArg : EventArgs
    {
        public int CurrentPosition { get; private set; }
        public int DesiredPosition { get; private set; }
        internal DoorSideSwitchPositionEventArg(int current, int desired)
        {
            CurrentPosition = current;
            DesiredPosition = desired;
        }
    }
    #endregion DoorControlSwitch
}
