/*
 * Joins three double bindings into an hh:mm:ss string, truncating each toward zero and padding to
 * two digits, so 7.9, 5.0 and 0.4 give "07:05:00".
 */
using System;
using System.Windows.Data;

namespace ZusiMeterGaugesLib.Converter;
public class DigitalChronometerValueConverter: IMultiValueConverter
{
     public object Convert( object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          int hh = (int) (double) values[ 0 ];
          int mm = (int) (double) values[ 1 ];
          int ss = (int) (double) values[ 2 ];

          return $@"{hh:D2}:{mm:D2}:{ss:D2}";
     }

     public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture )
     {
          throw new NotImplementedException();
     }
}
