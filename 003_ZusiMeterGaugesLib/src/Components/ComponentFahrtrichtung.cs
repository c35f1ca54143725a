/*
 * Direction control with three boolean dependency properties, M, V and Z. SetFtdData fills them
 * from three data IDs: FtdID's default Fahrtrichtung plus the two extra IDs that GetAdditionalIDs
 * lists. Each incoming pair writes its own property, so a batch that carries only some of the IDs
 * leaves the other properties unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Components
{
	[DisplayName("Baugruppe Fahrtrichtung")]
	public class ComponentFahrtrichtung : ComponentControl
	{
		#region DEPENDENCY PROPERTY FtdID

		public static DependencyProperty FtdIDProperty =
			DependencyProperty.Register("FtdID", typeof(ZFtdID), typeof(ComponentFahrtrichtung),
				new PropertyMetadata(ZFtdID.Fahrtrichtung));

		[Category("Component")]
		public override ZFtdID FtdID
		{
			get { return (ZFtdID)GetValue(FtdIDProperty); }
			set { SetValue(FtdIDProperty, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY M
		/// <summary>
		/// Set from the Fahrtrichtung ID and false until the first value arrives.
		/// </summary>
		public static DependencyProperty MProperty =
			DependencyProperty.Register("M", typeof(Boolean), typeof(ComponentFahrtrichtung),
				new PropertyMetadata(false));

		[Category("Component")]
		public Boolean M
		{
			get { return (Boolean)GetValue(MProperty); }
			set { SetValue(MProperty, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY V
		public static DependencyProperty VProperty =
			DependencyProperty.Register("V", typeof(Boolean), typeof(ComponentFahrtrichtung),
				new PropertyMetadata(false));

		[Category("Component")]
		public Boolean V
		{
			get { return (Boolean)GetValue(VProperty); }
			set { SetValue(VProperty, value); }
		}
		#endregion

		#region DEPENDENCY PROPERTY Z
		public static DependencyProperty ZProperty =
			DependencyProperty.Register("Z", typeof(Boolean), typeof(ComponentFahrtrichtung),
				new PropertyMetadata(false));

		[Category("Component")]
		public Boolean Z
		{
			get { return (Boolean)GetValue(ZProperty); }
			set { SetValue(ZProperty, value); }
		}
		#endregion

		static ComponentFahrtrichtung()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentFahrtrichtung), new FrameworkPropertyMetadata(typeof(ComponentFahrtrichtung)));
		}
		/// <summary>
		/// Lists the V and Z IDs alongside FtdID. The base class returns none.
		/// </summary>
		public override IEnumerable<ZFtdID> GetAdditionalIDs()
		{
			return new ZFtdID[] { ZFtdID.Fahrtrichtung_V, ZFtdID.Fahrtrichtung_Z };
		}

		public override bool SetFtdData(FtdDataReceivedEventArgs e)
		{
			foreach (FtdIdValuePair p in e.Values)
			{
				// The switch uses the constant IDs, not the FtdID property, and any other ID is
				// ignored. If one ID appears twice in a batch, the later value wins.
				switch (p.ID)
				{
					// The value is read as a Boolean through GetValue<Boolean>, and the result
					// goes straight into the dependency property.
					case ZFtdID.Fahrtrichtung: M = p.GetValue<Boolean>(); break;
					case ZFtdID.Fahrtrichtung_V: V = p.GetValue<Boolean>(); break;
					case ZFtdID.Fahrtrichtung_Z: Z = p.GetValue<Boolean>(); break;
				}
			}
			return false;
		}
	}
}
