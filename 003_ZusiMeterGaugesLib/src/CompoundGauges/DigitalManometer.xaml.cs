/*
 * Maps a selector value to one of six pressure readings for the embedded gauge, setting both its
 * data ID and its caption, then refreshes the shown value.
 */
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib;
using ZusiFahrpultLib.Bedien_Anzeigeelemente;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für DigitalManometer.xaml
    /// </summary>
    public partial class DigitalManometer
    {
        public DigitalManometer()
        {
            InitializeComponent();
        }

        protected override void UpdateDevice(uint value)
        {
            ZFtdID id = ZFtdID.Invalid;
            // Bit 0 is shifted out, so selectors pair up: 0 and 1 both pick HauptluftleitungDruck,
            // and 10 and 11 both pick LuftsollHLL.
            switch (value >> 1)
            {
                case 0: device.FtdID = id = ZFtdID.HauptluftleitungDruck; device.GaugeName = "HLL"; break;
                case 1: device.FtdID = id = ZFtdID.HauptluftbehälterDruck; device.GaugeName = "HBL"; break;
                case 2: device.FtdID = id = ZFtdID.HilfsluftbehälterDruck; device.GaugeName = "Hilfsluftbehälter"; break;
                case 3: device.FtdID = id = ZFtdID.BremszylinderDruck; device.GaugeName = "Bremszylinder"; break;
                case 4: device.FtdID = id = ZFtdID.ZeitbehälterDruck; device.GaugeName = "Zeitbehälter"; break;
                case 5: device.FtdID = id = ZFtdID.LuftsollHLL; device.GaugeName = "Soll HLL"; break;
            }

            // For selectors of 12 and above no case matches, so id stays Invalid and the device
            // keeps its previous ID and caption without a refresh.
            if (id != ZFtdID.Invalid)
            {
                device.UpdateValue(id);
            }
        }
    }
}
