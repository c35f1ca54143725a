/*
 * A toggle button drawn as an on/off switch. When the checked state or the OffIsLeft setting
 * changes, the content alignment moves to the side of the current state. Each of the two change
 * handlers applies the same rule from both values: when OffIsLeft is true, checked gives Right and
 * unchecked gives Left, and when it is false the two are swapped. The on text, off text and
 * operator brush are only stored here, for the style to use.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Solnetro.ControlsKit
{
    public class OptionButton : ToggleButton
    {
        /// <summary>
        /// Defaults to true. Its change callback places the content again at once for the current
        /// checked state.
        /// </summary>
        public static readonly DependencyProperty OffIsLeftProperty =
            DependencyProperty.Register("OffIsLeft", typeof(bool), typeof(OptionButton),
                                        new PropertyMetadata(true, OnOffIsLeftChanged));

        public static readonly DependencyProperty OffTextProperty =
            DependencyProperty.Register("OffText", typeof(string), typeof(OptionButton),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Defaults to "Ein", while OffText defaults to null.
        /// </summary>
        public static readonly DependencyProperty OnTextProperty =
            DependencyProperty.Register("OnText", typeof(string), typeof(OptionButton),
                                        new PropertyMetadata("Ein"));

        /// <summary>
        /// No code in this class reads this value. It only holds the brush set from outside.
        /// </summary>
        public static readonly DependencyProperty OperatorBrushProperty =
            DependencyProperty.Register("OperatorBrush", typeof(Brush), typeof(OptionButton),
                                        new PropertyMetadata(Brushes.AntiqueWhite));

        /// <summary>
        /// Erhält oder setzt ob die Option "Aus" auf der linken Seite liegt.
        /// </summary>
        [Category("OptionButton")]
        public bool OffIsLeft
        {
            get { return (bool)GetValue(OffIsLeftProperty); }
            set { SetValue(OffIsLeftProperty, value); }
        }

        [Category("OptionButton")]
        public string OffText
        {
            get { return (string)GetValue(OffTextProperty); }
            set { SetValue(OffTextProperty, value); }
        }

        [Category("OptionButton")]
        public string OnText
        {
            get { return (string)GetValue(OnTextProperty); }
            set { SetValue(OnTextProperty, value); }
        }

        public Brush OperatorBrush
        {
            get { return (Brush)GetValue(OperatorBrushProperty); }
            set { SetValue(OperatorBrushProperty, value); }
        }

        static OptionButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionButton),
                new FrameworkPropertyMetadata(typeof(OptionButton)));

            // Adds this class's callback to IsChecked. WPF merges the callback with the one from
            // ToggleButton's own metadata, so both run.
            IsCheckedProperty.OverrideMetadata(typeof(OptionButton),
                                               new FrameworkPropertyMetadata(OnIsCheckedChanged));
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OptionButton)?.OnIsCheckedChanged((bool?)e.NewValue);
        }

        /// <summary>
        /// An indeterminate (null) state counts as unchecked through GetValueOrDefault. For
        /// example, with OffIsLeft true, null gives Left.
        /// </summary>
        private void OnIsCheckedChanged(bool? value)
        {
            if (OffIsLeft)
            {
                HorizontalContentAlignment = value.GetValueOrDefault() ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
            else
            {
                HorizontalContentAlignment = value.GetValueOrDefault() ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            }
        }

        private static void OnOffIsLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OptionButton)?.OnOffIsLeftChanged((bool)e.NewValue);
        }

        /// <summary>
        /// Applies the same rule as OnIsCheckedChanged, starting from the new OffIsLeft and the
        /// current IsChecked. Both handlers run only on real changes, so until one of the two
        /// values changes, the alignment is whatever the style sets.
        /// </summary>
        private void OnOffIsLeftChanged(bool value)
        {
            if (value)
            {
                HorizontalContentAlignment = IsChecked.GetValueOrDefault() ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
            else
            {
                HorizontalContentAlignment = IsChecked.GetValueOrDefault() ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            }
        }
    } // class OptionButton
} // namespace Solnetro.ControlsKit
