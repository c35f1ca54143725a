/*
 * Train-protection control that keeps one AtcObject, built with ETCS settings and running data, as
 * its DataContext. SetFtdData merges incoming train-protection objects into that instance. Every
 * property change on it is logged, and a change of RunningData leads to UpdateFlashingLights.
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
	[DisplayName("Baugruppe Zugbeeinflussung")]
	public class ComponentETCS : ComponentControl
	{
		static readonly ILog _log = LogManager.GetLogger(typeof(ComponentETCS));

		#region DEPENDENCY PROPERTY FtdID
		public static readonly DependencyProperty FtdIDProperty =
			DependencyProperty.Register("FtdID", typeof(ZFtdID), typeof(ComponentETCS),
				new PropertyMetadata(ZFtdID.Zugbeeinflussung));

		[Category("Component")]
		public override ZFtdID FtdID
		{
			get { return (ZFtdID)GetValue(FtdIDProperty); }
			set { SetValue(FtdIDProperty, value); }
		}
		#endregion

		/// <summary>
		/// The field is readonly, so bindings against the DataContext stay on this one instance and
		/// see changes made through Update.
		/// </summary>
		private readonly AtcObject _atc = new AtcObject(new AtcETCSSettings(), new AtcETCSRunningData());
		static ComponentETCS()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentETCS), new FrameworkPropertyMetadata(typeof(ComponentETCS)));
		}
		public ComponentETCS() : base()
		{
			DataContext = _atc;
			_atc.PropertyChanged += ATC_PropertyChanged;
		}
		public override bool SetFtdData(FtdDataReceivedEventArgs e)
		{
			foreach (FtdIdValuePair p in e.Values)
			{
				// The ID is matched against the constant Zugbeeinflussung, not the FtdID property.
				// Entries with another ID or a non-AtcObject value are ignored, and several
				// matches in one batch are merged in order.
				if (p.ID == ZFtdID.Zugbeeinflussung && p.Value is AtcObject atc)
				{
					_atc.Update(atc);
				}
			}
			return false;
		}
		private void ATC_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			_log.Debug("ATC_PropertyChanged:" + e.PropertyName);
			if (e.PropertyName == nameof(_atc.RunningData))
			{
				UpdateFlashingLights();
			}
		}
		private void UpdateFlashingLights()
		{
			_log.Debug("UpdateFlashingLights");
			if (_atc.RunningData is AtcETCSRunningData running)
			{
				
			}
		}
	}
}
