/*
 * Multiplies a double by a factor passed as the converter parameter; a value of 40 with parameter
 * "0.25" gives 10.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Solnetro;

namespace ZusiMeterGaugesLib.Converter;
[ValueConversion( typeof( double ), typeof( double ) )]
public class CornerRadiusConverter : IValueConverter
{
     public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
     {
          if ( value is not double d )
          {
               return 0.0;
          }

          // A missing parameter leaves the factor at 0, so the result is 0; a string parameter is
          // parsed with a fixed culture, and a failed parse also sets the factor to 0.
          double factor = parameter as double? ?? 0;
          if ( parameter is string s )
          {
               if ( !string.IsNullOrEmpty( s ) )
               {
                    double.TryParse( s, NumberStyles.Float, Cultures.EnUS, out factor );
               }
          }

          return d * factor;
     }

     public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
     {
          throw new NotImplementedException();
     }
}
