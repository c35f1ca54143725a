using System;
using System.Xml;
using System.Xml.Linq;

using Solnetro;

namespace ZusiMeterGaugesLib.Extensions
{
    public static class IntEx
    {
        public static long MillisecondsToTicks(this int milliseconds) => Ticks.FromMilliseconds(milliseconds);
    }

    public static class XElementEx
    {
        /// <summary>
        /// Returns the default when the attribute is absent.
        /// </summary>
        public static T GetAttrValue<T>(this XElement x, XName name, T defaultValue)
        {
            var attribute = x.Attribute(name);
            return attribute == null ? defaultValue : XmlEx.FromXmlText<T>(attribute.Value);
        }
    }

    public static class XmlWriterEx
    {
        public static void WriteAttribute(this XmlWriter writer, string name, object value)
            => writer.WriteAttributeString(name, XmlEx.ToXmlText(value));

        public static void WriteAttributeStringIfNotEmpty(this XmlWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                writer.WriteAttributeString(name, value);
            }
        }

        public static void WriteAttributeDoubleIf(this XmlWriter writer, bool condition, string name, double value, int decimals)
            => writer.WriteAttributeIf(condition, name, Math.Round(value, decimals));
    }

    public static class ObjectEx
    {
        /// <summary>
        /// Returns the default of T when the object has no such property.
        /// </summary>
        public static T GetPropertyValue<T>(this object obj, string name)
        {
            var pi = obj.GetType().GetProperty(name);
            return pi == null ? default : (T)pi.GetValue(obj);
        }

        /// <summary>
        /// Sets the property only when the condition holds and the object has it with a setter.
        /// </summary>
        public static void SetPropertyValueIf(this object obj, string name, object value, bool condition)
        {
            var pi = condition ? obj.GetType().GetProperty(name) : null;
            if (pi != null && pi.CanWrite)
            {
                pi.SetValue(obj, value);
            }
        }
    }
}
