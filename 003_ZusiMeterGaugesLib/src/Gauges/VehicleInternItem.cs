/*
 * Observable item that pairs an FTD ID with a caption and a numeric value. Caption and Value raise
 * PropertyChanged only when the new value differs, while FtdID is a plain property with no
 * notification.
 */
using System;
using ZusiFahrpultLib;

namespace ZusiMeterGaugesLib.Gauges
{
    public class VehicleInternItem : Solnetro.ObservableObject
    {
        private string _caption;
        public ZFtdID FtdID { get; set; }
        public string Caption 
        {
            get => _caption;
            set
            {
                // String.Compare treats two nulls as equal, so setting null over null raises
                // nothing.
                if (String.Compare(_caption, value) != 0)
                {
                    _caption = value;
                    RaisePropertyChanged("Caption");
                }
            }
        }

        private double _value;
        public double Value 
        { 
            get => _value;
            set
            {
                if (_value != value)
                {
                    _value = value;
                    RaisePropertyChanged("Value");
                }
            }
        }
    }
}
