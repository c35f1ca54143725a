/*
 * Gauge control that reconfigures its device as one of two voltmeters from a selection value: the
 * value picks a data-source ID, its upper bits pick scale and unit, then a nonzero ID refreshes
 * the reading.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für Voltmeter.xaml
    /// </summary>
    public partial class Voltmeter : GaugeControlBase
    {
        public Voltmeter()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            ZFtdID ftdID = 0;

            device.ClearOverflow();

            // The value is a zero-based position in the additional ID sequence; ElementAt throws
            // if it lies past the end.
            device.FtdID = ftdID = device.GetAdditionalIDs().ElementAt((int)value);


            // Values 0–1 select the 18000 range shown with dial scale 1000, 2–3 the 600 range;
            // larger values leave the previous scale settings in place.
            switch (value >> 1)
            {
                case 0:
                    device.GaugeName = "Fahrleitung";
                    device.DialScale = 1000;
                    device.Maximum = 18000;
                    device.LabelingFrequency = 2;
                    device.TickFrequency = 1000;
                    device.SmallTickFrequency = 500;
                    device.Unit = MeasuringUnit.Voltagex1000;
                    break;
                case 1:
                    device.GaugeName = "Motor";
                    device.DialScale = 1;
                    device.Maximum = 600;
                    device.LabelingFrequency = 1;
                    device.TickFrequency = 100;
                    device.SmallTickFrequency = 20;
                    device.Unit = MeasuringUnit.Voltage;
                    break;
            }

            if ((short) ftdID != 0)
            {
                device.UpdateValue(ftdID);
            }
        }
    }
}
