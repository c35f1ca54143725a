/*
 * Shows a value picked by an internal ID on a digital gauge. Each press of the decimals button
 * moves the decimal count one step through 0 to 4 and back, and UpdateDevice passes the ID on to
 * the device halved.
 */
using ZusiMeterGaugesLib.Gauges;

namespace ZusiMeterGaugesLib.CompoundGauges
{
    /// \class DigitalIntern
    /// \brief A general use display for any Internal ID available.
    public partial class DigitalIntern : DigitalGaugeControlBase
    {
        /// <summary>
        /// Direction of the decimals sweep, kept across presses so the count bounces between 0 and
        /// 4.
        /// </summary>
        private bool _upwards = true;

        //!constructor, initializes object
        public DigitalIntern()
        {
            InitializeComponent();
        }

        public void PB_NumDecimals_PushedChanged(object sender, ZusiMeterGaugesLib.Gauges.PushedChangedEventArgs e)
        {
            // Track the current state with a boolean variable
            // which gets initialized with true. See above.


            if (e.Pushed == true)
            {
                // Runs only on a press, not a release, and works on a local copy that is written
                // back once.
                uint numdec = device.NumDecimals;

                // Loops at most twice: at a bound the direction flips and the other branch takes
                // the step, so 4 going up becomes 3 and 0 going down becomes 1.
                while (true)
                {
                    if (_upwards == true)
                    {
                        if (numdec < 4)
                        {
                            numdec++;
                            break;
                        }
                        else
                        {
                            _upwards = false;
                        }
                    }

                    if (_upwards == false)
                    {
                        if (numdec > 0)
                        {
                            numdec--;
                            break;
                        }
                        else
                        {
                            _upwards = true;
                        }
                    }
                }

                device.NumDecimals = numdec;

            }
        }

        override protected void UpdateDevice(uint value)
        {
            // The shift drops the lowest bit, so values 6 and 7 both select ID 3.
            device.SetupInternalID(value >> 1);
        }
    }
}
