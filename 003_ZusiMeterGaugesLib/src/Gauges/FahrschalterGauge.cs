using System;
using System.Windows;

using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Gauges {
	/// <summary>
	/// Anzeige des Fahrschaltertyps und des genauen Fahrschalterstandes
	/// </summary>
	public class FahrschalterGauge : FahrstufenGauge {
		#region Dependency Properties
		/// <summary>
		/// Gibt an, ob der Fahrschalter eine Notbremsstellung hat
		/// </summary>
		public static readonly DependencyProperty HasFastBrakeProperty = DependencyProperty.Register("HasFastBrake", typeof(bool), typeof(FahrschalterGauge), new PropertyMetadata(true));

		/// <summary>
		/// Stellung des Fahrhebels bei Stellungszahl 0
		/// </summary>
		public static readonly DependencyProperty NeutralProperty = DependencyProperty.Register("Neutral", typeof(double), typeof(FahrschalterGauge), new PropertyMetadata(8.0, OnNeutralChanged, OnCoerceNeutral));

		/// <summary>
		/// Gibt an, ob die Einstellungen verändert werden
		/// </summary>
		public static readonly DependencyProperty IsSettingsModeProperty = DependencyProperty.Register("IsSettingsMode", typeof(bool), typeof(FahrschalterGauge), new PropertyMetadata(false, OnIsSettingsModeChanged));

		/// <summary>
		/// Schlüssel der Stellung des Fahrhebels
		/// </summary>
		private static readonly DependencyPropertyKey _keyState = DependencyProperty.RegisterReadOnly("State", typeof(DriveLeverState), typeof(FahrschalterGauge), new PropertyMetadata(DriveLeverState.Neutral));

		/// <summary>
		/// Stellung des Fahrhebels
		/// </summary>
		public static readonly DependencyProperty StateProperty = _keyState.DependencyProperty;

		/// <summary>
		/// Schlüssel des Textes im Mittelfeld
		/// </summary>
		private static readonly DependencyPropertyKey _keyValueString = DependencyProperty.RegisterReadOnly("ValueString", typeof(string), typeof(FahrschalterGauge), new PropertyMetadata(null));

		/// <summary>
		/// Text im Mittelfeld der Anzeige
		/// </summary>
		public static readonly DependencyProperty ValueStringProperty = _keyValueString.DependencyProperty;
		#endregion // Dependency Properties

		#region Properties
		/// <summary>
		/// Gibt an, ob der Fahrschalter eine Notbremsstellung hat
		/// </summary>
		public bool HasFastBrake { get { return (bool)GetValue(HasFastBrakeProperty); } set { SetValue(HasFastBrakeProperty, value); } }

		/// <summary>
		/// Stellung des Fahrhebels bei Stellungszahl 0
		/// </summary>
		public double Neutral { get { return (double)GetValue(NeutralProperty); } set { SetValue(NeutralProperty, value); } }

		/// <summary>
		/// Gibt an, ob die Einstellungen verändert werden
		/// </summary>
		public bool IsSettingsMode { get { return (bool)GetValue(IsSettingsModeProperty); } set { SetValue(IsSettingsModeProperty, value); } }

		/// <summary>
		/// Stellung des Fahrhebels
		/// </summary>
		public DriveLeverState State { get { return (DriveLeverState)GetValue(StateProperty); } private set { SetValue(_keyState, value); } }

		/// <summary>
		/// Text im Mittelfeld der Anzeige
		/// </summary>
		public string ValueString { get { return (string)GetValue(ValueStringProperty); } private set { SetValue(_keyValueString, value); } }
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Erstellt ein neues Objekt der Klasse
		/// </summary>
		public FahrschalterGauge() {
		} // FahrschalterGauge

		/// <summary>
		/// Initialisiert die Klasse
		/// </summary>
		static FahrschalterGauge() {
			// Without this override the control would keep the base Gauge style and lose the
			// template with the notch needle and centre text.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(FahrschalterGauge), new FrameworkPropertyMetadata(typeof(FahrschalterGauge)));
		} // FahrschalterGauge
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Ändert den Schalter in der Anzeige
		/// </summary>
		/// <param name="increase">Hochsetzen oder runtersetzen</param>
		public void ChangeSetting(bool increase) {
			// In settings mode the lever input edits the setting shown instead of moving the
			// needle; the notch count stays between 2 and 100.
			if (State == DriveLeverState.SettingMaximum) {
				if (increase) {
					if (Maximum < 100) {
						Maximum++;
					}
				} else {
					if (Maximum > 2) {
						Maximum--;
					}
				}
			} else if (State == DriveLeverState.SettingNeutral) {
				if (increase) {
					// Neutral is kept between 1 and Maximum - 1, so at least one braking and one
					// driving notch remain. With Maximum 16, Neutral can range from 1 to 15.
					if (Neutral < (Maximum - 1)) {
						Neutral++;
					}
				} else {
					if (Neutral > 1) {
						Neutral--;
					}
				}
			}
		} // ChangeSetting

		/// <summary>
		/// Stellt in den Einstellungsmodus um
		/// </summary>
		public void SetSettingsModeNeutral() {
			// Only reachable from settings mode; outside it the call does nothing, so the running
			// display is never overwritten.
			if (IsSettingsMode) {
				State = DriveLeverState.SettingNeutral;
				ValueString = Neutral.ToString();
			}
		} // SetSettingsModeNeutral

		/// <summary>
		/// Berechnet die Lage des Zeigers anhand eines Wertes
		/// </summary>
		/// <param name="value">Wert</param>
		/// <returns>Absolute Lage des Zeigers</returns>
		protected override double CalcNeedlePos(double value) {
			double percent = 0;
			// Braking fills the scale from notch 0 up to Neutral - 1; driving fills it from
			// Neutral + 1 up to Maximum. With Neutral 8 and Maximum 16, value 12 in Drive gives
			// (12 - 9) / (16 - 9) ≈ 0.43.
			if ((State == DriveLeverState.EmergencyBrake) || (State == DriveLeverState.Brake)) {
				double max = Neutral - 1;
				percent = value / max;
			} else if (State == DriveLeverState.Drive) {
				double min = Neutral + 1;
				percent = (value - min) / (Maximum - min);
			}
			// Clamping keeps the needle inside the scale when the value lies outside the range of
			// its state, and for Neutral, where percent stays 0. A state with a single notch
			// divides 0 by 0, and that counts as 0 too.
			percent = double.IsNaN(percent) ? 0 : Math.Max(0, Math.Min(1, percent));
			// 27 pixels of the width are kept free at the ends and the needle starts 4.5 pixels
			// in; both must match the template layout.
			return (ActualWidth - 27) * percent + 4.5;
		} // CalcNeedlePos

		/// <summary>
		/// Wird aufgerufen, wenn sich der Wert der Eigenschaft <seealso cref="Gauge.Maximum"/> ändert
		/// </summary>
		/// <param name="value">Wert der Eigenschaft</param>
		protected override void OnMaximumChanged(double value) {
			// The base handler runs first so Maximum already holds the new value when Neutral is
			// compared against it.
			base.OnMaximumChanged(value);
			if (State == DriveLeverState.SettingMaximum) {
				ValueString = value.ToString();
                // Pulls Neutral back below the new notch count, so one driving notch remains.
                // Coercion of Neutral alone would not re-run when only Maximum changes.
                if(Neutral > Maximum - 1) Neutral = Maximum - 1;
			}
		} // OnMaximumChanged

		/// <summary>
		/// Wird aufgerufen, wenn sich der Wert der Eigenschaft <seealso cref="Gauge.Value"/> ändert
		/// </summary>
		/// <param name="oldValue">Alter Wert der Eigenschaft</param>
		/// <param name="newValue">Neuer Wert der Eigenschaft</param>
		protected override void OnValueChanged(double oldValue, double newValue) {
			// In settings mode State and ValueString show the setting being edited and must not be
			// overwritten by live lever values.
			if (!IsSettingsMode) {
				string valueString = null;
				// With an emergency brake position, notch 0 counts as that position, not as
				// ordinary braking.
				if ((HasFastBrake) && (newValue == 0)) {
					State = DriveLeverState.EmergencyBrake;
				} else if (newValue < Neutral) {
					State = DriveLeverState.Brake;
				} else if (newValue == Neutral) {
					State = DriveLeverState.Neutral;
					valueString = "N";
				} else {
					State = DriveLeverState.Drive;
				}
				// Only the neutral position shows text ("N"); every other state clears the centre
				// field.
				ValueString = valueString;
			}
			// Runs in every mode so the base class still takes the new value, even while settings
			// are being edited.
			base.OnValueChanged(oldValue, newValue);
		} // OnValueChanged

		/// <summary>
		/// Wird aufgerufen, wenn sich der Wert der Eigenschaft <seealso cref="NeutralProperty"/> ändert
		/// </summary>
		/// <param name="d">Abhängiges Objekt</param>
		/// <param name="baseValue">Basiswert</param>
		/// <remarks>
		/// Diese Methode korrigiert den Wert, so dass er zwischen <c>0</c> und der Stellungszahl liegt
		/// </remarks>
		private static object OnCoerceNeutral(DependencyObject d, object baseValue) {
			return (d as FahrschalterGauge).OnCoerceNeutral((double)baseValue);
		} // OnCoerceNeutral

		/// <summary>
		/// Wird aufgerufen, wenn sich der Wert der Eigenschaft <seealso cref="NeutralProperty"/> ändert
		/// </summary>
		/// <param name="baseValue">Basiswert</param>
		/// <remarks>
		/// Diese Methode korrigiert den Wert, so dass er zwischen <c>0</c> und der Stellungszahl liegt
		/// </remarks>
		private double OnCoerceNeutral(double baseValue) {
			// Keeps Neutral between 0 and the current notch count whenever it is set.
			return Math.Max(0, Math.Min(Maximum, baseValue));
		} // OnCoerceNeutral

		/// <summary>
		/// Wird aufgerufen, wenn sich der Wert der Eigenschaft <seealso cref="NeutralProperty"/> ändert
		/// </summary>
		/// <param name="d">Abhängiges Objekt</param>
		/// <param name="e">Parameter</param>
		/// <remarks>
		/// Diese Methode aktualisiert den Text im Mittelfeld, wenn die Neutralstellung eingestellt wird
		/// </remarks>
		private static void OnNeutralChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			(d as FahrschalterGauge).OnNeutralChanged((double)e.NewValue);
		} // OnNeutralChanged

		/// <summary>
		/// Wird aufgerufen, wenn sich der Wert der Eigenschaft <seealso cref="NeutralProperty"/> ändert
		/// </summary>
		/// <param name="value">Basiswert</param>
		/// <remarks>
		/// Diese Methode aktualisiert den Text im Mittelfeld, wenn die Neutralstellung eingestellt wird
		/// </remarks>
		private void OnNeutralChanged(double value) {
			// Echoes the new value in the centre field only while the neutral position is being
			// adjusted.
			if (State == DriveLeverState.SettingNeutral) {
				ValueString = value.ToString();
			}
		} // OnNeutralChanged

		/// <summary>
		/// Wird aufgerufen, wenn sich der Wert der Eigenschaft <seealso cref="IsSettingsModeProperty"/> ändert
		/// </summary>
		/// <param name="d">Abhängiges Objekt</param>
		/// <param name="e">Parameter</param>
		/// <remarks>
		/// Diese Methode ändert den Einstellungsmodus
		/// </remarks>
		private static void OnIsSettingsModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			(d as FahrschalterGauge).OnIsSettingsModeChanged((bool)e.NewValue);
		} // OnIsSettingsModeChanged

		/// <summary>
		/// Wird aufgerufen, wenn sich der Wert der Eigenschaft <seealso cref="IsSettingsModeProperty"/> ändert
		/// </summary>
		/// <param name="value">Basiswert</param>
		/// <remarks>
		/// Diese Methode ändert den Einstellungsmodus
		/// </remarks>
		private void OnIsSettingsModeChanged(bool value) {
			// Entering settings mode always starts with the notch count; SetSettingsModeNeutral
			// moves on to the neutral position.
			if (value) {
				State = DriveLeverState.SettingMaximum;
				ValueString = Maximum.ToString();
			} else {
				// On leaving settings mode, the current value is run through the state logic
				// again, restoring the drive state and text for the new Maximum and Neutral.
				OnValueChanged(Value, Value);
			}
		} // OnIsSettingsModeChanged
		#endregion // Methods
	} // FahrschalterGauge
} // ZusiMeterGaugesLib.Gauges
