/*
 * Template for a Component entry: it saves as a Component element but cannot create a gauge by
 * itself.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public class ComponentTemplate : GaugeTemplateBase
    {
        public ComponentTemplate(XNamespace ns, XElement x, float version)
            : base(ns, x, version) { }

        protected override void BeginSave(XmlWriter writer)
            => writer.WriteStartElement("Component");

        /// <summary>
        /// The message carries DisplayName so that the entry lacking a type can be found.
        /// </summary>
        protected override IGauge CreateGauge()
            => throw new InvalidOperationException($"A Component entry needs a type ({DisplayName}).");
    }
}
