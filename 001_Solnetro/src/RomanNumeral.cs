/*
 * Converts between unsigned integers and Roman numeral text, including the apostrophus forms such
 * as IↃ and CIↃ and the single-character large numerals. Parsing first splits the text into tokens
 * with NumeralHelper. GetValue then maps each token to a number, and a smaller value that comes
 * before a larger one is made negative before everything is summed. Formatting works the other
 * way: BuildFromNumber splits the number greedily into single Roman values with GetMaxRomanValue
 * and can fold runs into subtractive pairs. It then renders each value through GetNumeral,
 * GetHalfNumeral or GetMilleNumeral, as the RomanNumeralOptions flags decide. An instance fixes
 * its value and text in the constructor and never changes them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;

namespace Solnetro
{
    /// <summary>
    /// Equality, the hash code and the == and != operators look only at the numeric value, so
    /// "IIII" and "IV" compare equal.
    /// </summary>
    public class RomanNumeral : IConvertible
    {
        /// <summary>
        /// Parsed text is stored uppercased with ')' turned into Ↄ; generated text is stored as
        /// built; zero is stored as an empty string.
        /// </summary>
        private string _numeral;
        private uint _value;
        /// <summary>
        /// Only the number constructors set this; an instance parsed from text keeps the default
        /// value of the options type.
        /// </summary>
        private readonly RomanNumeralOptions _options;

        public string Numeral { get => _numeral; }
        public uint Value { get => _value; }

        private class NumeralHelper : IEnumerator<string>, IEnumerable<string>
        {
            private readonly string _numeral;
            private int _position = 0;
            private string _current;
            public string Current { get => _current; }
            object System.Collections.IEnumerator.Current { get => _current; }

            public NumeralHelper(string numeral)
            {
                _numeral = numeral;
            }

            public void Dispose()
            {
                GC.SuppressFinalize(this);
            }

            public IEnumerator<string> GetEnumerator() => this;

            System.Collections.IEnumerator IEnumerable.GetEnumerator() => this;

            /// <summary>
            /// Each call consumes one token; enumeration stops once the position reaches the end of
            /// the text.
            /// </summary>
            public bool MoveNext()
            {
                if (_position >= _numeral.Length)
                    return false;

                _current = GetNextToken();
                return true;
            }

            public void Reset()
            {
                _position = 0;
            }

            /// <summary>
            /// Returns the token at _position and moves past it. count starts at 1, so any
            /// character that does not begin a longer form is a token of its own, including a lone
            /// Ↄ.
            /// </summary>
            private string GetNextToken()
            {
                int len = _numeral.Length;
                int position = _position;
                int count = 1;
                char c = _numeral[position];

                if (c == 'I') // This is a Ⅰ.
                {
                    // We have to take into account the shrunk apostophus notation for 500.
                    if (position + 1 < len && _numeral[position + 1] == _apostrophC)
                    {
                        int p = position + 2;
                        while (p < len && _numeral[p] == _apostrophC)
                        {
                            p++;
                        }
                        count = p - _position;
                    }
                }
                else if (c == 'C')
                {
                    // We have to take into account the apostrophus notation for 1000.
                    if (position + 1 < len)
                    {
                        // Skips the run of Cs that opens the token.
                        int p = position + 1;
                        while (p < len && _numeral[p] == 'C')
                        {
                            p++;
                        }
                        // The check p < len - 1 guarantees that at least one character follows the
                        // I.
                        if (p < len - 1 && _numeral[p] == 'I')
                        {
                            // apostrophes holds the number of leading Cs, which is how many Ↄ must
                            // close the form.
                            int apostrophes = (p - _position);
                            p++;
                            while (apostrophes >= 0 && p < len && _numeral[p] == _apostrophC)
                            {
                                p++;
                                apostrophes--;
                            }
                            // Only an exact match widens the token: "CCIↃↃ" gives count 5. In
                            // "CIX" no Ↄ follows, the counter stays at 1, and the C is returned
                            // alone.
                            if (apostrophes == 0)
                            {
                                count = p - _position;
                            }
                        }
                    }
                }

                int startPosition = _position;
                _position += count;
                return _numeral.Substring(startPosition, count);
            }
        }

        /// <summary>
        /// GetMaxRomanValue tries these in descending order for values below 5000.
        /// </summary>
        private static readonly uint[] _romValues = new uint[] { 1000, 500, 100, 50, 10, 5, 1 };
        private static readonly char _apostrophC = 'Ↄ';
        /// <summary>
        /// GetNumeral and GetHalfNumeral index this array arithmetically. Even indices hold 1, 10,
        /// 100, 1000, 10000 and 100000, and odd indices hold 5, 50, 500, 5000 and 50000, matching
        /// GetValue.
        /// </summary>
        private static readonly char[] _numerals = new char[]
        {
'I', 'V', 'X', 'L', 'C', 'D', 'ↀ', 'ↁ', 'ↂ', 'ↇ', 'ↈ',
        };
        /// <summary>
        /// IↃ is 500 and CIↃ is 1000; each extra Ↄ, or each extra pair of C and Ↄ, multiplies the
        /// value by ten.
        /// </summary>
        private static readonly string _apostrophus500 = $"I{_apostrophC}";
        private static readonly string _apostrophus1000 = $"CI{_apostrophC}";

        /// <summary>
        /// Accepts uppercase numeral characters, M and Ↄ only. BuildFromNumeral uppercases the text
        /// and replaces ')' before calling this, so direct callers must do the same.
        /// </summary>
        public static bool IsValidChar(char chr)
        {
            foreach (char c in _numerals)
            {
                if (c == chr)
                    return true;
            }
            return chr == 'M' || chr == _apostrophC;
        }

        /// <summary>
        /// Checks characters only, not their order: "VX" passes and parses to 5, because the 5 is
        /// negated and then added to the 10.
        /// </summary>
        public static bool IsValidNumeral(string numeral)
        {
            foreach (var chr in numeral)
            {
                if (!IsValidChar(chr))
                    return false;
            }
            var h = new NumeralHelper(numeral);
            foreach (var token in h)
            {
            }
            return true;
        }

        public static RomanNumeral Parse(string numeral)
        {
            return new RomanNumeral(numeral);
        }

        /// <summary>
        /// Any exception from the constructor gives false with obj set to null. This covers the
        /// ArgumentException for a bad character and the GetValue exception for a token such as a
        /// lone Ↄ.
        /// </summary>
        public static bool TryParse(string numeral, out RomanNumeral obj)
        {
            RomanNumeral result = null;
            bool success = false;

            try
            {
                result = new RomanNumeral(numeral);
                success = true;
            }
            catch 
            { 
            }

            obj = result;
            return success;
        }


        public RomanNumeral(string numeral)
        {
            BuildFromNumeral(numeral);
        }

        public RomanNumeral(uint number) : this(number, RomanNumeralOptions.None)
        {
        }

        /// <summary>
        /// The options affect only how the text is rendered, never the stored value.
        /// </summary>
        public RomanNumeral(uint number, RomanNumeralOptions options)
        {
            _value = number;
            _options = options;
            BuildFromNumber();
        }

        public override bool Equals(object obj)
        {
            var roman = obj as RomanNumeral;

            return roman is not null && roman._value == _value;
        }

        /// <summary>
        /// The cast wraps values above int.MaxValue, but equal values still produce equal hashes,
        /// which keeps this consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)_value;
        }

        public override string ToString()
        {
            return _numeral;
        }

        /// <summary>
        /// It overrides the current RomanNumeral with the numeral
        /// </summary>
        /// <param name="numeral"></param>
        private void BuildFromNumeral(string numeral)
        {
            // Null or empty input gives value 0 and an empty numeral, the same result as
            // constructing from the number 0.
            if (string.IsNullOrEmpty(numeral))
            {
                _numeral = string.Empty;
                _value = 0;
                return;
            }

            // Lowercase input is accepted and ')' is read as Ↄ, so "ci)" becomes "CIↃ" and parses
            // to 1000.
            numeral = numeral.ToUpper().Replace(')', 'Ↄ');

            if (!IsValidNumeral(numeral))
                throw new ArgumentException($"'{numeral}' is not a valid roman numeral.");

            _numeral = numeral;
            List<int> numbers = new List<int>();
            var helper = new NumeralHelper(_numeral);
            foreach (string token in helper)
            {
                int v = (int)GetValue(token);
                numbers.Add(v);
            }

            int n = numbers.Count;
            // Each value negates the earlier neighbours it is larger than, walking back until it
            // meets one at least as large. "XIV" gives 10, 1, 5: the 5 turns the 1 into -1 and
            // stops at the 10, for a sum of 14. "IIX" gives -1, -1, 10 and sums to 8.
            for (int i = 1; i < n; i++)
            {
                int j = i - 1;
                while (j >= 0 && numbers[i] > numbers[j])
                {
                    numbers[j] *= -1;
                    j--;
                }
            }

            _value = (uint)numbers.Sum();
        }

        /// <summary>
        /// It overrides the current RomanNumeral with the number
        /// </summary>
        private void BuildFromNumber()
        {
            List<uint> roms = new List<uint>();

            // Zero yields an empty numeral; the greedy loop below needs v to be at least 1 because
            // it always subtracts one value.
            if (_value == 0)
            {
                _numeral = string.Empty;
                return;
            }

            // Greedy split into single Roman values, largest first: 944 becomes 500, four 100s,
            // four 10s and four 1s.
            uint v = _value;
            do
            {
                uint x = GetMaxRomanValue(v);
                roms.Add(x);
                v -= x;
            } while (v > 0);

            // Folded entries are set to 0, and the rendering loop skips zeros. For 944 the list
            // becomes 100, 1000, 0, 0, 0, 10, 50, 0, 0, 1, 5, 0, 0, which renders as CMXLIV.
            if (_options.HasFlag(RomanNumeralOptions.SubtractNotation))
            {
                int romsLen = roms.Count;
                int i = 0;

                while (i < romsLen - 1)
                {
                    int newI = -1;
                    if (i + 4 < romsLen)
                    {
                        // The fractional part of log10(roms[i] / 500) is zero for 5, 50, 500, 5000
                        // and so on. This selects the five-type values that can begin a nine
                        // pattern.
                        double x = Math.Log10(roms[i] / 500.0);
                        double l = x - Math.Truncate(x);
                        if (l == 0)
                        {
                            // Only the unit one fifth of the five-type value folds: 500 and four
                            // 1s (504) stay as they are.
                            bool bOk = roms[i] == 5 * roms[i + 1];
                            uint test = roms[i + 1];
                            for (int j = i + 2; j < i + 5; j++)
                            {
                                if (test != roms[j])
                                {
                                    bOk = false;
                                    break;
                                }
                            }
                            if (bOk)
                            {
                                // A five-type value followed by four equal units becomes the unit
                                // followed by ten units. 5 and four 1s become 1 and 10 (IX); 500
                                // and four 100s become 100 and 1000 (CM).
                                test = roms[i] + 5 * roms[i + 1];
                                roms[i] = roms[i + 1];
                                roms[i + 1] = test;
                                for (int j = i + 2; j < i + 5; j++)
                                {
                                    roms[j] = 0;
                                }
                                newI = i + 5;
                            }
                        }
                    }

                    if (newI != -1)
                    {
                        i = newI;
                    }

                    // This runs from the possibly advanced i, so a nine fold can be followed at
                    // once by a four fold. Four equal values become the value followed by five
                    // times it: four 10s give 10 and 50 (XL).
                    if (i + 3 < romsLen)
                    {
                        bool bOk = true;
                        uint test = roms[i];

                        for (int j = i + 1; j < i + 4; j++)
                        {
                            if (test != roms[j])
                            {
                                bOk = false;
                                break;
                            }
                        }

                        if (bOk)
                        {
                            roms[i + 1] = 5 * roms[i];
                            for (int j = i + 2; j < i + 4; j++)
                            {
                                roms[j] = 0;
                            }
                            newI = i + 4;
                        }
                    }

                    if (newI == -1)
                    {
                        i++;
                    }
                    else
                    {
                        i = newI;
                    }
                }
            }

            // Every non-zero entry is rendered separately and the pieces are joined in list order.
            var sb = new StringBuilder();

            foreach (uint x in roms)
            {
                if (x != 0)
                    sb.Append(GetNumeral(x));
            }
            _numeral = sb.ToString();
        }

        /// <summary>
        /// Renders 5 × 10^(v+2). -2 is V, -1 is L and 0 is D. For 1 and 2, AllowCompactApostrophus
        /// selects ↁ or ↇ. Otherwise, and for every larger v, the text is IↃ followed by v more Ↄ,
        /// so 5000 without the compact flag becomes IↃↃ.
        /// </summary>
        private string GetHalfNumeral(int v)
        {
            var sb = new StringBuilder();

            switch(v)
            {
                case -2:
                    return "V";
                case -1:
                    return "L";
            }

            if (v < 3 && (v == 0 || _options.HasFlag(RomanNumeralOptions.AllowCompactApostrophus)))
            {
                sb.Append(_numerals[v * 2 + 5]);
            }
            else
            {
                sb.Append(_apostrophus500);
                sb.Append(_apostrophC, v);

                if (_options.HasFlag(RomanNumeralOptions.SeparateApostrophi))
                    sb.Append(' ');
            }

            return sb.ToString();
        }


        /// <summary>
        /// Renders 1000 × 10^n. With AllowCompactApostrophus, n of 0 to 2 gives count copies of ↀ,
        /// ↂ or ↈ. Otherwise n above 0, or the ApostrophusNotation flag, gives n Cs, then CIↃ, then
        /// n more Ↄ, so 10000 becomes CCIↃↃ. A plain 1000 becomes count Ms.
        /// </summary>
        private string GetMilleNumeral(int n, int count)
        {
            var result = new StringBuilder();

            if (n < 3 && _options.HasFlag(RomanNumeralOptions.AllowCompactApostrophus))
            {
                result.Append(_numerals[n * 2 + 6], count);

                if (_options.HasFlag(RomanNumeralOptions.SeparateApostrophi))
                    result.Append(' ');
            }
            else if (n > 0 || _options.HasFlag(RomanNumeralOptions.ApostrophusNotation))
            {
                if (n > 0)
                    result.Append('C', n);
                result.Append(_apostrophus1000);
                if (n > 0)
                    result.Append(_apostrophC, n);

                if (_options.HasFlag(RomanNumeralOptions.SeparateApostrophi))
                    result.Append(' ');
            }
            else
            {
                result.Append('M', count);
            }

            return result.ToString();
        }

        /// <summary>
        /// Below 5000 the value comes from the table. From 5000 up, x is the power of ten at or
        /// below the value and y is five times x. For 70000, x is 10000 and y is 50000, so 50000 is
        /// returned; for 30000, 10000 is returned.
        /// </summary>
        private static uint GetMaxRomanValue(uint value)
        {
            if (value >= 5000)
            {
                double lg = Math.Log10(value);
                uint x = (uint)Math.Exp(Math.Log(10) * Math.Floor(lg));
                ulong y = x * 5UL;

                return value >= y ? (uint)y : x;
            }

            foreach (uint v in _romValues)
            {
                if (value >= v)
                    return v;
            }
            // Reached only for zero, which BuildFromNumber excludes before its loop.
            throw new InvalidCastException("GetNumeral: internal error");
        }

        /// <summary>
        /// Expects one Roman value as produced by BuildFromNumber. Values of the form 5 × 10^k have
        /// an integer log10(value / 500) and go to GetHalfNumeral: 50 gives -1, 5000 gives 1.
        /// </summary>
        private string GetNumeral(uint value)
        {
            // If d = value / 500; d = 10 ^ lg == (100 * n / 500) for Ↄ[I]
            double v = value / 500.0;
            double lg = Math.Log10(v);
            double x = lg - Math.Truncate(lg);
            if (x == 0)
            {
                int z = (int)Math.Floor(lg);
                return GetHalfNumeral(z);
            }

            // If d = value / 1000; d = 10 ^ lg == (1000 * N-j / 1000) for C{j}I
            v = (double)value / 1000.0;
            // The remaining values are powers of ten, and n is log10(value / 1000). 1000 gives n 0
            // and count 1; 10000 gives n 1.
            lg = Math.Log10(v);
            int n = (int)Math.Floor(lg);
            if (n >= 0)
            {
                return GetMilleNumeral(n, (int)(value / Math.Pow(10, n + 3)));
            }
            // Below 1000, n is -3, -2 or -1, which picks I, X or C from the even indices of
            // _numerals.
            return new string(_numerals[(n + 3) * 2], 1);
        }

        private static uint GetValue(string token)
        {
            switch (token)
            {
                // Standard numerals.
                case "V":
                    return 5;
                case "X":
                    return 10;
                case "L":
                    return 50;
                case "D":
                    return 500;
                case "M":
                case "ↀ":
                    return 1000;
                case "ↁ":
                    return 5000;
                case "ↂ":
                    return 10000;
                case "ↇ":
                    return 50000;
                case "ↈ":
                    return 100000;
                default:
                    if (token.StartsWith("I")) // we can have multiple I<APOSTROPHUS> as the shortened form for I<APOSTROPHUS><APOSTROPHUS>...<APOSTROPHUS>
                    {
                        if (token.Length == 1)
                            return 1;

                        // IↃ is 500 and each further Ↄ multiplies it by ten, so IↃↃↃ gives 50000.
                        uint mul = 500;
                        for (int i = 2; i < token.Length && token[i] == _apostrophC; i++)
                        {
                            mul *= 10;
                        }
                        return mul;
                    }
                    else if (token.StartsWith("C")) // same case  C{0..2}I<APOSTROPHUS>
                    {
                        if (token.Length == 1)
                            return 100;

                        // Each leading C multiplies the value by ten and the Ↄ characters are not
                        // counted: CIↃ gives 1000 and CCIↃↃ gives 10000.
                        uint mul = 100;
                        for (int i = 0; i < token.Length && token[i] == 'C'; i++)
                        {
                            mul *= 10;
                        }
                        return mul;
                    }
                    break;
            }
            throw new Exception("GetValue: internal error.");
        }


        /// <summary>
        /// Implementation of the System.IConvertible interface.
        /// Throws exceptions for some of the functions that do not make sense.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            throw new InvalidCastException("Can not cast from roman numeral to boolean.");
        }

        public char ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(_value);
        }

        /// <summary>
        /// Like the other narrowing conversions, Convert throws OverflowException when the value
        /// exceeds the target range, for example 300 for ToSByte or ToByte.
        /// </summary>
        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(_value);
        }

        public byte ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(_value);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(_value);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(_value);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(_value);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return _value;
        }
        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(_value);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(_value);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(_value);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(_value);
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(_value);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException("Can not cast from roman numeral to DataTime");
        }

        public string ToString(IFormatProvider provider)
        {
            return _numeral;
        }

        /// <summary>
        /// Converts the numeric value rather than the text, so asking for a string gives digits
        /// such as "14" instead of "XIV".
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return Convert.ChangeType(_value, conversionType);
        }

        /// <summary>
        /// Compares values only, matching Equals, so two different spellings of the same number are
        /// equal.
        /// </summary>
        public static bool operator ==(RomanNumeral r1, RomanNumeral r2)
        {
            return r1?._value == r2?._value;
        }

        public static bool operator !=(RomanNumeral r1, RomanNumeral r2)
        {
            return r1?._value != r2?._value;
        }
    }
}
