/*
 * Event data carrying a notch index that is set only by the constructor.
 */
using System;
using System.Windows;

namespace ZusiMeterGaugesLib.Gauges
{
	public class SelectedNotchEventArgs : EventArgs
	{
		public int SelectedNotch { get; private set; }

		public SelectedNotchEventArgs(int selectedNotch)
		{
			SelectedNotch = selectedNotch;
		}
	}
}
