/*
 * An OperatorControl with a Volume setting. Any change to Volume calls OnDirty. On load it applies
 * the layout template attached to it before the base load step runs.
 */
using System.Windows;

using ZusiFahrpultLib;
using ZusiMeterGaugesLib.GaugeTemplates;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.TheRailRunner
{
    public class RailRunner : OperatorControl
    {
        /// <summary>
        /// The callback runs on every change of Volume, including ones made while a template is
        /// applied.
        /// </summary>
        public static readonly DependencyProperty VolumeProperty = DependencyProperty.Register(
            nameof(Volume), typeof(double), typeof(RailRunner), new PropertyMetadata(0.5, (d, e) => ((RailRunner)d).OnDirty()));

        static RailRunner()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RailRunner), new FrameworkPropertyMetadata(typeof(RailRunner)));
        }

        [System.ComponentModel.Category("Instrument")]
        public double Volume
        {
            get { return (double)GetValue(VolumeProperty); }
            set { SetValue(VolumeProperty, value); }
        }

        public override ZFtdID FtdID { get; set; }

        public override void DidLoad()
        {
            // The null check skips this step when no template is attached to this control.
            GaugeTemplateBase.GetGaugeTemplate(this)?.ApplyTemplate(this);
            base.DidLoad();
        }
    }
}
