using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZusiMeterGaugesLib.Utils;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// A knob that turns to the chosen notch
/// </summary>
public class Knob : Control
{
    #region Dependency properties
    public static readonly DependencyProperty NotchesProperty;
    public static readonly DependencyProperty NotchPosProperty;
    public static readonly DependencyProperty SelectedNotchProperty;
    #endregion

    #region Events
    /// <summary>
    /// Event that is raised when the selected notch has changed
    /// </summary>
    public event SelectedNotchEventHandler SelectedNotchChanged;
    #endregion

    #region Computed properties
    /// <summary>
    /// The notches of the knob; their Position is the angle of the knob in degrees
    /// </summary>
    [Category("Switch")]
    public ObservableCollection<Notch> Notches
    {
        get { return (ObservableCollection<Notch>)GetValue(NotchesProperty); }
        set { SetValue(NotchesProperty, value); }
    }

    /// <summary>
    /// Angle of the selected notch
    /// </summary>
    [Browsable(false)]
    public double NotchPos
    {
        get { return (double)GetValue(NotchPosProperty); }
        set { SetValue(NotchPosProperty, value); }
    }

    /// <summary>
    /// Index of the currently selected notch in <see cref="Notches"/>
    /// </summary>
    [Category("Switch")]
    public uint SelectedNotch
    {
        get { return (uint)GetValue(SelectedNotchProperty); }
        set { SetValue(SelectedNotchProperty, value); }
    }
    #endregion

    #region Construction and initialization
    static Knob()
    {
        NotchesProperty = DependencyProperty.Register(nameof(Notches), typeof(ObservableCollection<Notch>), typeof(Knob),
            new PropertyMetadata(null));
        NotchPosProperty = DependencyProperty.Register(nameof(NotchPos), typeof(double), typeof(Knob),
            new PropertyMetadata(0.0));
        SelectedNotchProperty = DependencyProperty.Register(nameof(SelectedNotch), typeof(uint), typeof(Knob),
            new PropertyMetadata(0u, OnSelectedNotchChanged));

        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(Knob), new FrameworkPropertyMetadata(typeof(Knob)));
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public Knob()
    {
        // Set per instance, so notches added in XAML or by a subclass belong to this knob only
        var notches = new ObservableCollection<Notch>();
        notches.CollectionChanged += Notches_CollectionChanged;
        SetValue(NotchesProperty, notches);

        MouseLeftButtonDown += Knob_MouseLeftButtonDown;
        MouseRightButtonDown += Knob_MouseRightButtonDown;
    }
    #endregion

    #region Event handling
    private void Notches_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateNotchPos();
    }

    private static void OnSelectedNotchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var knob = d as Knob;
        knob.UpdateNotchPos();
        knob.SelectedNotchChanged?.Invoke(knob, new SelectedNotchEventArgs((int)(uint)e.NewValue));
    }

    private void Knob_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        LeftButtonDown();
        AppHelper.BringZusiToFront();
        e.Handled = true;
    }

    private void Knob_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        RightButtonDown();
        AppHelper.BringZusiToFront();
        e.Handled = true;
    }
    #endregion

    #region Other methods
    /// <summary>
    /// Turns the knob to the previous notch; at the first notch it stays
    /// </summary>
    protected virtual void LeftButtonDown()
    {
        if (SelectedNotch > 0)
        {
            SelectedNotch--;
        }
    }

    /// <summary>
    /// Turns the knob to the next notch; at the last notch it stays
    /// </summary>
    protected virtual void RightButtonDown()
    {
        if (SelectedNotch + 1 < Notches.Count)
        {
            SelectedNotch++;
        }
    }

    private void UpdateNotchPos()
    {
        NotchPos = SelectedNotch < Notches.Count ? Notches[(int)SelectedNotch].Position : 0.0;
    }
    #endregion
}
