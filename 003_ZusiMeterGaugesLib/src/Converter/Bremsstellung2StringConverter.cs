/*
 * Shows a Bremsstellung value as a short label taken from a fixed table indexed by the enum's
 * numeric value, and turns such a label back into the enum.
 */
using System;
using System.Windows.Data;
using ZusiKlassenLib.Vehicle;

namespace ZusiMeterGaugesLib.Converter;

[ValueConversion( typeof( Bremsstellung ), typeof( string ) )]
public class Bremsstellung2StringConverter: IValueConverter
{
     /// <summary>
     /// The position in this table is the enum value, so index 3 "P+Mg" converts back to
     /// (Bremsstellung)3 and the order must match the enum.
     /// </summary>
     private static readonly string[] _strings = ["---", "G", "P", "P+Mg", "R", "R+Mg"];

     public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          return value is Bremsstellung b ? _strings[ (int) b ] : _strings[ 0 ];
     }

     public object ConvertBack( object value, Type  targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          if ( value is string s )
          {
               for ( int i = 0; i < _strings.Length; i++ )
               {
                    if ( String.Compare( _strings[ i ], s ) == 0 )
                    {
                         return (Bremsstellung) i;
                    }
               }
          }

          // Input that is not a string, or that matches no entry, yields the enum's default value.
          return default( Bremsstellung );
     }
}
