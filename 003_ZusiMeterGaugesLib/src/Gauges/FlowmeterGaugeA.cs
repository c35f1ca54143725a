using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges {
	/// <summary>
	/// Flowmeter Drucklufttechnik
	/// </summary>
	[DisplayName("Flowmeter")]
	public class FlowmeterGaugeA : Gauge {
		/// <summary>
		/// ZTFTD-Klassen der zusätzlichen Werte
		/// </summary>
		private static readonly ZFtdID[] _ids = { ZFtdID.I01, ZFtdID.P00, ZFtdID.P10, ZFtdID.P11, ZFtdID.P20, ZFtdID.P21 };

		/// <summary>
		/// Initialisiert die Klasse
		/// </summary>
		static FlowmeterGaugeA() {
			// Without this override the control would use the base Gauge style instead of the
			// flowmeter template.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(FlowmeterGaugeA), new FrameworkPropertyMetadata(typeof(FlowmeterGaugeA)));
		} // FlowmeterGaugeA

		/// <summary>
		/// Erstellt ein neues Objekt der Klasse
		/// </summary>
		public FlowmeterGaugeA() {
            // Registers the air and brake values this flowmeter listens to; UpdateValue ignores
            // any id not in this list.
            SetAdditionalIDs(_ids);
		} // FlowmeterGaugeA

		/// <summary>
		/// Aktualisiert einen Wert
		/// </summary>
		/// <param name="id">Typ des Wertes</param>
		public void UpdateValue(ZFtdID id) {
			// Ids not registered for this gauge are ignored, so values belonging to other gauges
			// never move this needle.
			if (_additionalIDs.ContainsKey(id)) {
				Value = _additionalIDs[id];
			}
		} // UpdateValue
	} // FlowmeterGaugeA
} // ZusiMeterGaugesLib.Gauges
