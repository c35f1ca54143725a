using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Solnetro;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    /// <summary>
    /// Allows assigning a number of distinct values.
    /// </summary>
    [System.ComponentModel.DisplayName("Fahrzeug/Fahrpult intern")]
    public class VehicleInternGauge : Gauge
    {
        /// <summary>
        /// Collection of all values and their labels.
        /// </summary>
        public ObservableCollection<VehicleInternItem> Values { get => _values; }

        readonly ObservableCollection<VehicleInternItem> _values = new()
        {
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult01, Caption = "01", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult02, Caption = "02", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult03, Caption = "03", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult04, Caption = "04", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult05, Caption = "05", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult06, Caption = "06", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult07, Caption = "07", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult08, Caption = "08", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult09, Caption = "09", Value = 0 },
            new VehicleInternItem(){ FtdID = ZFtdID.Fahrpult10, Caption = "10", Value = 0 }
        };

        private bool _idsChangeable = true;

        static VehicleInternGauge() => DefaultStyleKeyProperty.OverrideMetadata(typeof(VehicleInternGauge), new FrameworkPropertyMetadata(typeof(VehicleInternGauge)));

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleInternGauge"/> class.
        /// </summary>
        public VehicleInternGauge()
        {
            FtdID = _values[0].FtdID;
            // The first item supplies the main FtdID, and the other nine items are registered as
            // additional IDs.
            SetAdditionalIDs(_values.Where(vii => vii.FtdID != FtdID).Select(vii => vii.FtdID).ToArray());
        }

        /// <summary>
        /// Resets the values of all items to <c>0</c>.
        /// </summary>
        public override void ResetValue() => _values.ForEach(i => i.Value = 0);

        ///<inheritdoc/>
        public override bool SetFtdData(FtdDataReceivedEventArgs e)
        {
            // Once data has arrived, SetupInternalID no longer changes captions or IDs.
            _idsChangeable = false;
            foreach (var pair in e.Values)
            {
                // A value that fails to convert is skipped, so that item keeps its previous
                // value.
                try
                {
                    // Each item shows the value of the ID it carries.
                    _values.Where(vii => vii.FtdID == pair.ID).ForEach(vii => vii.Value = pair.GetValue<float>() * ValueMultiplier);
                }
                catch { }
            }

            return base.SetFtdData(e);
        }

        internal void SetupInternalID(uint value)
        {
            if (_idsChangeable)
            {
                ZFtdID ftdID;
                // Values 0 to 3 select the cab group, where 0–1 and 2–3 each share a base ID.
                // Values of 4 and above select the vehicle group, offset by 4.
                if (value < 4)
                {
                    GaugeName = "Fahrpult intern";
                    ftdID = (ZFtdID)(value < 2 ? 55 : 103);
                }
                else
                {
                    GaugeName = "Fahrzeug intern";
                    ftdID = ZFtdID.Fahrpult01_Fahrpult10_Int;
                    value -= 4;
                }

                // Captions count on from value*10+1. For example, value 5 becomes 1 and gives
                // captions "11" to "20".
                value *= 10;
                for (var i = 0; i < 10; i++)
                {
                    value++;
                    _values[i].Caption = $"{value:D2}";
                    _values[i].FtdID = ftdID;
                    // The items receive consecutive IDs starting at the group's base ID.
                    ftdID++;
                }
                // The gauge asks for the IDs of the chosen group as well.
                SetAdditionalIDs(_values.Select(vii => vii.FtdID));
            }
        }

        /// <summary>
        /// Updates the gauge pointer value by &quot;data&quot; which has the supplied <paramref name="id"/>.
        /// </summary>
        /// <param name="id">ID of the FTD set.</param>
        public void UpdateValue(ZFtdID id)
        {
            // IDs without stored data leave Value unchanged.
            if (_additionalIDs.ContainsKey(id)) Value = _additionalIDs[id];
        }
    }
}
