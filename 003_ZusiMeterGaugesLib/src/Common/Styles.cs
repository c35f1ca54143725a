/*
 * Gives the component resource keys of the extra gauge styles; each property builds a new key from
 * this type and the style's name, and the property names follow the ExtraGaugeStyle members plus
 * "StyleKey".
 */
using System.Windows;

namespace ZusiMeterGaugesLib.Common
{
    public class Styles
    {
        public static ComponentResourceKey DigitalTextGaugeStyleKey => new ComponentResourceKey(typeof(Styles), "DigitalTextGaugeStyle");
        public static ComponentResourceKey ControlLampTextStyleKey => new ComponentResourceKey(typeof(Styles), "ControlLampTextStyle");
    }
}
