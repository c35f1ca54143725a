using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Utils;
using Math = System.Math;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// A switch that slides to confront the user with the chosen notch
/// </summary>
/// <remarks>
/// If the left button of the switch is pressed it slides to the left and the notch on the left side of the current one is chosen. Right button behaves accordingly.
/// </remarks>
public class SlideSwitch : Control
{
    #region Dependency properties
    public static readonly DependencyProperty LabelPlacementProperty;
    public static readonly DependencyProperty LabelsProperty;
    public static readonly DependencyProperty NotchPosProperty;
    public static readonly DependencyProperty NotchesProperty;
    public static readonly DependencyProperty SelectedNotchProperty;
    #endregion

    #region Event Handling
    /// <summary>
    /// Event that is raised when the selected notch value has changed
    /// </summary>
    public event SelectedNotchEventHandler SelectedNotchChanged;
    #endregion

    #region Computed Properties
    /// <summary>
    /// Position of labels above or below the switch
    /// </summary>
    [Category("Switch")]
    public LabelPlacement LabelPlacement
    {
        get { return (LabelPlacement)GetValue(LabelPlacementProperty); }
        set { SetValue(LabelPlacementProperty, value); }
    }

    /// <summary>
    /// Labels for the specific notches
    /// </summary>
    [Category("Switch")]
    public ObservableCollection<string> Labels
    {
        get { return (ObservableCollection<string>)GetValue(LabelsProperty); }
        set { SetValue(LabelsProperty, value); }
    }

    /// <summary>
    /// Position of the switch
    /// </summary>
    [Browsable(false)]
    public double NotchPos
    {
        get { return (double)GetValue(NotchPosProperty); }
        set { SetValue(NotchPosProperty, value); }
    }

    /// <summary>
    /// All possible notches of the switch (calculated by the control, not by user!)
    /// </summary>
    [Category("Switch")]
    public ObservableCollection<double> Notches
    {
        get { return (ObservableCollection<double>)GetValue(NotchesProperty); }
        set { SetValue(NotchesProperty, value); }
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

    #region Construction and Initialization
    static SlideSwitch()
    {
        LabelPlacementProperty = DependencyProperty.Register(nameof(LabelPlacement), typeof(LabelPlacement),
            typeof(SlideSwitch), new FrameworkPropertyMetadata(LabelPlacement.Top,
                FrameworkPropertyMetadataOptions.AffectsRender));
        LabelsProperty = DependencyProperty.Register(nameof(Labels), typeof(ObservableCollection<string>),
            typeof(SlideSwitch),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        NotchPosProperty = DependencyProperty.Register(nameof(NotchPos), typeof(double), typeof(SlideSwitch),
            new PropertyMetadata(0.0));
        NotchesProperty = DependencyProperty.Register(nameof(Notches), typeof(ObservableCollection<double>),
            typeof(SlideSwitch),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        SelectedNotchProperty = DependencyProperty.Register(nameof(SelectedNotch), typeof(uint),
            typeof(SlideSwitch),
            new FrameworkPropertyMetadata(0u, FrameworkPropertyMetadataOptions.AffectsRender,
                OnSelectedNotchChanged));

        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SlideSwitch),
            new FrameworkPropertyMetadata(typeof(SlideSwitch)));
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public SlideSwitch()
    {
        // We need to initialize collection properties in the constructor
        // so that they are considered as dependency properties and we can bind to them,
        // as described here: http://stackoverflow.com/questions/3498698/binding-to-observablecollection
        var notches = new ObservableCollection<double>();

        // The same with the labels
        var labels = new ObservableCollection<string>();

        // Dynamically recalculate notch positions if a notch is added or removed
        notches.CollectionChanged += Notches_CollectionChanged;

        // Recalculate label positions dynamically if labels are added, changed or removed and re-render
        labels.CollectionChanged += Labels_CollectionChanged;

        // Set per instance so every switch has its own collections instead of sharing one default
        // object. The change handlers are attached only to these two instances; a collection
        // assigned later through the property setter is not observed.
        SetValue(NotchesProperty, notches);
        SetValue(LabelsProperty, labels);

        MouseLeftButtonDown += SlideSwitch_MouseLeftButtonDown;
        MouseRightButtonDown += SlideSwitch_MouseRightButtonDown;
        // Notch positions depend on the width, so they are recomputed on every resize.
        SizeChanged += (s, e) => RecalcNotches();
    }
    #endregion

    #region Event Handling
    /// <summary>
    /// Eventhandler for if the label collection changes
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">EventArgs of the event</param>
    private void Labels_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Any label change rebuilds the notches, since there is one notch per label.
        RecalcNotches();
    }

    /// <summary>
    /// Eventhandler for if the notches collection changes
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">EventArgs of the event</param>
    private void Notches_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // This should be enough to visually trigger the update,
        // since this always happens within a recalculation of the notches
        OnSelectedNotchChanged(SelectedNotch);
    }
    #endregion

    #region Visual Tree Handling
    /// <summary>
    /// Renders the labels of the notches
    /// </summary>
    protected override void OnRender(DrawingContext dc)
    {
        if (Labels == null || Labels.Count == 0)
            return;

        var typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);

        // Labels are spread from x 12 to ActualWidth - 10; e.g. width 222 with three labels gives
        // a step of 100 and centres at 12, 112 and 212. A single label uses the divisor 1.
        double step = (ActualWidth - 22) / Math.Max(1, Labels.Count - 1);
        // Top draws the labels from the top edge, every other value from the vertical middle.
        double y = (LabelPlacement == LabelPlacement.Top) ? 0 : ActualHeight * 0.5;
        double x = 12;

        for (int i = 0; i < Labels.Count; i++)
        {
            var formattedText = new FormattedText(
                Labels[i],
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                typeface,
                FontSize,
                Foreground,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
            dc.DrawText(formattedText, new Point(Math.Round(x - (formattedText.Width * 0.5)), y));
            x += step;
        }
    }
    #endregion

    #region DP callbacks
    private static void OnSelectedNotchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as SlideSwitch).OnSelectedNotchChanged((uint)e.NewValue);
    }
    #endregion

    #region Miscellaneous Methods
    private void OnSelectedNotchChanged(uint value)
    {
        double pos = 0;
        if (Notches.Count > 0)
        {
            // The modulo keeps any index inside the list; e.g. SelectedNotch 4 with three notches
            // shows notch 1. With no notches the position is 0.
            pos = Notches[(int)value % Notches.Count];
        }

        NotchPos = pos;

        // Raised on every rebuild and for each notch cleared or added, not only when the index
        // changes, and with the index before the modulo.
        SelectedNotchChanged?.Invoke(this, new SelectedNotchEventArgs((int)value));
    }
    #endregion

    #region Mouse event handling
    /// <summary>
    /// Event Handler for RightButtonDown
    /// </summary>
    private void SlideSwitch_MouseRightButtonDown(object? sender, MouseButtonEventArgs e)
    {
        RightButtonDown();
        AppHelper.BringZusiToFront();
        // Handled so the click does not reach parent elements.
        e.Handled = true;
    }

    /// <summary>
    /// Internal method to handle the selectedPos if a specific input/mouse event occurs
    /// </summary>
    protected virtual void RightButtonDown()
    {
        if (Notches.Count > 0)
        {
            // Computed as int and bounds-checked before converting back; at the last notch a
            // further click does nothing, there is no wrap-around.
            int newValue = (int)SelectedNotch + 1;
            if (newValue < Notches.Count)
            {
                SelectedNotch = (uint)newValue;
            }
        }
    }

    /// <summary>
    /// Event Handler for LeftButtonDown
    /// </summary>
    private void SlideSwitch_MouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
    {
        LeftButtonDown();
        AppHelper.BringZusiToFront();
        e.Handled = true;
    }

    /// <summary>
    /// Internal method to handle the selectedPos if a specific input/mouse event occurs
    /// </summary>
    protected virtual void LeftButtonDown()
    {
        if (Notches.Count > 0)
        {
            // At index 0 the result is -1 and the switch stays put; computing in uint would wrap
            // to a huge value instead.
            int newValue = (int)SelectedNotch - 1;
            if (newValue >= 0)
            {
                SelectedNotch = (uint)newValue;
            }
        }
    }
    #endregion

    #region Other methods
    /// <summary>
    /// Recalculate the notch positions
    /// </summary>
    private void RecalcNotches()
    {
        // Clearing first keeps the list from growing on repeated resizes; with no usable width or
        // no labels it stays empty.
        Notches.Clear();
        var w = ActualWidth - 2;
        if (w > 0 && Labels.Count > 0)
        {
            var nCount = Labels.Count;

            for (int i = 0; i < nCount - 1; ++i)
            {
                // The notches are spread evenly up to the last at w - 20, under the labels; e.g.
                // width 202 and three labels give w 200 and positions 0, 90 and 180.
                Notches.Add(i * (w - 20) / (nCount - 1));
            }

            Notches.Add(w - 20);
        }

        // Run once more after the rebuild so NotchPos matches the new list.
        OnSelectedNotchChanged(SelectedNotch);
    }
    #endregion
}
