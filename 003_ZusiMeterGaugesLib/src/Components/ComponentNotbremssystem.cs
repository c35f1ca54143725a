/*
 * Emergency-brake control that exposes a Notbremssystem instance as its DataContext and merges
 * incoming objects with a matching ID into it.
 */
using System.ComponentModel;
using System.Windows;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Components
{
	[DisplayName("Baugruppe Notbremssystem")]
	public class ComponentNotbremssystem : ComponentControl
	{
		readonly Notbremssystem _notbremsSystem = new Notbremssystem();

		#region DEPENDENCY PROPERTY FtdID
		/// <summary>
		/// Default Notbremssystem. Values set directly with SetValue or by a style are still read
		/// by the getter.
		/// </summary>
		public static DependencyProperty FtdIDProperty =
			DependencyProperty.Register("FtdID", typeof(ZFtdID), typeof(ComponentNotbremssystem),
				new PropertyMetadata(ZFtdID.Notbremssystem));

		[Category("Component")]
		public override ZFtdID FtdID
		{
			get => ((ZFtdID)GetValue(FtdIDProperty));
			// Assignments through this property are discarded, so FtdID keeps whatever the
			// dependency property holds.
			set { }
		}
		#endregion

		static ComponentNotbremssystem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ComponentNotbremssystem), new FrameworkPropertyMetadata(typeof(ComponentNotbremssystem)));
		}
		public ComponentNotbremssystem()
		{
			DataContext = _notbremsSystem;
		}

		public override bool SetFtdData(FtdDataReceivedEventArgs e)
		{
			foreach (FtdIdValuePair p in e.Values)
			{
				// Unlike the other components, this compares against the FtdID property, so a
				// styled ID value changes which pairs are merged.
				if (p.ID == FtdID && p.Value is Notbremssystem nbs)
				{
					_notbremsSystem.Update(nbs);
				}
			}
			return false;
		}
	}
}
