/*
 * Only loads the gauge's markup in its constructor and adds no selector handling of its own.
 */
using System.Windows;
using System.Windows.Controls;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// <summary>
    /// Interaktionslogik für DigitalStreckenKm.xaml
    /// </summary>
    public partial class DigitalStreckenKm
    {
        public DigitalStreckenKm()
        {
            InitializeComponent();
        }
    }
}
