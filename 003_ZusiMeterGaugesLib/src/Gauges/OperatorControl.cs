/*
 * Abstract WPF control base for gauges that take user input. Once loaded, it raises
 * GaugeEventsManager.RegisterGaugeEvent with itself as the source, so a handler for that routed
 * event can register the gauge. The virtual IGauge members default to no extra IDs, no reaction to
 * incoming data, and a name taken from DisplayNameAttribute or else the type name. Subclasses
 * signal a change through OnDirty, which raises Dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Interfaces;
using ZusiMeterGaugesLib.Managers;
using ZusiMeterGaugesLib.Utils;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// Base class for all Metergauges that accepts user input
/// </summary>
public abstract class OperatorControl : Control, IGauge, IGaugeControl
{
    #region Computed Properties

    public IGauge Device
    {
        get => this;
    }

    public string GaugeName
    {
        get => GetGaugeName();
    }

    #endregion

    #region Construction and initialization

    /// <summary>
    /// Constructor
    /// </summary>
    public OperatorControl()
    {
        // Waiting for Loaded means the event is raised from inside the visual tree, where routed
        // handlers can see it.
        Loaded += (s, e) => DidLoad();
    }

    #endregion

    #region IGauge

    public abstract ZFtdID FtdID { get;
        set; }

    public virtual void DidLoad()
    {
        RaiseEvent(new RoutedEventArgs(GaugeEventsManager.RegisterGaugeEvent, this));
    }

    public virtual IEnumerable<ZFtdID> GetAdditionalIDs()
    {
        return new ZFtdID[] {};
    }

    public virtual IEnumerable<ZProgID> GetProgIDs()
    {
        return new ZProgID[] {};
    }

    public virtual void ResetValue()
    {
    }

    public virtual void OnSelectedMaximumChanged(uint value)
    {
    }

    public virtual bool SetFtdData(FtdDataReceivedEventArgs e)
    {
        return false;
    }

    public virtual void SetProgData(ProgDataReceivedEventArgs e)
    {
    }

    protected virtual string GetGaugeName()
    {
        // Inherited attributes count, so a subclass without its own DisplayName takes the one from
        // its nearest base.
        var attribute = GetType().GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true).FirstOrDefault() as System.ComponentModel.DisplayNameAttribute;
        if (attribute != null)
            return attribute.DisplayName;
        return GetType().Name;
    }

    #endregion

    #region IGaugeControl

    public event EventHandler? Dirty;

    #endregion

    #region Event Invocations

    protected void OnDirty()
    {
        Dirty?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}
