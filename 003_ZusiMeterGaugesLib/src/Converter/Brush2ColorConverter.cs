/*
 * Exposes the color of a solid brush for bindings that need a Color, and wraps a Color in a new
 * SolidColorBrush on the way back.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace ZusiMeterGaugesLib.Converter;
[ValueConversion( typeof( SolidColorBrush ), typeof( Color ) )]
public class Brush2ColorConverter: IValueConverter
{
     public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          // Other brush types and null give Transparent.
          return value is SolidColorBrush brush ? brush.Color : Colors.Transparent;
     }

     public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          return value is Color color ? new SolidColorBrush( color ) : null;
     }
}
