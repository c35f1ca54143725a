using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges {
	/// <summary>
	/// Anzeige der Fahrstufe
	/// </summary>
	[DisplayName("Fahrstufe")]
	public class FahrstufenGauge : Gauge {
		/// <summary>
		/// ZTFTD-Klassen der zusätzlichen Werte
		/// </summary>
		private static readonly ZFtdID[] _ids = { ZFtdID.S21, ZFtdID.S21_BIT0 };

		/// <summary>
		/// Initialisiert die Klasse
		/// </summary>
		static FahrstufenGauge() {
			// Points the control at its own default style, so this type gets its own template
			// rather than the base Gauge one.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(FahrstufenGauge), new FrameworkPropertyMetadata(typeof(FahrstufenGauge)));
		} // FahrstufenGauge

        /// <summary>
        /// Erstellt ein neues Objekt der Klasse
        /// </summary>
        public FahrstufenGauge() {
            // Subscribes the gauge to the notch values it shows; any other id passed to
            // UpdateValue is ignored.
            SetAdditionalIDs(_ids);
        } // FahrstufenGauge

        /// <summary>
        /// Aktualisiert einen Wert
		/// </summary>
		/// <param name="id">Typ des Wertes</param>
		public void UpdateValue(ZFtdID id) {
			// Only registered ids set Value; for a derived gauge such as FahrschalterGauge this
			// triggers the state logic in OnValueChanged.
			if (_additionalIDs.ContainsKey(id)) {
				Value = _additionalIDs[id];
			}
		} // UpdateValue
	} // FahrstufenGauge
} // ZusiMeterGaugesLib.Gauges
