/*
 * Provides a click-operated selector for an IndicatorType. A left click steps the selection down
 * towards Off and a right click steps it up towards AFBTargetSpeed, with no wrap-around. Every
 * change to Indicator moves HandlePos by 19 units per step of the enum's integer value. After
 * either click the Zusi window is brought to the front and the event is marked handled.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Utils;

namespace ZusiMeterGaugesLib.Gauges
{
    public class IndicatorSwitch : Control
    {
        public static readonly DependencyProperty HandlePosProperty;
        public static readonly DependencyProperty IndicatorProperty;
        public static readonly DependencyProperty OrientationProperty;

        [Category("IndicatorSwitch")]
        public double HandlePos
        {
            get { return (double)GetValue(HandlePosProperty); }
            set { SetValue(HandlePosProperty, value); }
        }

        [Category("IndicatorSwitch")]
        public IndicatorType Indicator
        {
            get { return (IndicatorType)GetValue(IndicatorProperty); }
            set { SetValue(IndicatorProperty, value); }
        }

        [Category("Darstellung")]
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        static IndicatorSwitch()
        {
            HandlePosProperty = DependencyProperty.Register("HandlePos", typeof(double), typeof(IndicatorSwitch), new PropertyMetadata(0.0));
            IndicatorProperty = DependencyProperty.Register("Indicator", typeof(IndicatorType), typeof(IndicatorSwitch), new PropertyMetadata(IndicatorType.Off, OnIndicatorChanged));
            OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(IndicatorSwitch), new PropertyMetadata(Orientation.Horizontal));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(IndicatorSwitch), new FrameworkPropertyMetadata(typeof(IndicatorSwitch)));

            // The final true makes these handlers run even when an element inside the control has
            // already handled the click.
            EventManager.RegisterClassHandler(typeof(IndicatorSwitch), UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(MouseLeftButtonDownEventHandler), true);
            EventManager.RegisterClassHandler(typeof(IndicatorSwitch), UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(MouseRightButtonDownEventHandler), true);
        }

        private static void OnIndicatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as IndicatorSwitch).OnIndicatorChanged((IndicatorType)e.NewValue);
        }

        private void OnIndicatorChanged(IndicatorType value)
        {
            // For example, an enum value of 2 places the handle at 38.
            HandlePos = 19.0 * (int)value;
        }

        private static void MouseLeftButtonDownEventHandler(object sender, MouseButtonEventArgs e)
        {
            (sender as IndicatorSwitch).LeftClick();

            AppHelper.BringZusiToFront();
            // Marking the event handled stops it from routing further up the tree.
            e.Handled = true;
        }

        private static void MouseRightButtonDownEventHandler(object sender, MouseButtonEventArgs e)
        {
            (sender as IndicatorSwitch).RightClick();

            AppHelper.BringZusiToFront();
            e.Handled = true;
        }

        private void LeftClick()
        {
            // Off is the lower bound, so a left click at Off does nothing.
            if (Indicator > IndicatorType.Off)
            {
                Indicator -= 1;
            }
        }

        private void RightClick()
        {
            // AFBTargetSpeed is the upper bound, so a right click there does nothing.
            if (Indicator < IndicatorType.AFBTargetSpeed)
            {
                Indicator += 1;
            }
        }
    }
}
