/*
 * Items that are strings get InscriptionTemplate, and any other item goes to the base
 * DataTemplateSelector.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZusiMeterGaugesLib.Common
{
    public class ControlLampDataSelector : DataTemplateSelector
    {
        public DataTemplate InscriptionTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // For strings this returns null while InscriptionTemplate is unset.
            return item is string ? InscriptionTemplate : base.SelectTemplate(item, container);
        }
    }
}
