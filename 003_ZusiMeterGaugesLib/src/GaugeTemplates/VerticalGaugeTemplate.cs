/*
 * Reads and writes VertGauge elements and builds a VerticalGauge when no type attribute is given;
 * all other behaviour comes from LinearGaugeTemplate.
 */
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public class VerticalGaugeTemplate : LinearGaugeTemplate
    {
        public VerticalGaugeTemplate(XNamespace ns, XElement x, float version)
            : base(ns, x, version) { }

        protected override void BeginSave(XmlWriter writer)
            => writer.WriteStartElement("VertGauge");

        protected override IGauge CreateGauge()
            => new VerticalGauge();
    }
}
