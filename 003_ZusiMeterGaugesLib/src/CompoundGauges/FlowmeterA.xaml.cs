/*
 * Selects the embedded gauge's data ID directly by selector index, sets a caption from the
 * selector pair, and refreshes the reading unless the ID is Invalid.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib;
using ZusiFahrpultLib.Bedien_Anzeigeelemente;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für FlowmeterA.xaml
    /// </summary>
    public partial class FlowmeterA
    {
        public FlowmeterA()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            ZFtdID id = ZFtdID.Invalid;
            device.ClearOverflow();
            // The index is not clamped, so the selector must lie within the additional IDs or
            // ElementAt throws ArgumentOutOfRangeException.
            device.FtdID = id = device.GetAdditionalIDs().ElementAt(Convert.ToInt32(value));

            // Selectors 0 and 1 are captioned Motorlast, while 2 and 3 and then 4 and 5 get the
            // two kraftsoll captions; above 5 the caption stays unchanged.
            switch (value >> 1)
            {
                case 0: device.GaugeName = "Motorlast"; break;
                case 1: device.GaugeName = "Zug/Brems- kraftsoll"; break;
                case 2: device.GaugeName = "Zug/Brems- kraftsoll abs."; break;
            }

            if (id != ZFtdID.Invalid)
            {
                device.UpdateValue(id);
            }
        }
    }
}
