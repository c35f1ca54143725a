/*
 * Resource keys of the extra styles a layout entry can ask for; GaugeTemplateBase.ApplyStyle finds
 * them by the name "{ExtraGaugeStyle}StyleKey".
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
