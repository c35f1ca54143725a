/*
 * Template for digital gauges: it creates a DigitalGauge, saves as a DigitalGauge element, and
 * adds no attributes of its own to the base ones.
 */
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.DigitalGauges;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public class DigitalGaugeTemplate : GaugeTemplateBase
    {
        public DigitalGaugeTemplate(XNamespace ns, XElement x, float version)
            : base(ns, x, version) { }

        protected override void BeginSave(XmlWriter writer)
            => writer.WriteStartElement("DigitalGauge");

        protected override IGauge CreateGauge()
            => new DigitalGauge();
    }
}
