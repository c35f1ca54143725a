using System;
using System.Windows;
using System.Windows.Controls;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// EventArgs for PushButton's PushedChanged-Event
/// </summary>
public class PushedChangedEventArgs : EventArgs
{
    /// <summary>
    /// Returns the <see cref="PushButton"/>'s <see cref="PushButton.Pushed"/>-Property
    /// </summary>
    public bool Pushed { get; private set; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pushed">The <see cref="PushButton"/>'s push state</param>
    public PushedChangedEventArgs(bool pushed)
    {
        Pushed = pushed;
    }
}

/// <summary>
/// A simple push button
/// </summary>
/// <remarks>
/// Provides a <see cref="PushButton.Pushed"/>-Property and a corresponding event if the pressed-state changes
/// </remarks>
public class PushButton : ContentControl
{
    #region Dependency properties
    /// <summary>
    /// The key is private, so only this class can write Pushed; everyone else can only read it.
    /// </summary>
    private static readonly DependencyPropertyKey _keyPushed;

    public static readonly DependencyProperty PushedProperty;
    public static readonly DependencyProperty InscriptionProperty;
    public static readonly DependencyProperty IsLitProperty;
    #endregion

    #region Events
    /// <summary>
    /// Event that is raised when the pressed-state of the BTN has changed
    /// </summary>
    public event PushedChangedEventHandler PushedChanged;
    #endregion

    #region Computed Properties
    /// <summary>
    /// Returns wether button is pressed or not
    /// </summary>
    public bool Pushed
    {
        get { return (bool)GetValue(PushedProperty); }
        private set { SetValue(_keyPushed, value); }
    }

    public string Inscription
    {
        get { return (string)GetValue(InscriptionProperty); }
        set { SetValue(InscriptionProperty, value); }
    }

    /// <summary>
    /// Whether to light a lamp near the button
    /// </summary>
    public bool IsLit
    {
        get { return (bool)GetValue(IsLitProperty); }
        set { SetValue(IsLitProperty, value); }
    }
    #endregion

    #region Construction and Initialization
    static PushButton()
    {
        _keyPushed = DependencyProperty.RegisterReadOnly(nameof(Pushed), typeof(bool),
            typeof(PushButton), new PropertyMetadata(false));
        PushedProperty = _keyPushed.DependencyProperty;

        InscriptionProperty = DependencyProperty.Register(nameof(Inscription), typeof(string), typeof(PushButton), new PropertyMetadata(null));
        // Defaults to false; nothing in this class changes it, the owner of the button decides.
        IsLitProperty = DependencyProperty.Register(nameof(IsLit), typeof(bool), typeof(PushButton),
            new PropertyMetadata(false));

        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(PushButton), new FrameworkPropertyMetadata(typeof(PushButton)));
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public PushButton()
    {
        // Subscribe events
        MouseLeftButtonDown += PushButton_MouseLeftButtonDown;
        // Only the left mouse button is handled.
        MouseLeftButtonUp += PushButton_MouseLeftButtonUp;
    }
    #endregion

    #region Event Invocations

    protected virtual void OnPushedChanged(bool pushed)
    {
        // Raised on every press and every release, even if Pushed already had that value, e.g. a
        // release without a preceding press on this button.
        PushedChanged?.Invoke(this, new PushedChangedEventArgs(pushed));
    }
    #endregion

    #region Event Handlers
    private void PushButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // The property is updated before the event, so handlers reading Pushed see the new state.
        ReleaseMouseCapture();
        Pushed = false;
        OnPushedChanged(false);
    }

    /// <summary>
    /// Event handler for MouseLeftButtonDown
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">EventArgs of the event</param>
    private void PushButton_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // The capture brings the release here also when the pointer has left the button.
        CaptureMouse();
        Pushed = true;
        OnPushedChanged(true);
    }
    #endregion
}
