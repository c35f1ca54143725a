/*
 * Base class for digital compound gauges. It adds a GaugeStyle property taken from a shared
 * resource, plus push-button handlers that toggle IsSteuerwagen or cycle SelectedVariant and then
 * call AppHelper.BringZusiToFront.
 */
using System.Windows;
using ZusiMeterGaugesLib.Common;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Utils;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    public class DigitalGaugeControlBase : GaugeControlBase
    {
        #region Properties
        public static readonly DependencyProperty GaugeStyleProperty = DependencyProperty.Register("GaugeStyle", typeof(Style), typeof(DigitalGaugeControlBase));

        public Style GaugeStyle
        {
            get => (Style)GetValue(GaugeStyleProperty);
            set => SetValue(GaugeStyleProperty, value);
        }
        #endregion Properties

        public DigitalGaugeControlBase()
        {
            // The device binds its Style to GaugeStyle, which defaults to the digital read-out.
            SetResourceReference(GaugeStyleProperty, Styles.DigitalTextGaugeStyleKey);
        }

        #region Private Methods
        protected void PB_Steuerwagen_PushedChanged(object sender, PushedChangedEventArgs e)
        {
            if (e.Pushed)
            {
                // Toggles only on the press, not on the release.
                IsSteuerwagen = !IsSteuerwagen;
                AppHelper.BringZusiToFront();
            }
        }

        protected void PB_Variants_PushedChanged(object sender, PushedChangedEventArgs e)
        {
            if (e.Pushed)
            {
                uint variantsCount = CountVariants;
                // A zero count is skipped, because modulo by zero would throw; with 3 variants and
                // 2 selected, (2+1) % 3 wraps to 0.
                if (variantsCount != 0)
                    SelectedVariant = (SelectedVariant + 1) % variantsCount;

                AppHelper.BringZusiToFront();
            }
        }
        #endregion Private Methods
    }
}
