/*
 * Control that shows a measuring unit as formatted text. MeasuringUnit2String turns Unit into a
 * string. UpdateContent splits that string into WPF Runs, using '^' to toggle superscript and an
 * apostrophe to toggle subscript, then replaces the inlines of the template's PART_Content
 * TextBlock. Content is rebuilt on Unit changes and again in OnApplyTemplate, because changes made
 * before the template exists are skipped.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZusiMeterGaugesLib.Converter;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Gauges
{
    [TemplatePart(Name = "PART_Content", Type = typeof(TextBlock))]
    public class UnitDisplay : Control
    {
        /// <summary>
        /// Being static, one converter instance is shared by every UnitDisplay.
        /// </summary>
        private static readonly MeasuringUnit2String _mu2s = new();

        /// <summary>
        /// Null until OnApplyTemplate finds PART_Content, and UpdateContent returns early while it
        /// is null.
        /// </summary>
        private TextBlock _content = null;

        public static readonly DependencyProperty OrientationProperty;

        [Category("Darstellung")]
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public static readonly DependencyProperty UnitProperty;

        [Category("Instrument")]
        public MeasuringUnit Unit
        {
            get { return (MeasuringUnit)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public static readonly DependencyProperty TextAlignmentProperty;

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        static UnitDisplay()
        {
            OrientationProperty = DependencyProperty.Register(
                "Orientation", typeof(Orientation), typeof(UnitDisplay),
                new PropertyMetadata(Orientation.Horizontal));

            // With the default None, OnUnitChanged runs only after Unit is set to another value.
            // The first content for the default comes from OnApplyTemplate.
            UnitProperty = DependencyProperty.Register(
                "Unit", typeof(MeasuringUnit), typeof(UnitDisplay),
                new PropertyMetadata(MeasuringUnit.None, OnUnitChanged));

            TextAlignmentProperty = DependencyProperty.Register(
                "TextAlignment", typeof(TextAlignment), typeof(UnitDisplay),
                new FrameworkPropertyMetadata(TextAlignment.Right));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(UnitDisplay),
                new FrameworkPropertyMetadata(typeof(UnitDisplay)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (Template is not null)
            {
                _content = Template.FindName("PART_Content", this) as System.Windows.Controls.TextBlock;

                UpdateContent(Unit);
            }
        }

        private static void OnUnitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as UnitDisplay).OnUnitChanged((MeasuringUnit)e.NewValue);
        }

        private void OnUnitChanged(MeasuringUnit value)
        {
            UpdateContent(value);
        }

        private void UpdateContent(MeasuringUnit value)
        {
            if (_content is null)
                return;

            string input = (string)_mu2s.Convert(value, typeof(string), null, CultureInfo.CurrentCulture);

            List<Run> runs = new List<Run>();
            StringBuilder sb = new StringBuilder();

            bool isSuperScript = false;
            bool isSubScript = false;

            // A marker character closes the current run and flips a flag, and is itself never
            // shown. For example, input m/s^2^ gives a normal run m/s, then a superscript run 2,
            // and the final flush finds nothing left.
            foreach (var ch in input)
            {
                if (ch == '^' || ch == '\'')
                {
                    if (sb.Length > 0)
                    {
                        var run = new Run(sb.ToString());
                        // If both flags are on, superscript wins because it is checked first.
                        if (isSuperScript)
                        {
                            run.Typography.Variants = FontVariants.Superscript;
                        }
                        else if (isSubScript)
                        {
                            run.Typography.Variants = FontVariants.Subscript;
                        }
                        runs.Add(run);
                        sb.Clear();
                    }

                    if (ch == '^') isSuperScript = !isSuperScript;
                    if (ch == '\'') isSubScript = !isSubScript;
                }
                else
                {
                    sb.Append(ch);
                }
            }

            // Text after the last marker is flushed here with the flags still in effect, so an
            // unclosed ^ makes the rest superscript.
            if (sb.Length > 0)
            {
                var run = new Run(sb.ToString());
                if (isSuperScript)
                {
                    run.Typography.Variants = FontVariants.Superscript;
                }
                else if (isSubScript)
                {
                    run.Typography.Variants = FontVariants.Subscript;
                }
                runs.Add(run);
            }

            // Empty input leaves the TextBlock with no inlines, since the old ones are cleared
            // before anything is added.
            _content.Inlines.Clear();
            if (runs.Count > 0) _content.Inlines.AddRange(runs);
        }
    }
}
