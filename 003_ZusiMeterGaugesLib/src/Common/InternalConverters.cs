/*
 * Collects WPF resource keys for the converters the library uses internally, all anchored to this
 * type. Each property returns a new ComponentResourceKey on every read, and keys with the same
 * type and id compare equal. A key finds a converter only if a loaded dictionary registers one
 * under the same type and id. The properties are listed alphabetically by name.
 */
using System.Windows;

namespace ZusiMeterGaugesLib.Common {
    /// <summary>
    /// Because the anchor type is part of each key's identity, an id repeated here would still be a
    /// different key from one under ExternalConverters.
    /// </summary>
    public class InternalConverters {
		/// <summary>
		/// Most ids equal the property name minus "Key", for example "Bool2UIntConverter".
		/// </summary>
		public static ComponentResourceKey Bool2UIntConverterKey => new ComponentResourceKey (typeof (InternalConverters), "Bool2UIntConverter");
		public static ComponentResourceKey ControlLampColor2BrushConverterKey => new ComponentResourceKey (typeof (InternalConverters), "ControlLampColor2BrushConverter");
		public static ComponentResourceKey CornerRadiusConverterKey => new ComponentResourceKey (typeof (InternalConverters), "CornerRadiusConverter");
		public static ComponentResourceKey DriveLeverState2TextConverterKey => new ComponentResourceKey (typeof (InternalConverters), "DriveLeverState2TextConverter");
		public static ComponentResourceKey Indicator2UIntConverterKey => new ComponentResourceKey (typeof (InternalConverters), "Indicator2UIntConverter");
		public static ComponentResourceKey IndicatorToVisibilityConverterKey => new ComponentResourceKey (typeof (InternalConverters), "IndicatorToVisibilityConverter");
		/// <summary>
		/// This id has no "Converter" suffix, so the dictionary entry must be keyed
		/// "MeasuringUnit2String".
		/// </summary>
		public static ComponentResourceKey MeasuringUnit2StringKey => new ComponentResourceKey (typeof (InternalConverters), "MeasuringUnit2String");
		public static ComponentResourceKey NeedleFaceType2VisibilityConverterKey => new ComponentResourceKey (typeof (InternalConverters), "NeedleFaceType2VisibilityConverter");
		public static ComponentResourceKey NeedleFaceTypeConverterKey => new ComponentResourceKey (typeof (InternalConverters), "NeedleFaceTypeConverter");
		public static ComponentResourceKey NeedleFaceTypeToGeometryKey => new ComponentResourceKey (typeof (InternalConverters), "NeedleFaceTypeToGeometry");
		public static ComponentResourceKey NeedleFaceTypeToIntConverterKey => new ComponentResourceKey (typeof (InternalConverters), "NeedleFaceTypeToIntConverter");
		public static ComponentResourceKey NeedleFaceTypeToListConverterKey => new ComponentResourceKey (typeof (InternalConverters), "NeedleFaceTypeToListConverter");
		public static ComponentResourceKey NumToIndicatorColorConverterKey => new ComponentResourceKey (typeof (InternalConverters), "NumToIndicatorColorConverter");
		public static ComponentResourceKey NumToIndicatorConverterKey => new ComponentResourceKey (typeof (InternalConverters), "NumToIndicatorConverter");
		public static ComponentResourceKey Orientation2AngleConverterKey => new ComponentResourceKey (typeof (InternalConverters), "Orientation2AngleConverter");
		/// <summary>
		/// The four Status keys also omit "Converter"; each id is exactly the property name without
		/// the trailing "Key".
		/// </summary>
		public static ComponentResourceKey StatusNotbremssystem2UintKey => new ComponentResourceKey (typeof (InternalConverters), "StatusNotbremssystem2Uint");
		public static ComponentResourceKey StatusSeitenwahlschalter2UintKey => new ComponentResourceKey (typeof (InternalConverters), "StatusSeitenwahlschalter2Uint");
		public static ComponentResourceKey StatusSifaHupe2UintKey => new ComponentResourceKey (typeof (InternalConverters), "StatusSifaHupe2Uint");
		public static ComponentResourceKey StatusTuer2StringKey => new ComponentResourceKey (typeof (InternalConverters), "StatusTuer2String");
		/// <summary>
		/// When adding a converter key, keep the alphabetical order and register a matching
		/// dictionary entry.
		/// </summary>
		public static ComponentResourceKey String2GeometryConverterKey => new ComponentResourceKey (typeof (InternalConverters), "String2GeometryConverter");
    }

}
