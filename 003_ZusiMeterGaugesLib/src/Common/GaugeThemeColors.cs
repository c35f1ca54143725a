/*
 * Provides WPF resource keys for gauge colour themes, with a background key and a foreground key
 * for each of thirteen themes. Every property builds a new ComponentResourceKey from this type and
 * a string id on each read. Keys match a dictionary entry by type and id, not by instance. Each id
 * equals the property name minus "Key". No state is kept and no call order applies.
 */
using System.Windows;

namespace ZusiMeterGaugesLib.Common {
    /// <summary>
    /// Anchor type for every theme key; the keys are distinct from GaugeColors keys even when the
    /// id text is the same.
    /// </summary>
    public class GaugeThemeColors {

#region 'WhiteOnBlack'

		/// <summary>
		/// Background and foreground keys are paired per theme, so a theme is usable only when both
		/// ids have entries.
		/// </summary>
		public static ComponentResourceKey WhiteOnBlackBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "WhiteOnBlackBackgroundBrush");
		public static ComponentResourceKey WhiteOnBlackForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "WhiteOnBlackForegroundBrush");

#endregion

#region 'BlackOnWhite'

		/// <summary>
		/// BlackOnWhite mirrors WhiteOnBlack with its own pair of ids, for example
		/// "BlackOnWhiteBackgroundBrush".
		/// </summary>
		public static ComponentResourceKey BlackOnWhiteBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "BlackOnWhiteBackgroundBrush");
		public static ComponentResourceKey BlackOnWhiteForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "BlackOnWhiteForegroundBrush");

#endregion

#region 'Digital'

		/// <summary>
		/// The Digital pair is separate from the DigitalDisplay and DigitalGauge keys in
		/// GaugeColors, since both the anchor type and the id differ.
		/// </summary>
		public static ComponentResourceKey DigitalBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "DigitalBackgroundBrush");
		public static ComponentResourceKey DigitalForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "DigitalForegroundBrush");

#endregion

#region 'Steuerwagen'

		/// <summary>
		/// Steuerwagen theme pair; the id keeps that word exactly, as in
		/// "SteuerwagenForegroundBrush".
		/// </summary>
		public static ComponentResourceKey SteuerwagenBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "SteuerwagenBackgroundBrush");
		public static ComponentResourceKey SteuerwagenForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "SteuerwagenForegroundBrush");

#endregion

#region 'Tachometer'

		/// <summary>
		/// From here on each region names a meter type, and each holds the same background and
		/// foreground pair.
		/// </summary>
		public static ComponentResourceKey TachometerBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "TachometerBackgroundBrush");
		public static ComponentResourceKey TachometerForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "TachometerForegroundBrush");

#endregion

#region 'Manometer'

		public static ComponentResourceKey ManometerBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "ManometerBackgroundBrush");
		public static ComponentResourceKey ManometerForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "ManometerForegroundBrush");

#endregion

#region 'Dynamometer'

		public static ComponentResourceKey DynamometerBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "DynamometerBackgroundBrush");
		public static ComponentResourceKey DynamometerForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "DynamometerForegroundBrush");

#endregion

#region 'Amperemeter'

		public static ComponentResourceKey AmperemeterBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "AmperemeterBackgroundBrush");
		public static ComponentResourceKey AmperemeterForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "AmperemeterForegroundBrush");

#endregion

#region 'Voltmeter'

		public static ComponentResourceKey VoltmeterBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "VoltmeterBackgroundBrush");
		public static ComponentResourceKey VoltmeterForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "VoltmeterForegroundBrush");

#endregion

#region 'Gyrometer'

		/// <summary>
		/// Adding a theme means adding a pair like this one plus matching dictionary entries under
		/// GaugeThemeColors.
		/// </summary>
		public static ComponentResourceKey GyrometerBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "GyrometerBackgroundBrush");
		public static ComponentResourceKey GyrometerForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "GyrometerForegroundBrush");

#endregion

#region 'Torquemeter'

		public static ComponentResourceKey TorquemeterBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "TorquemeterBackgroundBrush");
		public static ComponentResourceKey TorquemeterForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "TorquemeterForegroundBrush");

#endregion

#region 'Accelerometer'

		public static ComponentResourceKey AccelerometerBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "AccelerometerBackgroundBrush");
		public static ComponentResourceKey AccelerometerForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "AccelerometerForegroundBrush");

#endregion

#region 'Flowmeter'

		/// <summary>
		/// Flowmeter is the last pair; the id is again the property name without "Key".
		/// </summary>
		public static ComponentResourceKey FlowmeterBackgroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "FlowmeterBackgroundBrush");
		public static ComponentResourceKey FlowmeterForegroundBrushKey => new ComponentResourceKey (typeof (GaugeThemeColors), "FlowmeterForegroundBrush");

#endregion

    }

}
