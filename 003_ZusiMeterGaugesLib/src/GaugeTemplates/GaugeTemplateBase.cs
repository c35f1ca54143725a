/*
 * Turns one gauge element of a layout XML file into a template that can build the matching
 * control, copy the file's settings onto it and write it back as XML. The constructor reads layout
 * attributes (position, size, names, type) and device attributes (data id, unit, multiplier,
 * variant). GetGauge then creates the control, either from the type named in the file or through
 * the subclass's CreateGauge, and attaches the template to it through the GaugeTemplate attached
 * property. ApplyTemplate copies only the values the file gave. Save writes the element back: the
 * subclass opens it, then come the attributes, then the child elements.
 */
using log4net;
using Solnetro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Common;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Extensions;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    /// <summary>
    /// Subclasses supply the element name in BeginSave and the default control in CreateGauge; the
    /// overrides shown for ApplyTemplate, WriteAttributes and WriteChildren call the base first, so
    /// shared values come before their own.
    /// </summary>
    public abstract class GaugeTemplateBase : DependencyObject, IGaugeTemplate
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(GaugeTemplateBase));

        /// <summary>
        /// Not readonly, because Save overwrites the position read from the file with the one
        /// passed in.
        /// </summary>
        private int _column;
        private int _row;
        
        /// <summary>
        /// Null when the attribute is absent, which tells ApplyTemplate to leave the object's own
        /// value.
        /// </summary>
        private readonly bool? _isSteuerwagen;
        private readonly uint _selectedVariant;

        private readonly string _displayGroup;
        private readonly string _displayName;
        private readonly string _gaugeName;
        private readonly MeasuringUnit _unit;

        /// <summary>
        /// Protected so a subclass can replace the width after this constructor has run, as
        /// TextControlLampTemplate does for version 1.1 files.
        /// </summary>
        protected int _sizeX;

        private readonly int _sizeY;
        private readonly string _typeName;
        /// <summary>
        /// NaN marks an absent attribute.
        /// </summary>
        private readonly double _valueMultiplier;

        protected ZFtdID _ftdId;
        protected uint _selectedMaximum;

        /// <summary>
        /// Shared by all templates and filled lazily by ApplyStyle, so each style type is resolved
        /// from the application resources at most once.
        /// </summary>
        private static readonly Dictionary<ExtraGaugeStyle, Style> _resStyles = new Dictionary<ExtraGaugeStyle, Style>();
        /// <summary>
        /// Properties read from the control itself when saving.
        /// </summary>
        private static readonly string[] _controlAttributeNames = new string[] { "IsSteuerwagen", "SelectedVariant", "Indicator" };
        /// <summary>
        /// Properties read from the control's Device when saving.
        /// </summary>
        private static readonly string[] _deviceAttributeNames = new string[] { "FtdID", "Unit", "ValueMultiplier" };
        /// <summary>
        /// Holds the template that built a control, so Save can later find it; the default is null.
        /// </summary>
        public static readonly DependencyProperty GaugeTemplateProperty;

        static GaugeTemplateBase()
        {
            GaugeTemplateProperty = DependencyProperty.RegisterAttached("GaugeTemplate",
                typeof(IGaugeTemplate),
                typeof(GaugeTemplateBase),
                    new PropertyMetadata(null));
        }

        public static IGaugeTemplate GetGaugeTemplate(DependencyObject d)
            => (IGaugeTemplate)d.GetValue(GaugeTemplateProperty);

        public static void SetGaugeTemplate(DependencyObject d, IGaugeTemplate value)
            => d.SetValue(GaugeTemplateProperty, value);

        protected string TypeName => _typeName;
        public int Column => _column;
        public string DisplayGroup => _displayGroup;
        /// <summary>
        /// Falls back to the Name attribute when displayName is empty.
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(_displayName) ? _gaugeName : _displayName;
        public int Row => _row;
        public int SizeX => _sizeX;
        public int SizeY => _sizeY;

        protected abstract IGauge CreateGauge();

        public GaugeTemplateBase(XNamespace ns, XElement x, float version)
        {
            _displayGroup = x.GetAttrValue("displayGroup", string.Empty);
            _displayName = x.GetAttrValue("displayName", string.Empty);

            var col = x.GetAttrValue("col", 0);
            // Files of version 1.0 or lower store half the column value, so it is doubled: col 3
            // becomes 6.
            if (version <= 1.0f) col += col;
            _column = col;

            _row = x.GetAttrValue("row", 0);

            var sizeX = x.GetAttrValue("sizeX", 0);
            // Width is doubled the same way: sizeX 2 in a version 1.0 file becomes 4.
            _sizeX = version <= 1.0f ? sizeX + sizeX : sizeX;

            _sizeY = x.GetAttrValue("sizeY", 0);
            _typeName = x.GetAttrValue("type", string.Empty);

            // Kein and None stand for an absent attribute.
            _ftdId = x.GetAttrEnum<ZFtdID>("FtdID", ZFtdID.Kein);
            _gaugeName = x.GetAttrValue("Name", string.Empty);
            _unit = x.GetAttrEnum<MeasuringUnit>("Unit", MeasuringUnit.None);
            _valueMultiplier = x.GetAttrValue("ValueMultiplier", double.NaN);

            _isSteuerwagen = x.GetAttrValue<bool?>("IsSteuerwagen", null);
            _selectedVariant = x.GetAttrValue<uint>("SelectedVariant", 0);
        }

        /// <summary>
        /// Hands the layout values on to a control or its device. Attributes the layout leaves out
        /// keep the object's own values, and properties the object lacks are skipped.
        /// </summary>
        public virtual void ApplyTemplate(object obj)
        {
            // Each value is set only when it differs from its absent marker, so an FtdID of Kein
            // or a SelectedVariant of 0 in the file never overrides the object's value.
            obj.SetPropertyValueIf("GaugeName", _gaugeName, !string.IsNullOrEmpty(_gaugeName));
            obj.SetPropertyValueIf("FtdID", _ftdId, _ftdId != ZFtdID.Kein);
            obj.SetPropertyValueIf("Unit", _unit, _unit != MeasuringUnit.None);
            obj.SetPropertyValueIf("ValueMultiplier", _valueMultiplier, !double.IsNaN(_valueMultiplier));
            obj.SetPropertyValueIf("IsSteuerwagen", _isSteuerwagen, _isSteuerwagen.HasValue);
            obj.SetPropertyValueIf("SelectedVariant", _selectedVariant, _selectedVariant != 0);
        }

        public virtual object GetGauge()
        {
            // reflection will only work with classes defined in current assembly
            object obj;
            // A non-empty type attribute selects a concrete control class by its simple name;
            // otherwise the subclass decides.
            if (!string.IsNullOrEmpty(_typeName))
            {
                var asms =
                  from assembly in AppDomain.CurrentDomain.GetAssemblies()
                  where assembly.FullName.StartsWith("ZusiMeterGaugesLib,")
                  select assembly;

                // Flattens all types of the matching assemblies into one sequence.
                var types = from assembly in asms from type in assembly.GetTypes() select type;

                var typeFound =
                    from type in types
                    where type.Name == _typeName
                    select type;

                // If no type matches, gaugeType is null and CreateInstance throws; with duplicate
                // names the first one found wins.
                Type gaugeType = typeFound.FirstOrDefault();

                // store template so that we have all information available to write out our new XML file
                obj = Activator.CreateInstance(gaugeType);
            }
            else
            {
                obj = CreateGauge();
            }
            // GetGauge does not apply the template's values; ApplyTemplate is a separate step.
            SetGaugeTemplate(obj as DependencyObject, this);
            return obj;
        }

        /// <summary>
        /// The order matters: XmlWriter accepts attributes only before any child content, so
        /// attributes are written before WriteChildren.
        /// </summary>
        public void Save(XmlWriter writer, IGaugeControl gc, int column, int row)
        {
            // The position is taken from the caller, so the saved element reflects where the
            // control now sits.
            _column = column;
            _row = row;
            BeginSave(writer);
            WriteAttributes(writer, gc);
            WriteChildren(writer);
            writer.WriteEndElement();
        }

        protected abstract void BeginSave(XmlWriter writer);

        /// <summary>
        /// Looks up the resource key through a static property of Styles named after the style
        /// type, for example ControlLampText uses ControlLampTextStyleKey; Default does nothing.
        /// </summary>
        protected static void ApplyStyle(object obj, ExtraGaugeStyle styleType)
        {
            if (styleType != ExtraGaugeStyle.Default)
            {
                PropertyInfo pi;
                Style style;
                try
                {
                    if (!_resStyles.ContainsKey(styleType))
                    {
                        pi = typeof(Styles).GetProperty($"{styleType}StyleKey", BindingFlags.Static | BindingFlags.Public);
                        if (pi == null) throw new Exception($"Styles has no property for style type {styleType}.");
                        // FindResource throws when the key is missing; that lands in the catch
                        // below.
                        style = Application.Current.FindResource(pi.GetValue(null)) as Style;
                        _resStyles[styleType] = style;
                    }
                    else
                    {
                        style = _resStyles[styleType];
                    }
                }
                catch (Exception x)
                {
                    // Any failure is logged and swallowed, leaving the object with its existing
                    // style.
                    _log.Fatal(x.Message);
                    return;
                }

                // A digital compound hands the style on to its device through GaugeStyle.
                pi = obj.GetType().GetProperty("GaugeStyle") ?? obj.GetType().GetProperty("Style");
                // When the object has neither property, the style is silently not applied.
                if (pi != null) pi.SetValue(obj, style);
            }
        }

        /// <summary>
        /// A col or row of 0 is left out; reading back defaults both to 0, so the value survives
        /// the round trip.
        /// </summary>
        protected virtual void WriteAttributes(XmlWriter writer, IGaugeControl gc)
        {
            writer.WriteAttributeIf(_column > 0, "col", _column);
            writer.WriteAttributeIf(_row > 0, "row", _row);
            writer.WriteAttribute("sizeX", _sizeX);
            writer.WriteAttribute("sizeY", _sizeY);
            writer.WriteAttributeStringIfNotEmpty("type", _typeName);
            writer.WriteAttributeStringIfNotEmpty("Name", _gaugeName);
            writer.WriteAttributeStringIfNotEmpty("displayGroup", _displayGroup);
            writer.WriteAttributeStringIfNotEmpty("displayName", _displayName);

            WriteAttributes(writer, gc, _controlAttributeNames);

            // Device attributes go through the virtual overload, so subclasses can add
            // device-specific ones.
            var pi = gc.GetType().GetProperty("Device");
            if (pi != null && pi.GetValue(gc) is IGauge g)
            {
                WriteAttributes(writer, g);
            }
        }

        protected virtual void WriteAttributes(XmlWriter writer, IGauge g)
            => WriteAttributes(writer, g, _deviceAttributeNames);

        /// <summary>
        /// Writes each named property of obj whose current value differs from its known default;
        /// properties without a public CLR accessor on the object's type are skipped.
        /// </summary>
        protected static void WriteAttributes(XmlWriter writer, object obj, string[] propertyNames)
        {
            Type t = obj.GetType();

            // PropertyFilterOptions.All includes dependency properties alongside plain ones.
            PropertyDescriptorCollection pdc =
                TypeDescriptor.GetProperties(obj, new Attribute[] { new PropertyFilterAttribute(PropertyFilterOptions.All) });

            foreach (PropertyDescriptor pd in pdc)
            {
                if (propertyNames.Contains(pd.Name))
                {
                    PropertyInfo pi = null;
                    object defaultValue = null;
                    string name;
                    // For a dependency property the default comes from its DefaultMetadata.
                    if (DependencyPropertyDescriptor.FromProperty(pd) is DependencyPropertyDescriptor dpd)
                    {
                        name = dpd.Name;
                        var dp = dpd.DependencyProperty;
                        var pm = dp.DefaultMetadata;
                        pi = t.GetProperty(dp.Name);
                        if (pi != null)
                            defaultValue = pm.DefaultValue;
                    }
                    else
                    {
                        // For a plain property the default comes from its DefaultValueAttribute,
                        // if any.
                        name = pd.Name;
                        pi = t.GetProperty(pd.Name);
                        if (pi != null)
                        {
                            var da = pi.GetCustomAttribute<DefaultValueAttribute>();
                            defaultValue = da?.Value;
                        }
                    }
                    if (pi != null)
                    {
                        var value = pi.GetValue(obj);
                        // With no known default, unchanged is false and the value is always
                        // written; a dependency default of 0 with value 0 is skipped.
                        var unchanged = defaultValue?.Equals(value) ?? false;
                        writer.WriteAttributeIf(!unchanged, name, value);
                    }
                }
            }
        }

        /// <summary>
        /// By default an element has no children.
        /// </summary>
        protected virtual void WriteChildren(XmlWriter writer)
        {
        }
    }
}
