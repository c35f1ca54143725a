using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges {
	/// <summary>
	/// Anzeige der Zug- und Bremskraft
	/// </summary>
	[DisplayName("Dynamometer")]
	public class DynamometerGauge : Gauge {
		/// <summary>
		/// ZTFTD-Klassen der zusätzlichen Werte
		/// </summary>
		private static readonly ZFtdID[] _ids = { ZFtdID.S08, ZFtdID.S08_BIT0, ZFtdID.S12, ZFtdID.S12_BIT0, ZFtdID.S16, ZFtdID.S16_BIT0, ZFtdID.S20, ZFtdID.S20_BIT0, ZFtdID.V00 };

		/// <summary>
		/// Initialisiert die Klasse
		/// </summary>
		static DynamometerGauge() {
			// Points the control at its own default style, so the theme template keyed by this
			// type is applied instead of the base Gauge template.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DynamometerGauge), new FrameworkPropertyMetadata(typeof(DynamometerGauge)));
		} // DynamometerGauge

		/// <summary>
		/// Erstellt ein neues Objekt der Klasse
		/// </summary>
		public DynamometerGauge() {
            // Registers the simulator values this gauge listens to; UpdateValue ignores any id not
            // in this list.
            SetAdditionalIDs(_ids);
		} // DynamometerGauge

		/// <summary>
		/// Aktualisiert einen Wert
		/// </summary>
		/// <param name="id">Typ des Wertes</param>
		public void UpdateValue(ZFtdID id) {
			// Ids not registered for this gauge are ignored, so the needle only reacts to its own
			// values.
			if (_additionalIDs.ContainsKey(id)) {
				Value = _additionalIDs[id];
			}
		} // UpdateValue
	} // DynamometerGauge
} // Gauges
