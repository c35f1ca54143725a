/*
 * Turns a MeasuringUnit value into the unit text shown on a gauge. It works one way only, so it
 * suits OneWay bindings.
 */
using System;
using System.Windows.Data;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Converter;

[ValueConversion( typeof( MeasuringUnit ), typeof( string ) )]
public class MeasuringUnit2String: IValueConverter
{
     public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          // The constant patterns match only boxed MeasuringUnit values, so None, null, a plain
          // int or any other object falls to the discard and yields an empty string.
          return value switch
          {
               MeasuringUnit.Beschleunigung => "m/s^2^",
               MeasuringUnit.Drehbeschleunigung => "rad/s^2^",
               MeasuringUnit.Current => "A",
               MeasuringUnit.Currentx1000 => "kA",
               MeasuringUnit.Kraft => "N",
               MeasuringUnit.Kraftx100 => "N x 100",
               MeasuringUnit.Kraftx1000 => "kN",
               MeasuringUnit.Drehzahl => "min^-1^",
               MeasuringUnit.Drehzahlx100 => "min^-1^ x 100",
               MeasuringUnit.Voltage => "V",
               MeasuringUnit.Voltagex1000 => "kV",
               _ => string.Empty
          };
     }

     public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
     {
          // A TwoWay binding that writes back through this converter ends in this exception.
          throw new NotImplementedException();
     }
}
