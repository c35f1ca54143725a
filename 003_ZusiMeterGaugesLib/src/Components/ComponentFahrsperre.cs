/*
 * Train-protection control that exposes an AtcFahrsperre instance as its DataContext and merges
 * matching incoming objects into it. It also declares two counters as read-only dependency
 * properties, so they can be bound and read from outside.
 */
using System.Windows;
using System.Windows.Threading;
using ZusiFahrpultLib;
using ZusiFahrpultLib.ATC;
using log4net;

namespace ZusiMeterGaugesLib.Components
{
	[System.ComponentModel.DisplayName("Baugruppe Zugbeeinflussung")]
	public class ComponentFahrsperre : ComponentControl
	{
		#region DEPENDENCY PROPERTY FtdID
		/// <summary>
		/// Defaults to Zugbeeinflussung. SetFtdData below checks that constant directly rather than
		/// this property.
		/// </summary>
		public static DependencyProperty FtdIDProperty =
			DependencyProperty.Register("FtdID", typeof(ZFtdID), typeof(ComponentFahrsperre),
				new PropertyMetadata(ZFtdID.Zugbeeinflussung));

		[System.ComponentModel.Category("Component")]
		public override ZFtdID FtdID
		{
			get { return (ZFtdID)GetValue(FtdIDProperty); }
			set { SetValue(FtdIDProperty, value); }
		}
		#endregion
		
		#region DEPENDENCY PROPERTY CounterIntentionalPassingKey
		/// <summary>
		/// Read-only registration: the key stays private, so only this class can write the value,
		/// and the default is 0 through uint.MinValue.
		/// </summary>
		private static readonly DependencyPropertyKey _counterIntentionalPassingKey =
		DependencyProperty.RegisterReadOnly("CounterIntentionalPassing", typeof(uint), typeof(ComponentFahrsperre),
			new PropertyMetadata(uint.MinValue));
		
		/// <summary>
		/// Public handle for reading and binding. Calling SetValue with it instead of the key
		/// throws.
		/// </summary>
		public static DependencyProperty CounterIntentionalPassingProperty =
			_counterIntentionalPassingKey.DependencyProperty;
		
		public uint CounterIntentionalPassing
		{
			get { return (uint)GetValue(CounterIntentionalPassingProperty); }
			private set { SetValue(_counterIntentionalPassingKey, value); }
		}
		#endregion
		
		#region DEPENDENCY PROPERTY CounterUnintentionalPassing
		/// <summary>
		/// Same read-only pattern as the other counter: private key, default 0.
		/// </summary>
		private static readonly DependencyPropertyKey _counterUnintentionalPassingKey =
		DependencyProperty.RegisterReadOnly("CounterUnintentionalPassing", typeof(uint), typeof(ComponentFahrsperre),
			new PropertyMetadata(uint.MinValue));
		
		public static DependencyProperty CounterUnintentionalPassingProperty =
			_counterUnintentionalPassingKey.DependencyProperty;

		public uint CounterUnintentionalPassing
		{
			get { return (uint)GetValue(CounterUnintentionalPassingProperty); }
			private set { SetValue(_counterUnintentionalPassingKey, value); }
		}
		#endregion

		/// <summary>
		/// The single state object the bindings see. It is updated in place and never replaced.
		/// </summary>
		private readonly AtcFahrsperre _atc = new AtcFahrsperre();
		static ComponentFahrsperre()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentFahrsperre), new FrameworkPropertyMetadata(typeof(ComponentFahrsperre)));
		}
		public ComponentFahrsperre() : base()
		{
			DataContext = _atc;
		}

		public override bool SetFtdData(FtdDataReceivedEventArgs e)
		{
			foreach (FtdIdValuePair p in e.Values)
			{
				// Only pairs with the Zugbeeinflussung ID and an AtcFahrsperre value are merged.
				// All others are skipped without error.
				if (p.ID == ZFtdID.Zugbeeinflussung && p.Value is AtcFahrsperre atc)
				{
					_atc.Update(atc);
				}
			}
			return false;
		}
	}
}
