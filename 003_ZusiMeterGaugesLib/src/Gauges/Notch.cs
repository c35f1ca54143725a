/*
 * Plain data for one notch: lit and locked flags, a label and a position.
 */
namespace ZusiMeterGaugesLib.Gauges
{
    public class Notch
    {
        public bool IsLit { get; set; }

        public bool IsLocked { get; set; }

        public string Label { get; set; }

        public double Position { get; set; }
    }
}
