/*
 * Shows the name of the next scheduled stop and its distance, computed from the timetable received
 * as program data and the covered-track reading received under FtdID. The timetable and the
 * IsGegengleis flag choose which lines count as stops; each track reading, or a change in train
 * length, recomputes the next stop. Value stays positive infinity while no stop is within 1500;
 * the first reading inside that range sends the Morse pattern, which drives IsAlert, and plays a
 * gong. Changing Volume after load plays the gong once as a test, 750 ms after the last change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using ZusiFahrpultLib;
using ZusiKlassenLib;
using ZusiKlassenLib.Buchfahrplan;
using ZusiMeterGaugesLib.Gauges;
using ZusiMeterGaugesLib.Gimmicks;
using static ZusiMeterGaugesLib.Extensions.IntEx;

namespace ZusiMeterGaugesLib.DigitalGauges;
public class DigitalNextStopGauge : Gauge
{
     /// <summary>
     /// Delay in milliseconds between the last volume change and the test gong.
     /// </summary>
     private const int _interval = 750;

     private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(DigitalNextStopGauge));

     private readonly Morse _morse = new();

     private readonly List<FplZeile> _lines = [];

     /// <summary>
     /// All lines of the last received timetable; null until one arrives, which makes UpdateLines
     /// do nothing.
     /// </summary>
     private List<FplZeile> _allLines;

     /// <summary>
     /// Latest covered-track reading, in the same units as each line's Laufweg.
     /// </summary>
     private double _coveredTrack;

     private readonly DispatcherTimer _volTestTimer;

     /// <summary>
     /// False until the control is loaded, so volume values set during initialization neither play
     /// the test gong nor raise VolumeChanged.
     /// </summary>
     private bool _loaded;

     /// <summary>
     /// Matches the mapping in OnVolumeChanged for the default Volume 0.5, because a property's
     /// default value never runs its change callback.
     /// </summary>
     private double _volume = (Math.Exp(0.5) - 1) / (Math.E - 1);

     /// <summary>
     /// Whole gong file read once; stays null when the file is missing or reading fails, which
     /// makes Gong do nothing.
     /// </summary>
     private readonly byte[] _gongBuffer;

     /// <summary>
     /// Halblänge der Zugverbandes.
     /// </summary>
     private double _halfTrainLength;

     public static readonly DependencyProperty IsAlertProperty = DependencyProperty.Register( nameof( IsAlert ),
                                                                                                typeof( bool ),
                                                                                                typeof( DigitalNextStopGauge ),
                                                                                                new PropertyMetadata( default( bool ) ) );

     public static readonly DependencyProperty IsGegengleisProperty = DependencyProperty.Register( nameof( IsGegengleis ),
                                                                                                   typeof( bool ),
                                                                                                   typeof( DigitalNextStopGauge ),
                                                                                                   new PropertyMetadata( false, OnIsGegengleisChanged ) );

     private static readonly DependencyPropertyKey _nextStopKey = DependencyProperty.RegisterReadOnly( nameof( NextStop ),
                                                                                                       typeof( string ),
                                                                                                       typeof( DigitalNextStopGauge ),
                                                                                                       new PropertyMetadata( "Kein Halt" ) );

     public static readonly DependencyProperty NextStopProperty = _nextStopKey.DependencyProperty;

     public static readonly DependencyProperty SetupVolumeProperty = DependencyProperty.Register( nameof( SetupVolume ),
                                                                                                  typeof( bool ),
                                                                                                  typeof( DigitalNextStopGauge ),
                                                                                                  new PropertyMetadata( default( bool ) ) );

     public bool IsAlert
     {
          get => (bool) GetValue( IsAlertProperty );
          set => SetValue( IsAlertProperty, value );
     }

     public bool IsGegengleis
     {
          get => (bool) GetValue( IsGegengleisProperty );
          set => SetValue( IsGegengleisProperty, value );
     }

     public string NextStop
     {
          get => (string) GetValue( NextStopProperty );
          private set => SetValue( _nextStopKey, value );
     }

     [Category( "Instrument" )]
     public bool SetupVolume
     {
          get => (bool) GetValue( SetupVolumeProperty );
          set => SetValue( SetupVolumeProperty, value );
     }

     public static readonly DependencyProperty VolumeProperty = DependencyProperty.Register( nameof( Volume ),
                                                                                            typeof( double ),
                                                                                            typeof( DigitalNextStopGauge ),
                                                                                            new PropertyMetadata( 0.5, OnVolumeChanged ) );

     [Category( "Instrument" )]
     public double Volume
     {
          get => (double) GetValue( VolumeProperty );
          set => SetValue( VolumeProperty, value );
     }

     public event EventHandler VolumeChanged;

     static DigitalNextStopGauge()
     {
          FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata( typeof(DigitalNextStopGauge),
                                                                     new FrameworkPropertyMetadata( typeof(DigitalNextStopGauge) ) );
     }
     
     public DigitalNextStopGauge()
     {
          // Positive infinity means no stop within range; ObtainNextStop alerts only when Value
          // leaves this state.
          Value = double.PositiveInfinity;

          _morse.BpM = 20;
          _morse.AppendText( "cq" );

          // IsAlert follows the Edge property of the Morse object one way, so _morse.Send drives
          // it.
          Binding binding = new( "Edge" )
                            {
                                 Source = _morse,
                                 Mode = BindingMode.OneWay
                            };
          BindingOperations.SetBinding( this, IsAlertProperty, binding );

          const string folderName = "ZusiDisplay\\Rahmenansagen";
          string filename = Zusi.InfrastructureDataPath + folderName + "\\Gong.ogg";
          if ( File.Exists( filename ) )
          {
               try
               {
                    using FileStream fs = new( filename, FileMode.Open, FileAccess.Read, FileShare.Read );
                    _gongBuffer = new byte[ fs.Length ];
                    fs.Read( _gongBuffer, 0, (int) fs.Length );
               }
               catch
               {
               }
          }

          _volTestTimer          =  new DispatcherTimer();
          _volTestTimer.Interval =  new TimeSpan( _interval.MillisecondsToTicks() );
          _volTestTimer.Tick     += VolTestTimer_Tick;

          Loaded += ( _, _ ) => _loaded = true;
     }

     /// <summary>
     /// Train composition is requested so the half train length can be computed.
     /// </summary>
     public override IEnumerable<ZFtdID> GetAdditionalIDs()
     {
          return [ZFtdID.Zugverband_Erster_Triebwagen];
     }

     public override IEnumerable<ZProgID> GetProgIDs()
     {
          return [ZProgID.Buchfahrplan_Daten];
     }

     public override bool SetFtdData( FtdDataReceivedEventArgs e )
     {
          // Composition is handled first so the half length is current before the track reading of
          // the same update is evaluated.
          FtdIdValuePair? idv = e.Values.Cast<FtdIdValuePair>().Where( p => p.ID == ZFtdID.Zugverband_Erster_Triebwagen )
                                 .FirstOrDefault();
          if ( idv is not null )
          {
               EvaluateZugverband( idv.GetValue<Zugverband>() );
          }

          idv = e.Values.Cast<FtdIdValuePair>().Where( p => p.ID == FtdID ).FirstOrDefault();
          if ( idv is not null )
          {
               _coveredTrack = idv.GetValue<double>();
               ObtainNextStop();
               // Returns true only when the update carries this gauge's own FtdID.
               return true;
          }

          return false;
     }

     public override void SetProgData( ProgDataReceivedEventArgs e )
     {
          Buchfahrplan? buchfahrplan = e.Values.Cast<ProgIdValuePair>().Where( p => p.ID == ZProgID.Buchfahrplan_Daten )
                                        .Select( p => p.Value ).FirstOrDefault() as Buchfahrplan;
          if ( buchfahrplan is not null )
          {
               _allLines?.Clear();
               _allLines = buchfahrplan.FplZeilen;

               // Only the filtered lines are rebuilt; the shown stop changes with the next track
               // reading.
               UpdateLines( IsGegengleis );
          }
     }

     /// <summary>
     /// Switching track direction refilters the lines; as with a new timetable, the display follows
     /// with the next reading.
     /// </summary>
     private static void OnIsGegengleisChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
     {
          ( d as DigitalNextStopGauge )?.UpdateLines( (bool) e.NewValue );
     }

     private static void OnVolumeChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
     {
          ( d as DigitalNextStopGauge ).OnVolumeChanged( (double) e.NewValue );
     }

     private void OnVolumeChanged( double value )
     {
          // Maps Volume exponentially: 0 gives 0, 1 gives 1 and 0.5 gives about 0.38.
          _volume = ( Math.Exp( value ) - 1 ) / ( Math.E - 1 );
          if ( _loaded == false ) return;

          // Restarting the timer on every change means a slider drag plays one gong, 750 ms after
          // it stops.
          _volTestTimer.Stop();
          _volTestTimer.Start();

          VolumeChanged?.Invoke( this, EventArgs.Empty );
          OnDirty();
     }

     private void VolTestTimer_Tick( object sender, EventArgs e )
     {
          // Stopping makes the timer one-shot until the next volume change.
          _volTestTimer.Stop();
          Gong();
     }

     private void EvaluateZugverband( Zugverband zug )
     {
          // Half the summed vehicle lengths, e.g. vehicles of 25 and 20 give 22.5; an unchanged
          // value skips the recomputation.
          float halfLength = zug.Fahrzeuge.Sum( fahrzeug => fahrzeug.Length ) / 2f;
          if ( halfLength == _halfTrainLength ) return;
          
          _halfTrainLength = halfLength;
          ObtainNextStop();
     }

     private void Gong()
     {
          if ( _gongBuffer is null ) return;

          try
          {
               // A new stream over the same buffer is made for each playback; errors are logged
               // and the gauge keeps running.
               OggPlayer.OggSoundPlayer.PlaySound( new MemoryStream( _gongBuffer ), _volume, -1, true );
          }
          catch ( Exception ex )
          {
               _log.Error( ex.Message );
          }
     }

     /// <remarks>
     /// Der folgende Code setzt voraus, dass die Buchfahrplanzeilen nach ihrem Index aufsteigend sortiert sind.
     /// </remarks>
     private void ObtainNextStop()
     {
          string  next = string.Empty;
          double? entfernung = null;
          // Pairs of consecutive stops are scanned, so a list with fewer than two stops never
          // finds one and shows Kein Halt.
          for ( int i = 0; i < _lines.Count - 1; i++ )
          {
               FplZeile zeile = _lines[ i ];
               double   diff1 = zeile.Laufweg - _coveredTrack;
               // The train is at a stop when the stop lies within half the train length of the
               // reading; the distance is then 0.
               if ( diff1 <= _halfTrainLength && diff1 >= -_halfTrainLength )
               {
                    next = zeile.Name?.Text;
                    entfernung = 0;
                    break;
               }

               FplZeile succ  = _lines[ i + 1 ];
               double   diff2 = succ.Laufweg - _coveredTrack;
               // A non-negative product means both stops are ahead or both behind; before the
               // first stop every pair is ahead, so nothing is found until the train is within the
               // window of it.
               if ( ( diff1 * diff2 ) >= 0 ) continue;

               // Example: stops at 1000 and 3000, reading 2000 and half length 50 give diff1 -1000
               // and diff2 1000, so the second stop is next at 1000.
               next = succ.Name?.Text;
               entfernung = succ.Laufweg - _coveredTrack;
               break;
          }

          if ( entfernung is null )
          {
               NextStop = "Kein Halt";
               Value    = double.PositiveInfinity;
          }
          else
          {
               NextStop = next;
               // The alert fires only on the change from infinity, so it repeats only after the
               // distance has grown past 1500 or no stop was found.
               if ( double.IsPositiveInfinity( Value ) && entfernung <= 1500 )
               {
                    _morse.Send();
                    Gong();
               }
               // Half the train length is added to the distance, so the example above shows 1050;
               // beyond 1500 the name stays but Value returns to infinity.
               Value = entfernung <= 1500 ? entfernung.Value + _halfTrainLength : double.PositiveInfinity;
          }
     }

     private void UpdateLines( bool gegengleis )
     {
          if ( _allLines is null ) return;

          _lines.Clear();
          if ( gegengleis )
          {
               // On the opposite track lines marked RglGgl are dropped, on the regular track lines
               // marked GglRgl; only stops are kept, in timetable order.
               _lines.AddRange( _allLines.Cast<FplZeile>().Where( z => ( z.RglGgl != FplRglGgl.RglGgl ) && PrivateUtils.IsStop( z ) ) );
          }
          else
          {
               _lines.AddRange( _allLines.Cast<FplZeile>().Where( z => ( z.RglGgl != FplRglGgl.GglRgl ) && PrivateUtils.IsStop( z ) ) );
          }
     }

     private static class PrivateUtils
     {
          public static bool IsStop( FplZeile z )
          {
               return IsValidTime( z.Ankunft ) && IsValidTime( z.Abfahrt );
          }

          private static bool IsValidTime( FplZeit? time )
          {
               // A time counts only if it exists, holds a value and its entry is not
               // Ausschaltdatum; a stop needs both arrival and departure to count.
               return time is not null && time.Time.HasValue && ( time.FplEintrag != FplEintrag.Ausschaltdatum );
          }
     }
}
