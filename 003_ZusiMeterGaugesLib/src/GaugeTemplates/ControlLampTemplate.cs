/*
 * Template for control lamps. It reads Color from the XML element (Red when the attribute is
 * absent or unknown), creates ControlLamp instances, applies the color, and saves as a ControlLamp
 * element.
 */
using Solnetro;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Extensions;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public class ControlLampTemplate : GaugeTemplateBase
    {
        /// <summary>
        /// Names of the lamp properties that the shared WriteAttributes overload writes after the
        /// base attributes.
        /// </summary>
        private static readonly string[] _propertyNames = new string[] { "Color" };

        private readonly ControlLampColor _color;

        public ControlLampTemplate(XNamespace ns, XElement x, float version)
            : base(ns, x, version)
        {
            _color = x.GetAttrEnum<ControlLampColor>("Color", ControlLampColor.Red);
        }

        public override void ApplyTemplate(object obj)
        {
            base.ApplyTemplate(obj);
            // Red equals the default of ColorProperty, so it is left unset and does not override a
            // color that a style or the lamp already gives.
            obj.SetPropertyValueIf("Color", _color, _color != ControlLampColor.Red);
        }

        protected override void BeginSave(XmlWriter writer)
            => writer.WriteStartElement("ControlLamp");

        protected override IGauge CreateGauge()
            => new ControlLamp();

        protected override void WriteAttributes(XmlWriter writer, IGauge g)
        {
            base.WriteAttributes(writer, g);
            WriteAttributes(writer, g, _propertyNames);
        }
    }
}
