/*
 * Handles Operator elements: it reads layout attributes and an optional volume, creates the
 * control named in the type attribute, sets its volume and writes the element back. It implements
 * IGaugeTemplate directly rather than deriving from GaugeTemplateBase, so it repeats the base's
 * version handling and type lookup. It still attaches itself through GaugeTemplateBase's attached
 * property, so saving can find it the same way as any other template.
 */
using Solnetro;
using System;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Extensions;
using ZusiMeterGaugesLib.Interfaces;
using ZusiMeterGaugesLib.TheRailRunner;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    /// <summary>
    /// Unlike GaugeTemplateBase, it writes no child elements and no device attributes.
    /// </summary>
    public class OperatorTemplate : DependencyObject, IGaugeTemplate
    {
        private int _column;
        private int _row;

        private readonly int _sizeX;
        private readonly int _sizeY;
        private readonly string _displayName;
        private readonly string _typeName;
        /// <summary>
        /// NaN marks an absent volume attribute.
        /// </summary>
        private readonly double _volume;

        public int Column => _column;
        public string DisplayName => _displayName;
        public int Row => _row;
        public int SizeX => _sizeX;
        public int SizeY => _sizeY;

        public OperatorTemplate(XNamespace ns, XElement x, float version)
        {
            var col = x.GetAttrValue("col", 0);
            var sizeX = x.GetAttrValue("sizeX", 0);
            // Same doubling as the base for version 1.0 or lower files: col 2 and sizeX 3 become 4
            // and 6.
            if (version <= 1.0f)
            {
                col += col;
                sizeX += sizeX;
            }
            _column = col;
            _row = x.GetAttrValue("row", 0);
            _sizeX = sizeX;
            _sizeY = x.GetAttrValue("sizeY", 0);

            _displayName = x.GetAttrValue("displayName", string.Empty);
            _typeName = x.GetAttrValue("type", string.Empty);
            _volume = x.GetAttrValue("volume", double.NaN);
        }

        public void ApplyTemplate(object obj)
        {
            // Only a RailRunner receives a value; other objects are left untouched.
            if (obj is RailRunner rr)
            {
                rr.SetPropertyValueIf("Volume", _volume, !double.IsNaN(_volume));
            }
        }

        public object GetGauge()
        {
            // There is no fallback control: an empty type attribute yields null.
            if (!string.IsNullOrEmpty(_typeName))
            {
                var asms =
                    from assembly in AppDomain.CurrentDomain.GetAssemblies()
                    where assembly.FullName.StartsWith("ZusiMeterGaugesLib,")
                    select assembly;

                var types =
                    from assembly in asms
                    from type in assembly.GetTypes()
                    select type;

                var typeFound =
                    from type in types
                    where type.Name == _typeName
                    select type;

                Type gaugeType = typeFound.FirstOrDefault();

                // store template so that we have all information available to write out our new XML file
                var obj = Activator.CreateInstance(gaugeType);
                // Shares GaugeTemplateBase's attached property, so code reading templates from
                // controls needs no special case here.
                GaugeTemplateBase.SetGaugeTemplate(obj as DependencyObject, this);
                return obj;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Attributes are written directly after the start element, with no children, then the
        /// element is closed.
        /// </summary>
        public void Save(XmlWriter writer, IGaugeControl gc, int column, int row)
        {
            _column = column;
            _row = row;
            BeginSave(writer);
            WriteAttributes(writer, gc);
            writer.WriteEndElement();
        }

        protected void BeginSave(XmlWriter writer) => writer.WriteStartElement("Operator");

        protected void WriteAttributes(XmlWriter writer, IGaugeControl gc)
        {
            // Unlike the base, col and row are written even when 0.
            writer.WriteAttribute("col", _column);
            writer.WriteAttribute("row", _row);
            writer.WriteAttribute("sizeX", _sizeX);
            writer.WriteAttribute("sizeY", _sizeY);
            // Written even when empty.
            writer.WriteAttributeString("type", _typeName);
            writer.WriteAttributeStringIfNotEmpty("displayName", _displayName);
            if (gc is RailRunner rr)
            {
                // Uses the control's current volume, not the loaded one; 0.5 is omitted, and
                // reloading then leaves the control's own volume in place.
                writer.WriteAttributeDoubleIf((rr.Volume != 0.5), "volume", rr.Volume, 3);
            }
        }
    }
}
