/*
 * Declares the handler signatures for the pushed, plus-minus knob and selected-notch events of the
 * gauges.
 */
namespace ZusiMeterGaugesLib.Gauges;

public delegate void PushedChangedEventHandler(object sender, PushedChangedEventArgs e);

public delegate void PlusMinusKnobEventHandler(object sender, PlusMinusKnobEventArgs e);

public delegate void SelectedNotchEventHandler(object sender, SelectedNotchEventArgs e);
