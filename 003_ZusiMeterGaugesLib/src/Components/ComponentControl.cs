/*
 * Abstract WPF control base for gauge components. Once loaded, each control raises the register
 * routed event so that an element up the tree can take it in. When its template is applied, it
 * looks up an attached gauge template and lets that template act on it. Subclasses supply the data
 * ID through FtdID and consume incoming values in SetFtdData. Most IGauge members return empty
 * lists or defaults unless a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using log4net;
using System.Windows;
using System.Windows.Controls;
using ZusiMeterGaugesLib.Managers;
using ZusiMeterGaugesLib.GaugeTemplates;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Interfaces;

namespace ZusiMeterGaugesLib.Components
{
	public abstract class ComponentControl : Control, IGauge, IGaugeControl
	{
		public ComponentControl()
		{
			// DidLoad runs each time Loaded fires, so registration can be raised more than once if
			// the control is reloaded.
			this.Loaded += (s, e) => DidLoad();
		}

		#region IGauge
		public IGauge Device
		{
			// Device returns the control itself.
			get { return this; }
		}

		public string GaugeName { get { return GetGaugeName(); } }

		public virtual IEnumerable<ZFtdID> GetAdditionalIDs()
		{
			return Array.Empty<ZFtdID>();
		}

		public IEnumerable<ZProgID> GetProgIDs()
		{
			return Array.Empty<ZProgID>();
		}

		[DefaultValue(typeof(UInt32), "0")]
		public uint SelectedVariant { get { return GetSelectedVariant(); } set { SetSelectedVariant(value); } }

		public virtual void OnSelectedMaximumChanged(uint value)
		{

		}

		public virtual void ResetValue()
		{

		}

		public void SetProgData(ProgDataReceivedEventArgs e)
		{

		}

		protected virtual string GetGaugeName()
		{
			// Looks the attribute up with inherit=true, so a subclass without its own DisplayName
			// takes its base's. For example, ComponentLZB yields "Baugruppe Zugbeeinflussung", and
			// a type with no attribute anywhere yields its bare type name.
			DisplayNameAttribute displayNameAttribute = GetType().GetCustomAttributes(typeof(DisplayNameAttribute), true).FirstOrDefault() as DisplayNameAttribute;
			if (displayNameAttribute != null) { return displayNameAttribute.DisplayName; }
			return GetType().Name;
		}

		protected virtual UInt32 GetSelectedVariant()
		{
			return 0;
		}

		protected virtual void SetSelectedVariant(UInt32 value)
		{

		}
		#endregion

		#region IGaugeControl
		public virtual void DidLoad()
		{
			this.RaiseEvent(new RoutedEventArgs(GaugeEventsManager.RegisterGaugeEvent, this));
		}

		public abstract ZFtdID FtdID
		{
			get;
			set;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			IGaugeTemplate template = GaugeTemplateBase.GetGaugeTemplate(this);
			// A control with no gauge template attached keeps its plain control template.
			if (template != null) { template.ApplyTemplate(this); }
		}

		public abstract bool SetFtdData(FtdDataReceivedEventArgs e);
		#endregion

		#region EVENT DIRTY

		public event EventHandler Dirty;
			
		protected void OnDirty()
		{
			// Raised only when at least one handler is subscribed, with empty event args.
			if (this.Dirty != null) this.Dirty(this, EventArgs.Empty);
		}
		#endregion
	}
}
