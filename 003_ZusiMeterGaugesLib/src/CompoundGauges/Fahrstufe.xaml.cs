/*
 * Runs the embedded gauge, whose range is set by hand with a plus/minus knob and whose data ID is
 * picked by the selector. Each knob tick moves the maximum by 2 within 2 to 100 and chooses tick
 * spacing for the new range.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib;
using ZusiFahrpultLib.Bedien_Anzeigeelemente;
using static ZusiMeterGaugesLib.CompoundGauges.GaugeControlBase;
using static ZusiMeterGaugesLib.Gauges.PushButton;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.DigitalGauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für Fahrstufe.xaml
    /// </summary>
    public partial class Fahrstufe
    {
        public Fahrstufe()
        {
            InitializeComponent();
        }

        private void PlusMinusKnob_Tick(object sender, PlusMinusKnobEventArgs e)
        {
            device.ClearOverflow();

            Double newMax = device.Maximum;
            // Steps that would leave 2 to 100 are ignored: at 100 an upward tick keeps 100, and at
            // 2 a downward tick keeps 2.
            if (e.Upwards) { if (newMax + 2 <= 100) { newMax += 2; device.Maximum = newMax; } }
            else { if (newMax - 2 >= 2) { newMax -= 2; device.Maximum = newMax; } }
            // Above 50, major ticks fall every 2 with minor ticks every 1; at 50 or below each
            // step gets a major tick and minor spacing is set to 0. This runs even when the
            // maximum did not change.
            if (newMax > 50)
            {
                device.TickFrequency = 2;
                device.SmallTickFrequency = 1;
            } else
            {
                device.TickFrequency = 1;
                device.SmallTickFrequency = 0;
            }
        }

        protected override void UpdateDevice(uint value)
        {
            ZFtdID id = ZFtdID.Invalid;
            device.ClearOverflow();
            // The selector must be a valid index into the additional IDs; otherwise ElementAt
            // throws ArgumentOutOfRangeException.
            device.FtdID = id = device.GetAdditionalIDs().ElementAt(Convert.ToInt32(value));
            device.UpdateValue(id);
        }
    }
}
