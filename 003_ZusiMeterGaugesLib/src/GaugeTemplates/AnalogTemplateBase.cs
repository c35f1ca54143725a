/*
 * Template for analog gauges. It reads Indicator and SelectedMaximum from the gauge's XML element,
 * applies them to a gauge only when they differ from Off and 0, and saves only SelectedMaximum
 * back.
 */
using Solnetro;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Extensions;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public abstract class AnalogTemplateBase : GaugeTemplateBase
    {
        private readonly IndicatorType _indicator;

        public AnalogTemplateBase(XNamespace ns, XElement x, float version)
            : base(ns, x, version)
        {
            // A missing Indicator attribute, or one that names no IndicatorType member, falls back
            // to Off.
            _indicator = x.GetAttrEnum<IndicatorType>("Indicator", IndicatorType.Off);
            // A missing attribute gives 0, which the code below treats as not set.
            _selectedMaximum = x.GetAttrValue<uint>("SelectedMaximum", 0);
        }

        public override void ApplyTemplate(object obj)
        {
            base.ApplyTemplate(obj);
            // Default values are skipped, so the gauge keeps its own settings; SetPropertyValueIf
            // also skips objects without a writable property of that name.
            obj.SetPropertyValueIf("Indicator", _indicator, _indicator != IndicatorType.Off);
            obj.SetPropertyValueIf("SelectedMaximum", _selectedMaximum, _selectedMaximum != 0);
        }

        protected override void WriteAttributes(XmlWriter writer, IGaugeControl gc)
        {
            base.WriteAttributes(writer, gc);
            // The value is read from the live control by reflection; a control without the
            // property gives 0, and then no attribute is written.
            var selectedMaximum = gc.GetPropertyValue<uint>("SelectedMaximum");
            writer.WriteAttributeIf(selectedMaximum != 0, "SelectedMaximum", selectedMaximum);
        }
    }
}
