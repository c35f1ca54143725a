/*
 * Picks the template class for a layout XML element by its local name, for example HorzGauge
 * yields a HorizontalGaugeTemplate, and builds it from the namespace, element and file version;
 * any unmapped name returns null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public static class GaugeTemplateFactory
    {
        private static readonly Dictionary<string, Type> _factoryPool = new Dictionary<string, Type>()
        {
              { "RoundGauge", typeof(RoundGaugeTemplate) }
            , { "HorzGauge", typeof(HorizontalGaugeTemplate) }
            , { "VertGauge", typeof(VerticalGaugeTemplate) }
            , { "DigitalGauge", typeof(DigitalGaugeTemplate) }
            , { "TextGauge", typeof(TextGaugeTemplate) }
            , { "ControlLamp", typeof(ControlLampTemplate) }
            , { "TextControlLamp", typeof(TextControlLampTemplate) }
            , { "Component", typeof(ComponentTemplate) }
            , { "TextComponent", typeof(TextComponentTemplate) }
            , { "Operator", typeof(OperatorTemplate) }
        };

        public static IGaugeTemplate CreateTemplate(XNamespace ns, XElement x, float version)
        {
            // Activator needs a public constructor taking (XNamespace, XElement, float); an
            // exception inside that constructor surfaces wrapped in TargetInvocationException.
            return _factoryPool.ContainsKey(x.Name.LocalName) ? (IGaugeTemplate)Activator.CreateInstance(_factoryPool[x.Name.LocalName], ns, x, version) : null;
        }
    }
}
