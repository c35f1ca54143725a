/*
 * Lets a binding show a path as its bare name, for example "C:\Data\route.xml" becomes "route";
 * only the last extension is removed, so "a.tar.gz" gives "a.tar".
 */
using System;
using System.IO;
using System.Windows.Data;

namespace ZusiMeterGaugesLib.Converter;
/// <summary>
/// ValueConverter that returns only the filename (without extension) of the passed path.
/// </summary>
[ValueConversion( typeof( string ), typeof( string ) )]
public class ExtractFilenameConverter : IValueConverter
{
     public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          // Null, empty or non-string values give null instead of reaching Path.
          return string.IsNullOrEmpty( value as string ) ? null : System.IO.Path.GetFileNameWithoutExtension( value as string );
     }

     public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
     {
          throw new NotImplementedException();
     }
}
