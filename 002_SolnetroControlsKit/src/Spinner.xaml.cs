/*
 * The code behind for a loading indicator defined in XAML. It holds two bindable values, the
 * indicator size (default 60) and a caption text (default empty string), and loads the XAML layout
 * when created.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solnetro.ControlsKit
{
    /// <summary>
    /// Interaction logic for Spinner.xaml
    /// </summary>
    public partial class Spinner : UserControl
    {
        /// <summary>
        /// Only stores the size value. No code in this class reads it.
        /// </summary>
        public static readonly DependencyProperty SpinnerSizeProperty =
            DependencyProperty.Register("SpinnerSize", typeof(double), typeof(Spinner), new PropertyMetadata(60.0));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Spinner), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Erhält oder setzt die Größe 
        /// </summary>
        public double SpinnerSize
        {
            get { return (double)GetValue(SpinnerSizeProperty); }
            set { SetValue(SpinnerSizeProperty, value); }
        }

        /// <summary>
        /// Erhält oder setzt den Text unter dem Spinner 
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// InitializeComponent loads and connects the layout from Spinner.xaml. Without it the
        /// control would have no content.
        /// </summary>
        public Spinner()
        {
            this.InitializeComponent();
        }
    }
}
