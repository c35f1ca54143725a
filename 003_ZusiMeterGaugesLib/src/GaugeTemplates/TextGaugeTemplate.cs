/*
 * A digital gauge element stored as TextGauge, adding AltID child elements and a style that
 * defaults to DigitalTextGauge. Apply passes the extra ids to a Gauge, GetGauge applies the style
 * after the base builds the control, and saving writes the style only when it is not that default
 * and the AltIDs after the base's children.
 */
using Solnetro;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public class TextGaugeTemplate : DigitalGaugeTemplate
    {
        private readonly ExtraGaugeStyle _gaugeStyle;
        private readonly List<ZFtdID> _altIds = new List<ZFtdID>();

        public TextGaugeTemplate(XNamespace ns, XElement x, float version)
            : base(ns, x, version)
        {
            foreach (var item in x.Elements("AltID"))
            {
                // Enum.Parse throws on an unknown or wrongly cased id, which aborts building this
                // template.
                _altIds.Add((ZFtdID)Enum.Parse(typeof(ZFtdID), item.Value));
            }
            _gaugeStyle = x.GetAttrEnum<ExtraGaugeStyle>("style", ExtraGaugeStyle.DigitalTextGauge);
        }

        public override void ApplyTemplate(object obj)
        {
            base.ApplyTemplate(obj);
            if (obj is Gauge g)
            {
                // The extra ids are set after the base values; other objects get only the base
                // values.
                g.SetAdditionalIDs(_altIds);
            }
        }

        public override object GetGauge()
        {
            var obj = base.GetGauge();
            ApplyStyle(obj, _gaugeStyle);
            return obj;
        }

        protected override void BeginSave(XmlWriter writer) => writer.WriteStartElement("TextGauge");

        protected override void WriteAttributes(XmlWriter writer, IGaugeControl gc)
        {
            base.WriteAttributes(writer, gc);
            // DigitalTextGauge matches the constructor's default, so it is omitted.
            writer.WriteAttributeIf((_gaugeStyle != ExtraGaugeStyle.DigitalTextGauge), "style", _gaugeStyle);
        }

        protected override void WriteChildren(XmlWriter writer)
        {
            base.WriteChildren(writer);
            // Appended after any children the base writes, in the order they were read.
            foreach (var id in _altIds)
            {
                writer.WriteElementString("AltID", id.ToString());
            }
        }
    }
}
