/*
 * Adds two behaviours to the base gauge: a click toggles between a pair of additional data IDs,
 * and readings in Kraft units switch between Kraft and Kraftx1000 display. After each data update
 * the new Value is compared with 1000 and decimals, DialScale and Unit change; a two-second
 * one-shot timer then blocks further switches, which are queued and applied on the UI thread when
 * it elapses.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using ZusiFahrpultLib;

using ZusiMeterGaugesLib.Common;
using ZusiMeterGaugesLib.Enumerations;
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.DigitalGauges;
public class DigitalGauge : Gauge
{
     /// <summary>
     /// Index 0 or 1 into the additional IDs, flipped on each click.
     /// </summary>
     private uint _curIndex;

     /// <summary>
     /// Assigned once the unit becomes Kraft or Kraftx1000; run after every data update.
     /// </summary>
     private Action? _switchUnit;

     /// <summary>
     /// Switch requested during the hold-off, applied when the timer elapses.
     /// </summary>
     private Action? _pendingAction;

     /// <summary>
     /// Default null, so each instance gets its own collection in the constructor instead of
     /// sharing one default instance.
     /// </summary>
     public static readonly DependencyProperty AltIDsProperty = DependencyProperty.Register(
          "AltIDs",
          typeof(ObservableCollection<ZFtdID>),
          typeof(DigitalGauge),
          new PropertyMetadata( null ) );

     [Category( "Instrument" )]
     public ObservableCollection<ZFtdID> AltIDs
     {
          get => (ObservableCollection<ZFtdID>) GetValue( AltIDsProperty );
          set => SetValue( AltIDsProperty, value );
     }

     static DigitalGauge()
     {
          FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata( typeof(DigitalGauge),
                                                                                            new FrameworkPropertyMetadata( typeof(DigitalGauge) ) );
          UnitProperty.AddOwner( typeof(DigitalGauge),
                                   new FrameworkPropertyMetadata( OnUnitChanged ) );
     }

     /// <summary>
     /// Two-second hold-off after a unit switch, so readings hovering near 1000 do not flip the
     /// display on every update.
     /// </summary>
     private readonly System.Timers.Timer _timerUnitSwitch = new( 2000.0 );

     private bool _unitSwitchEnabled = true;

     public DigitalGauge()
     {
          // Any change to the list passes the whole list to the base class as additional IDs.
          ObservableCollection<ZFtdID> collection = [];
          collection.CollectionChanged += ( _, _ ) =>
                                           {
                                                SetAdditionalIDs( AltIDs );
                                           };
          SetValue( AltIDsProperty, collection );

          MouseLeftButtonDown += DigitalGauge_MouseLeftButtonDown;

          _timerUnitSwitch.AutoReset =  false;
          _timerUnitSwitch.Elapsed   += TimerUnitSwitch_Elapsed;
     }

     public override bool SetFtdData( FtdDataReceivedEventArgs e )
     {
          bool additionalUpdated = base.SetFtdData( e );
          // Runs after the base has updated Value, so the switch decision sees the latest reading.
          _switchUnit?.Invoke();
          return additionalUpdated;
     }

     private void DigitalGauge_MouseLeftButtonDown( object sender, MouseButtonEventArgs e )
     {
          // Only a pair can be toggled; with any other count the click does nothing.
          if ( _additionalIDs.Count != 2 )
               return;

          // Masking with 1 keeps the index at 0 or 1: 0 becomes 1, and 1 becomes 0.
          _curIndex = ( _curIndex + 1 ) & 1;
          // The key order of _additionalIDs decides which ID is first; the second one sets
          // IsSteuerwagen.
          FtdID     = _additionalIDs.Keys.ElementAt( (int) _curIndex );
          Value     = _additionalIDs[ _additionalIDs.Keys.ElementAt( (int) _curIndex ) ];
          IsSteuerwagen = _curIndex switch
                          {
                               1 => true,
                               _ => false
                          };
     }

     private void TimerUnitSwitch_Elapsed( object? sender, System.Timers.ElapsedEventArgs e )
     {
          // The timer fires on a pool thread, so the pending switch and the flag reset run through
          // the dispatcher thread that owns the properties.
          Dispatcher.Invoke( () =>
                              {
                                   _pendingAction?.Invoke();
                                   _pendingAction     = null;
                                   _unitSwitchEnabled = true;
                              } );
     }

     private static void OnUnitChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
     {
          ( d as DigitalGauge )?.OnUnitChanged( (MeasuringUnit) e.NewValue );
     }

     private void OnUnitChanged( MeasuringUnit value )
     {
          if ( value is not ( MeasuringUnit.Kraft or MeasuringUnit.Kraftx1000 ) )
               return;

          _switchUnit = () => SwitchUnit();
     }

     private void SwitchDisplayToKiloNewton()
     {
          NumDecimals = 2u;
          DialScale   = 1000.0;
          Unit        = MeasuringUnit.Kraftx1000;
     }

     private void SwitchDisplayToNewton()
     {
          NumDecimals = 0u;
          DialScale   = 1.0;
          Unit        = MeasuringUnit.Kraft;
     }

     private void SwitchUnit()
     {
          // Below |1000| the reading moves to N, otherwise to kN. The DialScale checks let each
          // direction run only while the other unit is active, so repeated data in the same range
          // changes nothing but drop a switch still pending from the hold-off.
          if ( Math.Abs( Value ) < 1000.0 )
          {
               if ( DialScale != 1000.0 )
               {
                    _pendingAction = null;
                    return;
               }

               // Example: Value 800 while DialScale is 1000 switches to Kraft at once if the
               // hold-off is over, otherwise it queues the switch for the timer.
               if ( _unitSwitchEnabled )
               {
                    SwitchDisplayToNewton();
                    _unitSwitchEnabled = false;
                    _timerUnitSwitch.Start();
               }
               else
               {
                    _pendingAction = () => SwitchDisplayToNewton();
               }
          }
          else
          {
               if ( DialScale != 1.0 )
               {
                    _pendingAction = null;
                    return;
               }

               if ( _unitSwitchEnabled )
               {
                    SwitchDisplayToKiloNewton();
                    _unitSwitchEnabled = false;
                    _timerUnitSwitch.Start();
               }
               else
               {
                    _pendingAction = () => SwitchDisplayToKiloNewton();
               }
          }
     }
}
