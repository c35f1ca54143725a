/*
 * Picks the fill brush of a control lamp from its color enum, using brushes looked up once from
 * the application resources by the keys in GaugeColors.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using ZusiMeterGaugesLib.Common;
using ZusiMeterGaugesLib.Enumerations;

namespace ZusiMeterGaugesLib.Converter;

[ValueConversion( typeof( ControlLampColor ), typeof( Brush ) )]
public class ControlLampColor2BrushConverter: IValueConverter
{
     /// <summary>
     /// Filled once when the type is first used; the array order must match the enum's numeric
     /// values, so index 0 holds the red lamp brush. An entry is null when its resource is not
     /// found or is not a Brush.
     /// </summary>
     private static readonly Brush[] _brushes = new[]
                                                  {
                                                       Application.Current.TryFindResource( GaugeColors.ControlLamp_RedBrushKey ) as Brush,
                                                       Application.Current.TryFindResource( GaugeColors.ControlLamp_YellowBrushKey ) as Brush,
                                                       Application.Current.TryFindResource( GaugeColors.ControlLamp_GreenBrushKey ) as Brush,
                                                       Application.Current.TryFindResource( GaugeColors.ControlLamp_BlueBrushKey ) as Brush,
                                                       Application.Current.TryFindResource( GaugeColors.ControlLamp_WhiteBrushKey ) as Brush
                                                  };

     private static readonly Brush _brushOff = Application.Current.TryFindResource( GaugeColors.ControlLamp_BkgndOffBrushKey ) as Brush;

     public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
     {
          // Values outside the array range, or values of another type, show the off background,
          // for example (ControlLampColor)5 with five brushes.
          if ( value is ControlLampColor color && (int) color >= 0 && (int) color < _brushes.Length )
          {
               return _brushes[ (int) color ];
          }
     
          return _brushOff;
     }

     public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
     {
          throw new NotImplementedException();
     }
}
