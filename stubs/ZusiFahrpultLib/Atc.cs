/*
 * Stands in for the simulator's client library (ZusiFahrpultLib): the state of the train
 * protection systems (PZB, LZB, ETCS, train stop) that the protection panels show.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum StatusTrainControl
    {
        Normal,
        B1,
        B2,
        Fault_50Hz,
        Fault_70Hz
    }

    /// <summary>
    /// Pattern shown by the train-type lamps.
    /// </summary>
    public enum ATCMelderbild
    {
        None,
        Off,
        Up,
        Dn,
        Blind,
        Zero,
        One,
        U,
        M,
        O
    }

    public enum AtcLZBTransmissionFailureStatus
    {
        Keine,
        Storung,
        Failed = Storung
    }

    public class AtcLZBTransmissionFailure
    {
        public AtcLZBTransmissionFailureStatus Status { get; set; }
    }

    /// <summary>
    /// LZB self-test.
    /// </summary>
    public class AtcLZBFunctionCheck
    {
        public bool AllFlashing { get; set; }
    }

    /// <summary>
    /// Running data of PZB and LZB: the lamps and what they show.
    /// </summary>
    public class AtcRunningData
    {
        public AtcLZBTransmissionFailure TransmissionFailure { get; set; }

        public AtcLZBFunctionCheck FunctionCheck { get; set; }

        public StatusTrainControl Status { get; set; }

        public ATCMelderbild Info { get; set; }

        public bool LMU { get; set; }

        public bool LMM { get; set; }

        public bool LMO { get; set; }

        public bool LM1000Hz { get; set; }
    }

    public class AtcETCSSettings
    {
    }

    public class AtcETCSRunningData
    {
    }

    public class AtcObject : StateObject
    {
        public AtcObject()
        {
            RunningData = new AtcRunningData();
        }

        public AtcObject(AtcETCSSettings settings, AtcETCSRunningData runningData)
        {
            RunningData = runningData;
        }

        /// <summary>
        /// An <see cref="AtcRunningData"/> or an <see cref="AtcETCSRunningData"/>.
        /// </summary>
        public object RunningData { get; private set; }

        /// <summary>
        /// Takes the data of <paramref name="other"/> and reports RunningData as changed.
        /// </summary>
        public void Update(AtcObject other)
        {
            RunningData = other.RunningData;
            RaisePropertyChanged(nameof(RunningData));
        }
    }

    /// <summary>
    /// Train stop.
    /// </summary>
    public class AtcFahrsperre : StateObject
    {
        private bool _wirksam;

        public bool Wirksam
        {
            get => _wirksam;
            set => Set(ref _wirksam, value);
        }

        public void Update(AtcFahrsperre other)
        {
            Wirksam = other.Wirksam;
        }
    }
}
