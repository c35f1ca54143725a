/*
 * Supplies WPF ComponentResourceKey values for the library's brushes and colors, grouped by the
 * control they style. Each property builds a fresh key from this type and a string id on every
 * read. Because ComponentResourceKey equality compares the type and the id, separate instances
 * still match the same dictionary entry. A key finds a resource only when a loaded dictionary
 * defines an entry under an identical type and id. Changing a string here without the matching
 * entry breaks that lookup. The class holds no state and needs no call order.
 */
using System.Windows;
using System.Windows.Media;

namespace ZusiMeterGaugesLib.Common {
    /// <summary>
    /// Serves as the container and as the anchor type inside every key, so renaming the class or
    /// moving its namespace changes the identity of every key below.
    /// </summary>
    public class GaugeColors {

#region 'Default' theme

		/// <summary>
		/// In this region and the next, the id is the property name minus the trailing "Key", for
		/// example BurlwoodBrushKey resolves "BurlwoodBrush".
		/// </summary>
		public static ComponentResourceKey BurlwoodBrushKey => new ComponentResourceKey (typeof (GaugeColors), "BurlwoodBrush");
		public static ComponentResourceKey TileBrushKey => new ComponentResourceKey (typeof (GaugeColors), "TileBrush");

#endregion

#region 'Common' aspects of the library

		/// <summary>
		/// Border brushes shared across controls; MiddleBorderBrush and MiddleBorderOnBrush are
		/// separate entries, so each needs its own dictionary definition.
		/// </summary>
		public static ComponentResourceKey BorderBrushKey => new ComponentResourceKey (typeof (GaugeColors), "BorderBrush");
		public static ComponentResourceKey InnerBorderBrushKey => new ComponentResourceKey (typeof (GaugeColors), "InnerBorderBrush");
		public static ComponentResourceKey MiddleBorderBrushKey => new ComponentResourceKey (typeof (GaugeColors), "MiddleBorderBrush");
		public static ComponentResourceKey MiddleBorderOnBrushKey => new ComponentResourceKey (typeof (GaugeColors), "MiddleBorderOnBrush");

#endregion

#region 'InductionLamp' elements

		/// <summary>
		/// The ids use the "ControlLamp_" prefix rather than the region label, so dictionary
		/// entries must be keyed with that spelling.
		/// </summary>
		public static ComponentResourceKey ControlLamp_BkgndOffBrushKey => new ComponentResourceKey (typeof (GaugeColors), "ControlLamp_BkgndOffBrush");
		public static ComponentResourceKey ControlLamp_BkgndOnBrushKey => new ComponentResourceKey (typeof (GaugeColors), "ControlLamp_BkgndOnBrush");

		/// <summary>
		/// One key per lamp colour; adding a colour means adding a property here and a resource
		/// under the same id.
		/// </summary>
		public static ComponentResourceKey ControlLamp_RedBrushKey => new ComponentResourceKey (typeof (GaugeColors), "ControlLamp_RedBrush");
		public static ComponentResourceKey ControlLamp_YellowBrushKey => new ComponentResourceKey (typeof (GaugeColors), "ControlLamp_YellowBrush");
		public static ComponentResourceKey ControlLamp_GreenBrushKey => new ComponentResourceKey (typeof (GaugeColors), "ControlLamp_GreenBrush");
		public static ComponentResourceKey ControlLamp_BlueBrushKey => new ComponentResourceKey (typeof (GaugeColors), "ControlLamp_BlueBrush");
		public static ComponentResourceKey ControlLamp_WhiteBrushKey => new ComponentResourceKey (typeof (GaugeColors), "ControlLamp_WhiteBrush");

#endregion

#region 'DigitalDisplay' elements (all aspects of the display and gauge)

		/// <summary>
		/// The DigitalDisplay_ and DigitalGauge_ keys are distinct ids, so the display and the
		/// gauge can be styled independently.
		/// </summary>
		public static ComponentResourceKey DigitalDisplay_BackgroundBrushKey => new ComponentResourceKey (typeof (GaugeColors), "DigitalDisplay_BackgroundBrush");
		public static ComponentResourceKey DigitalDisplay_BorderBrushKey => new ComponentResourceKey (typeof (GaugeColors), "DigitalDisplay_BorderBrush");
		public static ComponentResourceKey DigitalDisplay_ForegroundNightBrushKey => new ComponentResourceKey (typeof (GaugeColors), "DigitalDisplay_ForegroundNightBrush");

		public static ComponentResourceKey DigitalGauge_BackgroundBrushKey => new ComponentResourceKey (typeof (GaugeColors), "DigitalGauge_BackgroundBrush");
		public static ComponentResourceKey DigitalGauge_ForegroundBrushKey => new ComponentResourceKey (typeof (GaugeColors), "DigitalGauge_ForegroundBrush");

#endregion

#region 'Needle' elements

		/// <summary>
		/// Needle brush keys, one per needle colour, following the same id rule as the regions
		/// above.
		/// </summary>
		public static ComponentResourceKey Needle_RedBrushKey => new ComponentResourceKey (typeof (GaugeColors), "Needle_RedBrush");
		public static ComponentResourceKey Needle_YellowBrushKey => new ComponentResourceKey (typeof (GaugeColors), "Needle_YellowBrush");

#endregion

#region 'IndicatorSwitch' elements (all aspects of the switch with a base 'Indicator')

		/// <summary>
		/// Keys for the IndicatorSwitch control, with the id again equal to the property name minus
		/// "Key".
		/// </summary>
		public static ComponentResourceKey IndicatorSwitch_BackgroundBrushKey => new ComponentResourceKey (typeof (GaugeColors), "IndicatorSwitch_BackgroundBrush");
		public static ComponentResourceKey IndicatorSwitch_BorderBrushKey => new ComponentResourceKey (typeof (GaugeColors), "IndicatorSwitch_BorderBrush");
		public static ComponentResourceKey IndicatorSwitch_ForegroundHintBrushKey => new ComponentResourceKey (typeof (GaugeColors), "IndicatorSwitch_ForegroundHintBrush");

#endregion

#region 'SlideSwitch' elements (all aspects of the switch that incorporates a 'Slider')

		/// <summary>
		/// Here the ids drop the "Brush" suffix: SlideSwitch_BackgroundBrushKey resolves
		/// "SlideSwitch_Background", so the dictionary entry must use the shorter id.
		/// </summary>
		public static ComponentResourceKey SlideSwitch_BackgroundBrushKey => new ComponentResourceKey (typeof (GaugeColors), "SlideSwitch_Background");
		public static ComponentResourceKey SlideSwitch_BackgroundHandleBrushKey => new ComponentResourceKey (typeof (GaugeColors), "SlideSwitch_BackgroundHandle");
		public static ComponentResourceKey SlideSwitch_BorderBrushKey => new ComponentResourceKey (typeof (GaugeColors), "SlideSwitch_Border");
		public static ComponentResourceKey SlideSwitch_ForegroundHintBrushKey => new ComponentResourceKey (typeof (GaugeColors), "SlideSwitch_ForegroundHint");

#endregion

#region 'Knob' elements

		/// <summary>
		/// Knob_DefaultColor and Knob_DefaultBrush are separate ids; what type of object each
		/// resolves to is decided by the dictionary entry, not by this key.
		/// </summary>
		public static ComponentResourceKey Knob_DefaultColorKey => new ComponentResourceKey (typeof (GaugeColors), "Knob_DefaultColor");
		public static ComponentResourceKey Knob_DefaultBrushKey => new ComponentResourceKey (typeof (GaugeColors), "Knob_DefaultBrush");
		public static ComponentResourceKey Knob_LitOffBrushKey => new ComponentResourceKey (typeof (GaugeColors), "Knob_LitOffBrush");
		public static ComponentResourceKey Knob_LitOnBrushKey => new ComponentResourceKey (typeof (GaugeColors), "Knob_LitOnBrush");
		public static ComponentResourceKey Knob_HandleBrushKey => new ComponentResourceKey (typeof (GaugeColors), "Knob_HandleBrush");

#endregion

#region 'LED' elements

		/// <summary>
		/// LED brush keys, with one off state plus four colours; the id is the property name
		/// without "Key".
		/// </summary>
		public static ComponentResourceKey LED_ColorOffBrushKey => new ComponentResourceKey (typeof (GaugeColors), "LED_ColorOffBrush");
		public static ComponentResourceKey LED_ColorRedBrushKey => new ComponentResourceKey (typeof (GaugeColors), "LED_ColorRedBrush");
		public static ComponentResourceKey LED_ColorYellowBrushKey => new ComponentResourceKey (typeof (GaugeColors), "LED_ColorYellowBrush");
		public static ComponentResourceKey LED_ColorGreenBrushKey => new ComponentResourceKey (typeof (GaugeColors), "LED_ColorGreenBrush");
		public static ComponentResourceKey LED_ColorBlueBrushKey => new ComponentResourceKey (typeof (GaugeColors), "LED_ColorBlueBrush");

#endregion

#region 'PushButton' elements

		/// <summary>
		/// Each button colour has three ids: plain, "Off" and "Pushed". None of them carries a
		/// "Brush" suffix, so PushButton_BackgroundRedOffKey resolves
		/// "PushButton_BackgroundRedOff".
		/// </summary>
		public static ComponentResourceKey PushButton_BackgroundWhiteKey => new ComponentResourceKey (typeof (GaugeColors), "PushButton_BackgroundWhite");
		public static ComponentResourceKey PushButton_BackgroundWhiteOffKey => new ComponentResourceKey (typeof (GaugeColors), "PushButton_BackgroundWhiteOff");
		public static ComponentResourceKey PushButton_BackgroundWhitePushedKey => new ComponentResourceKey (typeof (GaugeColors), "PushButton_BackgroundWhitePushed");

		public static ComponentResourceKey PushButton_BackgroundRedKey => new ComponentResourceKey (typeof (GaugeColors), "PushButton_BackgroundRed");
		public static ComponentResourceKey PushButton_BackgroundRedOffKey => new ComponentResourceKey (typeof (GaugeColors), "PushButton_BackgroundRedOff");
		public static ComponentResourceKey PushButton_BackgroundRedPushedKey => new ComponentResourceKey (typeof (GaugeColors), "PushButton_BackgroundRedPushed");

#endregion

#region 'VolumeDial' elements

		/// <summary>
		/// VolumeDial ids likewise omit "Brush"; the id is the property name with only the trailing
		/// "Key" removed.
		/// </summary>
		public static ComponentResourceKey VolumeDial_Dial_InnerKey => new ComponentResourceKey (typeof (GaugeColors), "VolumeDial_Dial_Inner");
		public static ComponentResourceKey VolumeDial_Dial_OuterFrameOnKey => new ComponentResourceKey (typeof (GaugeColors), "VolumeDial_Dial_OuterFrameOn");

		/// <summary>
		/// The button has on and off states, each with a "Down" variant, giving four separate ids.
		/// </summary>
		public static ComponentResourceKey VolumeDial_Button_OnKey => new ComponentResourceKey (typeof (GaugeColors), "VolumeDial_Button_On");
		public static ComponentResourceKey VolumeDial_Button_OnDownKey => new ComponentResourceKey (typeof (GaugeColors), "VolumeDial_Button_OnDown");
		public static ComponentResourceKey VolumeDial_Button_OffKey => new ComponentResourceKey (typeof (GaugeColors), "VolumeDial_Button_Off");
		public static ComponentResourceKey VolumeDial_Button_OffDownKey => new ComponentResourceKey (typeof (GaugeColors), "VolumeDial_Button_OffDown");

		/// <summary>
		/// Marker and tick keys complete the VolumeDial set and follow the same id rule.
		/// </summary>
		public static ComponentResourceKey VolumeDial_MarkerKey => new ComponentResourceKey (typeof (GaugeColors), "VolumeDial_Marker");
		public static ComponentResourceKey VolumeDial_TicksKey => new ComponentResourceKey (typeof (GaugeColors), "VolumeDial_Ticks");

#endregion

    }

}
