/*
 * Maps an indicator number to the brush of that indicator by its position in a fixed table, with
 * Transparent for Off and for anything out of range.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace ZusiMeterGaugesLib.Converter;

[ValueConversion( typeof( int ), typeof( Brush ) )]
public class NumToIndicatorColorConverter: IValueConverter
{
     /// <summary>
     /// Indexed by IndicatorType: Off, TrackMaxSpeed, AFBTargetSpeed, OrigIndikator.
     /// </summary>
     private static readonly Brush[] _brushes = { Brushes.Transparent, Brushes.Red, Brushes.Yellow, Brushes.Orange };

     public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          // Only a boxed int in 0..3 picks a table brush: 2 gives Yellow, while -1, 4, null or a
          // boxed IndicatorType (not an int) all give Transparent.
          return value is int i && i >= 0 && i < _brushes.Length ? _brushes[ i ] : Brushes.Transparent;
     }

     public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          throw new NotImplementedException();
     }
}
