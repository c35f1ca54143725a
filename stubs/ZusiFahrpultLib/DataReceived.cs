/*
 * Stands in for the simulator's client library (ZusiFahrpultLib): the values that arrive from the
 * simulator, one id with its payload each, handed on in batches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZusiFahrpultLib
{
    public class FtdIdValuePair
    {
        public FtdIdValuePair(ZFtdID id, object value)
        {
            ID = id;
            Value = value;
        }

        public ZFtdID ID { get; }

        /// <summary>
        /// A number, a flag or a state object such as <see cref="Sifa"/>.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// Returns the payload as <typeparamref name="T"/>, converting a number or flag.
        /// </summary>
        /// <exception cref="InvalidCastException">The payload cannot become a <typeparamref name="T"/>.</exception>
        public T GetValue<T>()
        {
            return Value is T value ? value : (T)Convert.ChangeType(Value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class FtdDataReceivedEventArgs : EventArgs
    {
        public FtdDataReceivedEventArgs(IEnumerable<FtdIdValuePair> values)
        {
            Values = values;
        }

        public IEnumerable<FtdIdValuePair> Values { get; }
    }

    public class ProgIdValuePair
    {
        public ProgIdValuePair(ZProgID id, object value)
        {
            ID = id;
            Value = value;
        }

        public ZProgID ID { get; }

        /// <summary>
        /// The program data, e.g. a <see cref="ZusiKlassenLib.Buchfahrplan.Buchfahrplan"/>.
        /// </summary>
        public object Value { get; }
    }

    public class ProgDataReceivedEventArgs : EventArgs
    {
        public ProgDataReceivedEventArgs(IEnumerable<ProgIdValuePair> values)
        {
            Values = values;
        }

        public IEnumerable<ProgIdValuePair> Values { get; }
    }
}
