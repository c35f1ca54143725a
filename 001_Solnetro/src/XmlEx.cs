/*
 * XML attribute helpers. Values are written and read in one invariant text form (enum names,
 * True/False, numbers with a point), so a saved file reads back the same under any culture.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace Solnetro
{
    public static class XmlEx
    {
        public static string ToXmlText(object value)
            => Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// Parses text written by ToXmlText; a nullable type parses into its underlying type.
        /// </summary>
        public static T FromXmlText<T>(string text)
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)(type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the default when the attribute is absent or names no member of the enum.
        /// </summary>
        public static TEnum GetAttrEnum<TEnum>(this XElement x, XName name, TEnum defaultValue) where TEnum : struct, Enum
            => Enum.TryParse(x.Attribute(name)?.Value, out TEnum value) ? value : defaultValue;

        public static void WriteAttributeIf(this XmlWriter writer, bool condition, string name, object value)
        {
            if (condition)
            {
                writer.WriteAttributeString(name, ToXmlText(value));
            }
        }
    }
}
