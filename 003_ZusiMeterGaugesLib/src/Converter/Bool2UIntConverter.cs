/*
 * Maps a bool binding value to the unsigned number 1 or 0 and back, so true becomes 1u and any
 * nonzero uint converts back to true.
 */
using System;
using System.Windows.Data;

namespace ZusiMeterGaugesLib.Converter;

[ValueConversion( typeof( bool ), typeof( uint ) )]
public class Bool2UIntConverter: IValueConverter
{
     public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
     {
          return (uint) ( (bool) value ? 1 : 0 );
     }

     public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
     {
          return (uint) value != 0;
     }
}
