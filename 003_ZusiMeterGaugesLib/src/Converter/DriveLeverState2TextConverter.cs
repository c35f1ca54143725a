/*
 * Turns the drive lever state in the first bound value into the German label shown on the display;
 * any further bound values are ignored.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Converter;
public class DriveLeverState2TextConverter : IMultiValueConverter
{
     public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
     {
          // The first value must be a boxed DriveLeverState for the cast to succeed; any state not
          // listed here gives null.
          return (DriveLeverState)values[ 0 ] switch
                 {
                          DriveLeverState.Brake => "Bremsen",
                          DriveLeverState.Drive => "Fahren",
                          DriveLeverState.EmergencyBrake => "Schnellbremsung",
                          DriveLeverState.SettingMaximum => "höchste Schaltstufe",
                          DriveLeverState.SettingNeutral => "Schaltstufe neutral",
                          _ => null
                 };
     }

     public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
     {
          throw new NotImplementedException();
     }
}
