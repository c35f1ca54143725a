using System;
using System.Collections.Generic;
using System.Xml;

using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Interfaces
{
    /// <summary>
    /// A data sink: names the simulator values it needs and takes them when they arrive.
    /// </summary>
    public interface IGauge
    {
        ZFtdID FtdID { get; set; }

        void DidLoad();

        IEnumerable<ZFtdID> GetAdditionalIDs();

        IEnumerable<ZProgID> GetProgIDs();

        void ResetValue();

        bool SetFtdData(FtdDataReceivedEventArgs e);

        void SetProgData(ProgDataReceivedEventArgs e);
    }

    /// <summary>
    /// A control placed in a layout; Dirty means the layout needs saving.
    /// </summary>
    public interface IGaugeControl
    {
        event EventHandler Dirty;

        IGauge Device { get; }

        string GaugeName { get; }
    }

    /// <summary>
    /// One layout entry: creates its control, applies its settings to it and writes it back.
    /// </summary>
    public interface IGaugeTemplate
    {
        int Column { get; }

        int Row { get; }

        int SizeX { get; }

        int SizeY { get; }

        void ApplyTemplate(object obj);

        object GetGauge();

        void Save(XmlWriter writer, IGaugeControl gc, int column, int row);
    }

    /// <summary>
    /// A gauge whose scale maximum is chosen from a fixed list by index.
    /// </summary>
    public interface IDialRange
    {
        uint SelectedMaximum { get; set; }
    }
}
