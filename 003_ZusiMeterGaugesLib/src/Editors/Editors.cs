/*
 * Editor types named in [Editor] attributes, for a host's property grid to pick its editor for a
 * brush, the digital display switch and the number of decimals.
 */
namespace ZusiMeterGaugesLib.Editors
{
    public class BrushEditor
    {
    }

    public class HasDigitalDisplayEditor
    {
    }

    public class NumDecimalsEditor
    {
    }
}
