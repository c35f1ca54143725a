/*
 * Stands in for the simulator's client library (ZusiFahrpultLib): the state of the cab systems
 * that the panels show. A panel keeps one object and merges each received one into it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using ZusiKlassenLib.Vehicle;

namespace ZusiFahrpultLib
{
    public abstract class StateObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            RaisePropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// Vigilance device.
    /// </summary>
    public class Sifa : StateObject
    {
        private bool _leuchtmelder, _hupe;

        public bool Leuchtmelder
        {
            get => _leuchtmelder;
            set => Set(ref _leuchtmelder, value);
        }

        public bool Hupe
        {
            get => _hupe;
            set => Set(ref _hupe, value);
        }

        public void Update(Sifa other)
        {
            Leuchtmelder = other.Leuchtmelder;
            Hupe = other.Hupe;
        }
    }

    public class Notbremssystem : StateObject
    {
        private bool _notbremse, _ueberbrueckung;

        /// <summary>
        /// An emergency brake has been pulled.
        /// </summary>
        public bool Notbremse
        {
            get => _notbremse;
            set => Set(ref _notbremse, value);
        }

        /// <summary>
        /// The emergency brake is overridden by the driver.
        /// </summary>
        public bool Ueberbrueckung
        {
            get => _ueberbrueckung;
            set => Set(ref _ueberbrueckung, value);
        }

        public void Update(Notbremssystem other)
        {
            Notbremse = other.Notbremse;
            Ueberbrueckung = other.Ueberbrueckung;
        }
    }

    /// <summary>
    /// Pantograph.
    /// </summary>
    public class Stromabnehmer : StateObject
    {
        private bool _gehoben;

        public bool Gehoben
        {
            get => _gehoben;
            set => Set(ref _gehoben, value);
        }

        public void Update(Stromabnehmer other)
        {
            Gehoben = other.Gehoben;
        }
    }

    /// <summary>
    /// Position of the door side selector.
    /// </summary>
    public enum StatusSeitenwahlschalter
    {
        Mitte,
        Links,
        Rechts,
        Beide
    }

    public class Tueren : StateObject
    {
        private StatusSeitenwahlschalter _seitenwahlschalter;
        private DoorSystem _doorSystem;

        public StatusSeitenwahlschalter Seitenwahlschalter
        {
            get => _seitenwahlschalter;
            set => Set(ref _seitenwahlschalter, value);
        }

        public DoorSystem DoorSystem
        {
            get => _doorSystem;
            set => Set(ref _doorSystem, value);
        }

        public void Update(Tueren other)
        {
            Seitenwahlschalter = other.Seitenwahlschalter;
            DoorSystem = other.DoorSystem;
        }
    }
}
