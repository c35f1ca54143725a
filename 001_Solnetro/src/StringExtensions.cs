using System.IO;
using System.Globalization;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Solnetro
{
    public static class CharEx
    {
        /// <summary>
        /// Returns 0 to 15 for hex digits in either case and -1 for other characters above '9'. A
        /// character below '0' gives its negative difference unchanged, so callers test for a
        /// result below 0 rather than for -1.
        /// </summary>
        public static int ToNibble(this char c)
        {
            int val = c - '0';

            if (val > 9) // i.e. c > '9'
            {
                // For 'a' the difference 49 becomes 17 after masking, and subtracting 7 gives 10.
                val &= 0x5F; // toupper
                val -= 7; // eliminate the gap betwen '9' and 'A'

                if (val < 10 || val > 15) // < 'A' or > 'F'
                {
                    val = -1; // error
                }
            }

            return val;
        }
    }


    public static class StringEx
    {
        private const string _base36Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public static string ComputeMD5Hash(this string s)
        {
            // Hashes the UTF-8 bytes of the string and returns the 16-byte digest encoded as
            // Base64.
            using var md5 = MD5.Create();
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            byte[] hash = md5.ComputeHash(bytes);
            return Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Converts a string of alphanumeric characters into a long.
        /// Therefore not really base36, but a special serialization scheme.
        /// </summary>
        /// <param name="s">The string to convert.</param>
        /// <returns>-1 on unknown character, value on success.</returns>
        public static long FromBase36String(this string s)
        {
            // Reads digits case-insensitively, most significant first, after trimming: "1z" gives
            // 1 × 36 + 35 = 71. An empty or blank string gives 0.
            long val = 0;
            foreach (char c in s.Trim())
            {
                int nval = _base36Chars.IndexOf(char.ToUpper(c));
                if (nval < 0)
                {
                    return -1;
                }
                val *= 36;
                val += nval;
            }

            return val;
        }

        /// <summary>
        /// The years are cast to uint for RomanNumeral. args may carry up to two
        /// RomanNumeralOptions, the first for from and the second for until; other entries, and all
        /// of args when romanic is false, are ignored.
        /// </summary>
        public static string FormatCopyright(int from, int until, string copyrightHolder, bool romanic, params object[] args)
        {
            if (romanic)
            {
                RomanNumeralOptions firstOptions = RomanNumeralOptions.None;
                RomanNumeralOptions secondOptions = RomanNumeralOptions.None;
                if (args is not null)
                {
                    if (args.Length >= 1 && args[0] is RomanNumeralOptions rom)
                    {
                        firstOptions = rom;
                    }
                    if (args.Length >= 2 && args[1] is RomanNumeralOptions rom1)
                    {
                        secondOptions = rom1;
                    }
                }
                RomanNumeral fromRom = new((uint)from, firstOptions);
                RomanNumeral untilRom = new((uint)until, secondOptions);
                return $"Copyright © {fromRom.Numeral}-{untilRom.Numeral} {copyrightHolder}";
            }
            else
            {
                return $"Copyright © {from}-{until} {copyrightHolder}";
            }
        }

        public static string Quote(this string s, char quote = '"')
        {
            StringBuilder sb = new();
            sb.Append(quote);
            sb.Append(s);
            sb.Append(quote);
            return sb.ToString();
        }

        public static string QuoteIf(this string s, bool condition, char quote = '"')
        {
            return condition ? s.Quote(quote) : s;
        }

        public static bool StartsWithLetter(this string s)
        {
            return !string.IsNullOrEmpty(s) && char.IsLetter(s, 0);
        }

        public static bool StartsWithNumber(this string s)
        {
            return !string.IsNullOrEmpty(s) && char.IsNumber(s, 0);
        }

        public static string StripPostfix(this string s, string postfix)
        {
            // Only trailing spaces are trimmed after the postfix is removed, whereas StripPrefix
            // trims both ends.
            return s.EndsWith(postfix) ? s[0..^postfix.Length].TrimEnd(' ') : s;
        }

        public static string StripPrefix(this string s, string prefix)
        {
            if (!s.StartsWith(prefix))
                return s;

            return s[prefix.Length..].Trim();
        }

        public static string ToBase36String(long value)
        {
            StringBuilder sb = new();
            // Digits are produced least significant first and reversed afterwards: 71 gives "Z1",
            // which is returned as "1Z". The do-while loop makes 0 yield "0".
            do
            {
                sb.Append(_base36Chars[(int)(value % 36)]);
                value /= 36;
            } while (value > 0);
            return new string(sb.ToString().Reverse().ToArray());
        }

        /// <summary>
        /// Each pair of characters forms one byte, high nibble first: "1a" gives 0x10 + 0x0A = 26.
        /// An error message reports the index of the bad character.
        /// </summary>
        public static byte[] ToByteArray(this string s)
        {
            int l = s.Length;
            if ((l & 1) != 0)
            {
                throw new ArgumentException("Invalid hex string (length should be even)");
            }

            byte[] ret = new byte[l / 2];
            for (int i = 0, j = 0; i < l; j++)
            {
                int nval = s[i].ToNibble();
                if (nval < 0)
                {
                    throw new ArgumentException(string.Format("Invalid character in hex string at position {0}", i));
                }
                nval <<= 4; // * 16. Hint: We can't "<<=" to a byte.
                ++i;
                int n2 = s[i].ToNibble();
                if (n2 < 0)
                {
                    throw new ArgumentException(string.Format("Invalid character in hex string at position {0}", i));
                }
                ++i;

                ret[j] = (byte)(nval + n2);
            }
            return ret;
        }

        public static string ToProper(this string s)
        {
            // Uses the current culture's TextInfo; ToTitleCase leaves words written entirely in
            // capitals unchanged.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s);
        }


        public static string ToProper(this string s, CultureInfo cultureInfo)
        {
            return cultureInfo.TextInfo.ToTitleCase(s);
        }

        public static string Unquote(this string s, string quote = "\"")
        {
            // Removes exactly one character from each end, whatever the length of quote.
            return (s.Length > 1 && s.StartsWith(quote) && s.EndsWith(quote)) ? s[1..^1] : s;
        }
    }
}
