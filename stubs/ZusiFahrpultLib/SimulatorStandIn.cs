/*
 * Stands in for the train simulator and its data server: takes subscriptions for ids and, on a
 * timer, sends the values of a train that runs from stop to stop of a short timetable and then
 * starts over. The door commands of the cab act on the door state it sends. No network is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using ZusiFahrpultLib.ATC;
using ZusiKlassenLib;
using ZusiKlassenLib.Buchfahrplan;
using ZusiKlassenLib.Vehicle;

namespace ZusiFahrpultLib
{
    public class SimulatorStandIn : IDisposable
    {
        private const double TickSeconds = 0.2;
        private const double MaxSpeed = 100.0 / 3.6;
        private const double Acceleration = 0.5;
        private const double Deceleration = 0.7;
        private const double ElectricBrakeMinSpeed = 10.0 / 3.6;
        private const double DwellSeconds = 15.0;
        private const double DoorsOpenSeconds = 30.0;
        private const double SifaCycleSeconds = 30.0;
        private const double MagnetBeforeStop = 1250.0;
        private const double MagnetSeconds = 20.0;

        private static readonly (string Name, double Laufweg)[] _stops =
        {
            ("Adorf", 0.0), ("Bergheim", 3000.0), ("Celle Nord", 6500.0), ("Dornstadt", 9000.0)
        };

        private static readonly Zugverband _zugverband = new Zugverband
        {
            Fahrzeuge = { new Fahrzeug { Length = 50f }, new Fahrzeug { Length = 50f } }
        };

        private readonly object _lock = new object();
        private readonly HashSet<ZFtdID> _ids = new HashSet<ZFtdID>();
        private readonly HashSet<ZProgID> _progIds = new HashSet<ZProgID>();
        private readonly Timer _timer;

        private bool _progPending;
        private double _time, _position, _speed, _traction, _brake, _stopTime, _magnetUntil, _doorsOpenedAt;
        private int _nextStop = 1;
        private StatusSeitenwahlschalter _side;
        private bool _doorsOpen;

        public event EventHandler<FtdDataReceivedEventArgs> FtdDataReceived;
        public event EventHandler<ProgDataReceivedEventArgs> ProgDataReceived;

        /// <summary>
        /// The events are raised on a thread-pool thread.
        /// </summary>
        public SimulatorStandIn()
        {
            _timer = new Timer(_ => Tick(), null, 0, (int)(TickSeconds * 1000));
        }

        /// <summary>
        /// Program data is sent once after each subscription that asks for it.
        /// </summary>
        public void Subscribe(IEnumerable<ZFtdID> ids, IEnumerable<ZProgID> progIds)
        {
            lock (_lock)
            {
                _ids.UnionWith(ids);
                foreach (var id in progIds)
                {
                    _progIds.Add(id);
                    _progPending = true;
                }
            }
        }

        /// <summary>
        /// Middle withdraws the door release.
        /// </summary>
        public void SetSeitenwahlschalter(StatusSeitenwahlschalter position)
        {
            lock (_lock)
            {
                _side = position;
                if (position == StatusSeitenwahlschalter.Mitte)
                    _doorsOpen = false;
            }
        }

        /// <summary>
        /// Opens the doors only at standstill with a side selected.
        /// </summary>
        public void DoorRelease(bool pressed)
        {
            lock (_lock)
            {
                if (pressed && _speed == 0 && _side != StatusSeitenwahlschalter.Mitte && !_doorsOpen)
                {
                    _doorsOpen = true;
                    _doorsOpenedAt = _time;
                }
            }
        }

        public void ForceClosing(bool pressed)
        {
            lock (_lock)
            {
                if (pressed)
                    _doorsOpen = false;
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }

        private void Tick()
        {
            FtdDataReceivedEventArgs ftd;
            ProgDataReceivedEventArgs prog = null;
            lock (_lock)
            {
                Move();
                ftd = new FtdDataReceivedEventArgs(_ids.Select(id => new FtdIdValuePair(id, GetValue(id)))
                    .Where(p => p.Value != null).ToList());
                if (_progPending)
                {
                    prog = new ProgDataReceivedEventArgs(_progIds.Select(id => new ProgIdValuePair(id, CreateTimetable())).ToList());
                    _progPending = false;
                }
            }
            if (prog != null)
                ProgDataReceived?.Invoke(this, prog);
            FtdDataReceived?.Invoke(this, ftd);
        }

        /// <summary>
        /// The train waits at a stop for the dwell time and while its doors are open (they close by
        /// themselves after a while); after the last stop it starts over at the first.
        /// </summary>
        private void Move()
        {
            _time += TickSeconds;
            if (_speed == 0)
            {
                if (_doorsOpen && _time - _doorsOpenedAt >= DoorsOpenSeconds)
                    _doorsOpen = false;
                if (_doorsOpen || _time - _stopTime < DwellSeconds)
                {
                    _traction = 0;
                    _brake = 0.5;
                    return;
                }
                if (_nextStop == _stops.Length)
                {
                    _nextStop = 1;
                    _position = 0;
                }
            }

            var target = _stops[_nextStop].Laufweg;
            var a = target - _position <= _speed * _speed / (2 * Deceleration) ? -Deceleration
                : _speed < MaxSpeed ? Acceleration : 0.0;
            _traction = a > 0 ? 1.0 : a == 0 ? 0.3 : 0.0;
            _brake = a < 0 ? 1.0 : 0.0;

            var before = _position;
            _speed = Math.Clamp(_speed + a * TickSeconds, 0, MaxSpeed);
            _position += _speed * TickSeconds;
            if (before < target - MagnetBeforeStop && _position >= target - MagnetBeforeStop)
                _magnetUntil = _time + MagnetSeconds;
            if (_speed == 0 || _position >= target)
            {
                _speed = 0;
                _position = target;
                _stopTime = _time;
                _nextStop++;
            }
        }

        /// <summary>
        /// Null for an id this stand-in has no value for.
        /// </summary>
        private object GetValue(ZFtdID id)
        {
            var airBrake = _speed < ElectricBrakeMinSpeed ? _brake : 0.0;
            var electricBrake = _brake - airBrake;
            var moving = _speed > 0;
            return id switch
            {
                ZFtdID.FtdCockpitSpeed => (float)(_speed * 3.6),
                ZFtdID.ZF_BR_852_Fzg_V => _speed,
                ZFtdID.STREC_MAX_GNT => 120f,
                ZFtdID.ZF_SOLLWERT => _brake > 0 ? 0f : (float)(MaxSpeed * 3.6),
                ZFtdID.HauptluftleitungDruck => (float)(5.0 - 1.5 * airBrake),
                ZFtdID.HauptluftbehälterDruck => (float)(9.25 + 0.75 * Math.Sin(_time / 40)),
                ZFtdID.BremszylinderDruck => (float)(3.8 * airBrake),
                ZFtdID.ZFZ_AMPERE_ANZEIGE_ANTRIEB or ZFtdID.STROMSUMME1 => (float)(600 * _traction),
                ZFtdID.ZFZ_AMPERE_ANZEIGE_BREMSE => (float)(400 * electricBrake),
                ZFtdID.Fahrpult01 => _doorsOpen ? 1f : 0f,
                ZFtdID.Laufweg or ZFtdID.KM_GESCHWINDIGKEIT_KM_H => _position,
                ZFtdID.Zugverband_Erster_Triebwagen => _zugverband,
                ZFtdID.ZF_BR_852_Fzg_Tueren => new Tueren { Seitenwahlschalter = _side, DoorSystem = DoorSystem.DRIVING_CAB },
                ZFtdID.Sifa => new Sifa
                {
                    Leuchtmelder = moving && _time % SifaCycleSeconds >= SifaCycleSeconds - 6,
                    Hupe = moving && _time % SifaCycleSeconds >= SifaCycleSeconds - 3
                },
                ZFtdID.PZB_LZB => CreateAtc(),
                _ => null
            };
        }

        /// <summary>
        /// PZB of train type O; a track magnet before each stop shows 1000 Hz for a while.
        /// </summary>
        private AtcObject CreateAtc()
        {
            var atc = new AtcObject();
            var data = (AtcRunningData)atc.RunningData;
            data.LMO = true;
            data.LM1000Hz = _time < _magnetUntil;
            return atc;
        }

        /// <summary>
        /// A new timetable each time, as the receiver takes over its list.
        /// </summary>
        private static Buchfahrplan CreateTimetable()
        {
            var plan = new Buchfahrplan();
            var time = DateTime.Today.AddHours(8);
            foreach (var (name, laufweg) in _stops)
            {
                plan.FplZeilen.Add(new FplZeile
                {
                    Laufweg = laufweg,
                    Name = new FplName { Text = name },
                    Ankunft = new FplZeit { Time = time },
                    Abfahrt = new FplZeit { Time = time.AddMinutes(1) }
                });
                time = time.AddMinutes(6);
            }
            return plan;
        }
    }
}
