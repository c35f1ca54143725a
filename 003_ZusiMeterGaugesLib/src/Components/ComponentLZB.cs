/*
 * Train-protection control that keeps a default AtcObject as its DataContext and merges incoming
 * train-protection objects into it. Whenever RunningData changes, it recomputes nine read-only
 * lamp-flash flags. A transmission fault of status Storung makes only the Ue lamp flash.
 * Otherwise, a present function check makes every lamp follow its AllFlashing value, and with
 * neither, no lamp flashes. Bindings can read the flags but never set them, because only this
 * class holds the property keys.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using ZusiFahrpultLib;
using ZusiFahrpultLib.ATC;
using log4net;

namespace ZusiMeterGaugesLib.Components
{
	[System.ComponentModel.DisplayName("Baugruppe Zugbeeinflussung")]
	public class ComponentLZB : ComponentControl
	{
		static readonly ILog _log = LogManager.GetLogger(typeof(ComponentLZB));

		#region DEPENDENCY PROPERTY FtdID
		public static readonly DependencyProperty FtdIDProperty =
			DependencyProperty.Register("FtdID", typeof(ZFtdID), typeof(ComponentLZB),
				new PropertyMetadata(ZFtdID.Zugbeeinflussung));

		[Category("Component")]
		public override ZFtdID FtdID
		{
			get { return (ZFtdID)GetValue(FtdIDProperty); }
			set { SetValue(FtdIDProperty, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashE40
		/// <summary>
		/// First of nine lamp flags registered with the same read-only pattern. The key is private,
		/// the default is false, and only UpdateFlashingLights writes the value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashE40Key =
		DependencyProperty.RegisterReadOnly("LmFlashE40", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		/// <summary>
		/// Public handle for binding. Writing the value needs the private key.
		/// </summary>
		public static readonly DependencyProperty LmFlashE40Property =
			_lmFlashE40Key.DependencyProperty;

		public Boolean LmFlashE40
		{
			get { return (Boolean)GetValue(LmFlashE40Property); }
			private set { SetValue(_lmFlashE40Key, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashEnde
		/// <summary>
		/// Same pattern as the E40 flag, set to the shared all-flash value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashEndeKey =
		DependencyProperty.RegisterReadOnly("LmFlashEnde", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashEndeProperty =
			_lmFlashEndeKey.DependencyProperty;

		public Boolean LmFlashEnde
		{
			get { return (Boolean)GetValue(LmFlashEndeProperty); }
			private set { SetValue(_lmFlashEndeKey, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashUe
		/// <summary>
		/// Ue flag, the single flag that is also set by the transmission-fault branch.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashUeKey =
		DependencyProperty.RegisterReadOnly("LmFlashUe", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashUeProperty =
			_lmFlashUeKey.DependencyProperty;

		public Boolean LmFlashUe
		{
			get { return (Boolean)GetValue(LmFlashUeProperty); }
			private set { SetValue(_lmFlashUeKey, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashB
		/// <summary>
		/// B flag, which follows the shared all-flash value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashBKey =
		DependencyProperty.RegisterReadOnly("LmFlashB", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashBProperty =
			_lmFlashBKey.DependencyProperty;

		public Boolean LmFlashB
		{
			get { return (Boolean)GetValue(LmFlashBProperty); }
			private set { SetValue(_lmFlashBKey, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashG
		/// <summary>
		/// G flag, which follows the shared all-flash value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashGKey =
		DependencyProperty.RegisterReadOnly("LmFlashG", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashGProperty =
			_lmFlashGKey.DependencyProperty;

		public Boolean LmFlashG
		{
			get { return (Boolean)GetValue(LmFlashGProperty); }
			private set { SetValue(_lmFlashGKey, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashV40
		/// <summary>
		/// V40 flag, which follows the shared all-flash value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashV40Key =
		DependencyProperty.RegisterReadOnly("LmFlashV40", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashV40Property =
			_lmFlashV40Key.DependencyProperty;

		public Boolean LmFlashV40
		{
			get { return (Boolean)GetValue(LmFlashV40Property); }
			private set { SetValue(_lmFlashV40Key, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashBefehl
		/// <summary>
		/// Befehl flag, which follows the shared all-flash value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashBefehlKey =
		DependencyProperty.RegisterReadOnly("LmFlashBefehl", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashBefehlProperty =
			_lmFlashBefehlKey.DependencyProperty;

		public Boolean LmFlashBefehl
		{
			get { return (Boolean)GetValue(LmFlashBefehlProperty); }
			private set { SetValue(_lmFlashBefehlKey, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashH
		/// <summary>
		/// H flag, which follows the shared all-flash value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashHKey =
		DependencyProperty.RegisterReadOnly("LmFlashH", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashHProperty =
			_lmFlashHKey.DependencyProperty;

		public Boolean LmFlashH
		{
			get { return (Boolean)GetValue(LmFlashHProperty); }
			private set { SetValue(_lmFlashHKey, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashS
		/// <summary>
		/// S flag, which follows the shared all-flash value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashSKey =
		DependencyProperty.RegisterReadOnly("LmFlashS", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashSProperty =
			_lmFlashSKey.DependencyProperty;

		public Boolean LmFlashS
		{
			get { return (Boolean)GetValue(LmFlashSProperty); }
			private set { SetValue(_lmFlashSKey, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY LmFlashStoer
		/// <summary>
		/// Stoer flag, which follows the shared all-flash value.
		/// </summary>
		private static readonly DependencyPropertyKey _lmFlashStoerKey =
		DependencyProperty.RegisterReadOnly("LmFlashStoer", typeof(Boolean), typeof(ComponentLZB),
			new PropertyMetadata(false));

		public static readonly DependencyProperty LmFlashStoerProperty =
			_lmFlashStoerKey.DependencyProperty;

		public Boolean LmFlashStoer
		{
			get { return (Boolean)GetValue(LmFlashStoerProperty); }
			private set { SetValue(_lmFlashStoerKey, value); }
		}
		#endregion

		/// <summary>
		/// Built with the parameterless constructor, unlike the ETCS component, which passes its
		/// own settings and running data.
		/// </summary>
		private readonly AtcObject _atc = new AtcObject();
		static ComponentLZB()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentLZB), new FrameworkPropertyMetadata(typeof(ComponentLZB)));
		}
		public ComponentLZB() : base()
		{
			DataContext = _atc;
			// Subscribed for the control's whole lifetime, so changes made through Update below
			// can reach ATC_PropertyChanged.
			_atc.PropertyChanged += ATC_PropertyChanged;
		}
		public override bool SetFtdData(FtdDataReceivedEventArgs e)
		{
			foreach (FtdIdValuePair p in e.Values)
			{
				// Only Zugbeeinflussung entries carrying an AtcObject are merged. Other entries
				// are skipped.
				if (p.ID == ZFtdID.Zugbeeinflussung && p.Value is AtcObject atc)
				{
					_atc.Update(atc);
				}
			}
			return false;
		}
		private void ATC_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			// Other property names leave the lamp flags untouched.
			if (e.PropertyName == nameof(_atc.RunningData))
			{
				UpdateFlashingLights();
			}
		}
		private void UpdateFlashingLights()
		{
			_log.Debug("UpdateFlashingLights");
			// If RunningData is not an AtcRunningData, for example null, no flag is written and
			// every lamp keeps its previous state.
			if (_atc.RunningData is AtcRunningData running)
			{
				Boolean allFlash;
				Boolean onlyUeFlash;
				// The fault check comes first. For example, with the status Storung and
				// FunctionCheck.AllFlashing true, allFlash is false and onlyUeFlash is true, so
				// only Ue flashes.
				if (running.TransmissionFailure != null && running.TransmissionFailure.Status == AtcLZBTransmissionFailureStatus.Storung)
				{
					allFlash = false;
					onlyUeFlash = true;
				}
				else if (running.FunctionCheck != null)
				{
					// With no fault of status Storung, the function check decides for all lamps at
					// once.
					allFlash = running.FunctionCheck.AllFlashing;
					onlyUeFlash = false;
				}
				else
				{
					allFlash = false;
					onlyUeFlash = false;
				}
				// All nine flags are written on each pass, so a lamp that flashed before stops
				// once its condition is gone.
				LmFlashB = allFlash;
				LmFlashBefehl = allFlash;
				LmFlashE40 = allFlash;
				LmFlashH = allFlash;
				LmFlashEnde = allFlash;
				LmFlashG = allFlash;
				LmFlashS = allFlash;
				LmFlashStoer = allFlash;
				// The only lamp that also follows the fault path. Every other lamp follows allFlash.
				LmFlashUe = onlyUeFlash || allFlash;
				LmFlashV40 = allFlash;
			}
		}
	}
}
