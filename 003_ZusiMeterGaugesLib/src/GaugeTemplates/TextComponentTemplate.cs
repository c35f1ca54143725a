/*
 * Adds an optional style attribute to a component element, stored as TextComponent. The style is
 * applied after the base builds the control and is written back only when it is not Default.
 */
using Solnetro;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public class TextComponentTemplate : ComponentTemplate
    {
        private readonly ExtraGaugeStyle _gaugeStyle;

        public TextComponentTemplate(XNamespace ns, XElement x, float version)
            : base(ns, x, version)
        {
            _gaugeStyle = x.GetAttrEnum<ExtraGaugeStyle>("style", ExtraGaugeStyle.Default);
        }

        public override object GetGauge()
        {
            var obj = base.GetGauge();
            // With Default, ApplyStyle does nothing.
            ApplyStyle(obj, _gaugeStyle);
            return obj;
        }

        protected override void BeginSave(XmlWriter writer) => writer.WriteStartElement("TextComponent");

        protected override void WriteAttributes(XmlWriter writer, IGaugeControl gc)
        {
            base.WriteAttributes(writer, gc);
            // Default is also what the constructor assumes, so omitting it loses nothing.
            writer.WriteAttributeIf((_gaugeStyle != ExtraGaugeStyle.Default), "style", _gaugeStyle);
        }
    }
}
