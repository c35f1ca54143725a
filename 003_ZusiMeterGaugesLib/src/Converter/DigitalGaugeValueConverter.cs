/*
 * Formats a reading as text after dividing it by a scale divisor, with the number of decimals
 * taken from a second binding.
 */
using System;
using System.Windows.Data;

namespace ZusiMeterGaugesLib.Converter;
public class DigitalGaugeValueConverter : IMultiValueConverter
{
     public object Convert( object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          if ( !( values.Length == 3 && values[ 0 ] is double dblValue && !double.IsNaN( dblValue ) && values[ 1 ] is uint decimals && values[ 2 ] is double divisor ) )
               return string.Empty;

          dblValue /= divisor;
          // With zero decimals the value is rounded to even, so 2.5 gives "2"; otherwise the N
          // format adds group separators in the current culture, not the culture argument.
          return decimals == 0 ? $@"{(int) Math.Round( dblValue )}" : dblValue.ToString( $@"N{decimals}" );
     }

     public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture )
     {
          throw new NotImplementedException();
     }
}
