/*
 * Hides an element for the OrigIndikator indicator type and shows it for every other type; the
 * conversion back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Converter;

[ValueConversion( typeof( IndicatorType ), typeof( Visibility ) )]
public class IndicatorToVisibilityConverter: IValueConverter
{
    public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
	    // The value must be a boxed IndicatorType; any enum member not named here falls to the
	    // default arm and stays visible.
	    return (IndicatorType)value switch
		       {
			       IndicatorType.OrigIndikator => Visibility.Collapsed,
			       _ => Visibility.Visible
		       };
    }

    public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
        throw new NotImplementedException();
    }
}
