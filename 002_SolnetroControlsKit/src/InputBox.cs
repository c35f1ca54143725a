/*
 * Extends the standard text box with four extra properties: a tooltip text for a button, a corner
 * radius, a pressed state for the button, and a unit text. No code in this class reads or changes
 * these values. They only hold what is set from outside or through bindings. The static
 * constructor links the control to its own default style, so the look built on these properties
 * comes from that style and not from TextBox.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Solnetro.ControlsKit
{
    /// <summary>
    /// All normal text-box behavior, such as text, selection and input, is inherited unchanged.
    /// Only the four dependency properties below are new.
    /// </summary>
    public class InputBox : TextBox
    {
        //---------------------------------------------------------------------------------------
        // Properties:
        //---------------------------------------------------------------------------------------
        #region Properties

        #region ButtonToolTip
        /// <summary>
        /// Identifies the ButtonToolTip dependency property.
        /// </summary>
        public static readonly DependencyProperty ButtonToolTipProperty =
            DependencyProperty.Register("ButtonToolTip", typeof(string), typeof(InputBox), new PropertyMetadata(null));

        /// <summary>
        /// Erhält oder setzt den Tool-Tip des Buttons ab.
        /// </summary>
        [Category("Allgemein")]
        public string ButtonToolTip
        {
            // Defaults to null, which means no button tooltip text.
            get { return (string)GetValue(ButtonToolTipProperty); }
            set { SetValue(ButtonToolTipProperty, value); }
        }
        #endregion ButtonToolTip

        #region CornerRadius
        /// <summary>
        /// Identifies the CornerRadius dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
        DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(InputBox), new PropertyMetadata(default(CornerRadius)));

        /// <summary>
        /// Erhält oder setzt den Grad der Rundung der Ecken.
        /// </summary>
        [Category("Darstellung")]
        public CornerRadius CornerRadius
        {
            // No code here uses this value. It only carries what is set through XAML or bindings.
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        #endregion CornerRadius

        #region IsButtonDown
        /// <summary>
        /// Identifies the IsButtonDown dependency property.
        /// </summary>
        public static readonly DependencyProperty IsButtonDownProperty =
            DependencyProperty.Register("IsButtonDown", typeof(bool), typeof(InputBox), new PropertyMetadata(false));

        /// <summary>
        /// Erhält oder setzt ob der Button gedrückt ist.
        /// </summary>
        [Category("Allgemein")]
        public bool IsButtonDown
        {
            // Defaults to false. Nothing in this class sets it, so it changes only when set from
            // outside or through a binding.
            get { return (bool)GetValue(IsButtonDownProperty); }
            set { SetValue(IsButtonDownProperty, value); }
        }
        #endregion IsButtonDown

        #region UnitString
        /// <summary>
        /// Identifies the UnitString dependency property.
        /// </summary>
        public static readonly DependencyProperty UnitStringProperty =
            DependencyProperty.Register("UnitString", typeof(string), typeof(InputBox), new PropertyMetadata(null));

        /// <summary>
        /// Erhält oder setzt den Unit-String ab.
        /// </summary>
        [Category("Allgemein")]
        public string UnitString
        {
            // Defaults to null, which means no unit text.
            get { return (string)GetValue(UnitStringProperty); }
            set { SetValue(UnitStringProperty, value); }
        }
        #endregion UnitString

        #endregion Properties

        //---------------------------------------------------------------------------------------
        // Constructors:
        //---------------------------------------------------------------------------------------
        #region Constructors
        /// <summary>
        /// Initializes the <see cref="InputBox"/> class.
        /// </summary>
        static InputBox()
        {
            // Without this, WPF would apply the TextBox style. With it, the style keyed by
            // InputBox is looked up instead.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InputBox),
                new FrameworkPropertyMetadata(typeof(InputBox)));
        }
        #endregion Constructors
    }
}
