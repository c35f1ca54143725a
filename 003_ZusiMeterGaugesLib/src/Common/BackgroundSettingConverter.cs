using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace ZusiMeterGaugesLib.Common
{
    /// <summary>
    /// Converts to and from <see cref="BackgroundSetting"/> and string.
    /// </summary>
    public sealed class BackgroundSettingConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="sourceType">A <see cref="T:System.Type" /> that represents the type you want to convert from.</param>
        /// <returns>
        /// true if this object can perform the conversion; otherwise, false.
        /// </returns>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods",
          Justification = "The runtime warrants that the parameters are not null.")]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings are accepted; this does not defer to the base converter.
            return sourceType == typeof(string);
        }
        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
        /// <returns>
        /// An <see cref="T:System.Object" /> that represents the converted value.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods",
          Justification = "The runtime warrants that the parameters are not null.")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Any parsing exception from the BackgroundSetting constructor, such as a missing
            // comma or an unknown mode, propagates to the caller.
            return value is string serializedValue
                ? new BackgroundSetting(serializedValue)
                : base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo" />. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type" /> to convert the <paramref name="value" /> parameter to.</param>
        /// <returns>
        /// An <see cref="T:System.Object" /> that represents the converted value.
        /// </returns>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods",
          Justification = "The runtime warrants that the parameters are not null.")]
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Writes "Mode,value", the form the string constructor reads. Any value that is not a
            // BackgroundSetting throws InvalidCastException, and null throws
            // NullReferenceException.
            return destinationType == typeof(string)
                ? ((BackgroundSetting)value).ToString()
                : base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
