/*
 * Empty classes named after property editors; none of them has any members.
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
