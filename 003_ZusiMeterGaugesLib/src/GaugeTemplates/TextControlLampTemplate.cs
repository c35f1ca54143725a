/*
 * A control lamp with a text style, stored as TextControlLamp. The style defaults to
 * ControlLampText, is applied after the base builds the control and is saved only when it is not
 * that default.
 */
using Solnetro;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public class TextControlLampTemplate : ControlLampTemplate
    {
        private readonly ExtraGaugeStyle _gaugeStyle;
        public TextControlLampTemplate(XNamespace ns, XElement x, float version) : base(ns, x, version)
        {
            _gaugeStyle = x.GetAttrEnum<ExtraGaugeStyle>("style", ExtraGaugeStyle.ControlLampText);
            // Version 1.1 files always get a width of 1, replacing the sizeX read by the base; the
            // exact float comparison matches a version parsed as 1.1.
            if (version == 1.1f)
                _sizeX = 1;
        }

        public override object GetGauge()
        {
            var obj = base.GetGauge();
            ApplyStyle(obj, _gaugeStyle);
            return obj;
        }

        protected override void BeginSave(XmlWriter writer)
        {
            writer.WriteStartElement("TextControlLamp");
        }

        protected override void WriteAttributes(XmlWriter writer, IGaugeControl gc)
        {
            base.WriteAttributes(writer, gc);
            // ControlLampText is the constructor's default, so it is left out.
            writer.WriteAttributeIf((_gaugeStyle != ExtraGaugeStyle.ControlLampText), "style", _gaugeStyle);
        }
    }
}
