/*
 * Handles RoundGauge elements, which build a plain Gauge. On top of the analog values it reads ten
 * dial and label settings, each with a marker for absent: null, NaN, Simple or 0. ApplyTemplate
 * sets only the settings present in the file. Saving writes those same ten properties from the
 * live control whenever they differ from their defaults.
 */
using Solnetro;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Extensions;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public class RoundGaugeTemplate : AnalogTemplateBase
    {
        /// <summary>
        /// Null, NaN, Simple or 0 mean the attribute was absent.
        /// </summary>
        private readonly bool? _classicStyle;
        private readonly double _dialEndAngle;
        private readonly double _dialStartAngle;
        private readonly double _dialStrokeThickness;
        private readonly double _gaugeNameFontSize;
        private readonly bool? _hasDigitalDisplay;
        private readonly bool? _hasPassepartout;
        private readonly NeedleFaceType _needleFace;
        private readonly uint _numDecimals;
        private readonly bool? _suppressFirstTickLabel;

        /// <summary>
        /// Must match both the control's property names and the attribute names read in the
        /// constructor, or values are lost on the round trip.
        /// </summary>
        private static readonly string[] _propertyNames = new string[]
        {
            "GaugeNameFontSize", "ClassicStyle", "NeedleFace", "HasDigitalDisplay", "HasPassepartout",
            "NumDecimals", "SuppressFirstTickLabel", "DialEndAngle", "DialStartAngle", "DialStrokeThickness"
        };

        public RoundGaugeTemplate(XNamespace ns, XElement x, float version)
            : base(ns, x, version)
        {
            _classicStyle = x.GetAttrValue<bool?>("ClassicStyle", null);
            _gaugeNameFontSize = x.GetAttrValue("GaugeNameFontSize", double.NaN);
            _hasDigitalDisplay = x.GetAttrValue<bool?>("HasDigitalDisplay", null);
            _hasPassepartout = x.GetAttrValue<bool?>("HasPassepartout", null);
            // Simple is both the default and the absent marker.
            _needleFace = x.GetAttrEnum<NeedleFaceType>("NeedleFace", NeedleFaceType.Simple);
            _numDecimals = x.GetAttrValue("NumDecimals", 0u);
            _suppressFirstTickLabel = x.GetAttrValue<bool?>("SuppressFirstTickLabel", null);
            _dialEndAngle = x.GetAttrValue("DialEndAngle", double.NaN);
            _dialStartAngle = x.GetAttrValue("DialStartAngle", double.NaN);
            _dialStrokeThickness = x.GetAttrValue("DialStrokeThickness", double.NaN);
        }

        /// <summary>
        /// ClassicStyle goes first, because switching it resets several of the other values.
        /// </summary>
        public override void ApplyTemplate(object obj)
        {
            // Base values go first, before ClassicStyle and the rest.
            base.ApplyTemplate(obj);
            obj.SetPropertyValueIf("ClassicStyle", _classicStyle, _classicStyle.HasValue);
            obj.SetPropertyValueIf("GaugeNameFontSize", _gaugeNameFontSize, !double.IsNaN(_gaugeNameFontSize));
            obj.SetPropertyValueIf("HasDigitalDisplay", _hasDigitalDisplay, _hasDigitalDisplay.HasValue);
            obj.SetPropertyValueIf("HasPassepartout", _hasPassepartout, _hasPassepartout.HasValue);
            // Because Simple and 0 count as absent, a file cannot force NeedleFace to Simple or
            // NumDecimals to 0.
            obj.SetPropertyValueIf("NeedleFace", _needleFace, _needleFace != NeedleFaceType.Simple);
            obj.SetPropertyValueIf("NumDecimals", _numDecimals, _numDecimals != 0);
            obj.SetPropertyValueIf("SuppressFirstTickLabel", _suppressFirstTickLabel, _suppressFirstTickLabel.HasValue);
            obj.SetPropertyValueIf("DialEndAngle", _dialEndAngle, !double.IsNaN(_dialEndAngle));
            obj.SetPropertyValueIf("DialStartAngle", _dialStartAngle, !double.IsNaN(_dialStartAngle));
            obj.SetPropertyValueIf("DialStrokeThickness", _dialStrokeThickness, !double.IsNaN(_dialStrokeThickness));
        }

        protected override void BeginSave(XmlWriter writer) => writer.WriteStartElement("RoundGauge");
        protected override IGauge CreateGauge() => new Gauge();

        protected override void WriteAttributes(XmlWriter writer, IGauge g)
        {
            base.WriteAttributes(writer, g);
            // Adds the ten round-gauge properties through the default-comparing writer after the
            // base device attributes.
            WriteAttributes(writer, g, _propertyNames);
        }
    }
}
