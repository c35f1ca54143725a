/*
 * Only loads its XAML-defined content and has no selector logic.
 */
using System.Windows;
using ZusiFahrpultLib;
using ZusiKlassenLib;

namespace ZusiMeterGaugesLib.CompoundGauges;

public partial class BrakeManometer
{
    public BrakeManometer() => InitializeComponent();
}
