/*
 * Extends the analog template for bar-style gauges with a Theme attribute and a list of AltID
 * child elements. On apply, a Gauge receives the extra data ids and, if a theme was given, that
 * theme. On save, the AltIDs are written as children, and Theme is written only when the control
 * still shows exactly the theme's colours.
 */
using Solnetro;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Extensions;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Interfaces;
using ZusiMeterGaugesLib.Managers;

namespace ZusiMeterGaugesLib.GaugeTemplates
{
    public abstract class LinearGaugeTemplate : AnalogTemplateBase
    {
        /// <summary>
        /// Filled in document order from AltID elements and written back in the same order.
        /// </summary>
        private readonly List<ZFtdID> _altIds = new List<ZFtdID>();
        private readonly GaugeTheme _theme;

        public LinearGaugeTemplate(XNamespace ns, XElement x, float version)
            : base(ns, x, version)
        {
            _theme = x.GetAttrEnum<GaugeTheme>("Theme", GaugeTheme.None);
            foreach (var item in x.Elements("AltID"))
            {
                // Enum.Parse is case-sensitive and throws on text that names no ZFtdID member,
                // which aborts building this template.
                _altIds.Add((ZFtdID)Enum.Parse(typeof(ZFtdID), item.Value));
            }
        }
        public override void ApplyTemplate(object obj)
        {
            base.ApplyTemplate(obj);
            // Objects that are not a Gauge receive only the base values.
            if (obj is Gauge g)
            {
                g.SetAdditionalIDs(_altIds);
                if (_theme != GaugeTheme.None)
                    GaugeThemeManager.ApplyTheme(g, _theme);
            }
        }

        protected override void WriteChildren(XmlWriter writer)
        {
            base.WriteChildren(writer);
            foreach (var id in _altIds)
            {
                writer.WriteElementString("AltID", id.ToString());
            }
        }

        protected override void WriteAttributes(XmlWriter writer, IGauge g)
        {
            base.WriteAttributes(writer, g);

            var theme = GaugeThemeManager.GetTheme(g as System.Windows.DependencyObject);
            if (theme != GaugeTheme.None)
            {
                var background = g.GetPropertyValue<System.Windows.Media.Brush>("Background");
                var foreground = g.GetPropertyValue<System.Windows.Media.Brush>("Foreground");
                var defaultBackground = GaugeThemeManager.GetBackground(theme);
                var defaultForeground = GaugeThemeManager.GetForeground(theme);
                // If the user changed either colour away from the theme defaults, Theme is
                // omitted, so reloading does not repaint the colours.
                if (defaultBackground.Equals(background) && defaultForeground.Equals(foreground))
                    writer.WriteAttribute("Theme", theme);
            }
        }
    }
}
