/*
 * Casts an indicator type to its numeric uint value and back, so the two directions round-trip;
 * each expects a boxed value of exactly its source type.
 */
using System;
using System.Windows.Data;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Converter;

[ValueConversion( typeof( IndicatorType ), typeof( uint ) )]
public class Indicator2UIntConverter: IValueConverter
{
     public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          return (uint) (IndicatorType) value;
     }

     public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          return (IndicatorType) (uint) value;
     }
}
