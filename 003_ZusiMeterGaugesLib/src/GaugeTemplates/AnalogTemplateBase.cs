/*
 * Base of the templates of analog (needle and bar) gauges: besides the common values it reads and
 * applies the indicator, the selected scale maximum of a dial with fixed ranges, and the theme.
 */
using Solnetro;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Extensions;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;
using ZusiMeterGaugesLib.Managers;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public abstract class AnalogTemplateBase : GaugeTemplateBase
    {
        private readonly IndicatorType _indicator;
        private readonly GaugeTheme _theme;

        public AnalogTemplateBase(XNamespace ns, XElement x, float version)
            : base(ns, x, version)
        {
            _indicator = x.GetAttrEnum<IndicatorType>("Indicator", IndicatorType.Off);
            _selectedMaximum = x.GetAttrValue<uint>("SelectedMaximum", 0);
            _theme = x.GetAttrEnum<GaugeTheme>("Theme", GaugeTheme.None);
        }

        public override void ApplyTemplate(object obj)
        {
            base.ApplyTemplate(obj);
            obj.SetPropertyValueIf("Indicator", _indicator, _indicator != IndicatorType.Off);
            obj.SetPropertyValueIf("SelectedMaximum", _selectedMaximum, _selectedMaximum != 0);
            if (obj is Gauge g && _theme != GaugeTheme.None)
                GaugeThemeManager.ApplyTheme_(g, _theme);
        }

        protected override void WriteAttributes(XmlWriter writer, IGaugeControl gc)
        {
            base.WriteAttributes(writer, gc);
            var selectedMaximum = gc.GetPropertyValue<uint>("SelectedMaximum");
            writer.WriteAttributeIf(selectedMaximum != 0, "SelectedMaximum", selectedMaximum);
        }
    }
}
