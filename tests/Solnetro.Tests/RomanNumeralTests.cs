/*
 * Checks RomanNumeral parsing, rendering, equality and conversion against fixed examples. Each
 * case builds a value with Parse, TryParse or the constructor and compares its Value or Numeral
 * property.
 */
using System;
using Solnetro;
using Xunit;

namespace Solnetro.Tests
{
    public class RomanNumeralTests
    {
        [Theory]
        [InlineData("XIV", 14u)]
        [InlineData("mcmxliv", 1944u)]
        [InlineData("ci)", 1000u)]
        [InlineData("IↃↃ", 5000u)]
        [InlineData("CCIↃↃ", 10000u)]
        [InlineData("IIX", 8u)]
        [InlineData("", 0u)]
        public void Parse_ReadsNumeralText(string text, uint expected)
        {
            Assert.Equal(expected, RomanNumeral.Parse(text).Value);
        }

        [Fact]
        public void Parse_RejectsBadCharacterAndLoneApostrophus()
        {
            // Parse throws on a character outside the numeral set, while TryParse returns false
            // and a null result; a lone Ↄ is rejected.
            Assert.Throws<ArgumentException>(() => RomanNumeral.Parse("XQ"));
            Assert.False(RomanNumeral.TryParse("XQ", out var bad));
            Assert.Null(bad);
            Assert.False(RomanNumeral.TryParse("Ↄ", out _));
            Assert.True(RomanNumeral.TryParse("MMXXIV", out var good));
            Assert.Equal(2024u, good.Value);
        }

        [Fact]
        public void IsValidNumeral_ChecksCharactersNotOrder()
        {
            // IsValidNumeral checks only the characters: VX passes and reads as 10 - 5 = 5, while
            // lowercase text fails even though Parse accepts it.
            Assert.True(RomanNumeral.IsValidNumeral("VX"));
            Assert.Equal(5u, RomanNumeral.Parse("VX").Value);
            Assert.False(RomanNumeral.IsValidNumeral("xiv"));
        }

        [Theory]
        [InlineData(1944u, RomanNumeralOptions.None, "MDCCCCXXXXIIII")]
        [InlineData(1944u, RomanNumeralOptions.SubtractNotation, "MCMXLIV")]
        [InlineData(504u, RomanNumeralOptions.SubtractNotation, "DIV")]
        [InlineData(2000u, RomanNumeralOptions.ApostrophusNotation, "CIↃCIↃ")]
        [InlineData(5000u, RomanNumeralOptions.None, "IↃↃ")]
        [InlineData(5000u, RomanNumeralOptions.AllowCompactApostrophus, "ↁ")]
        [InlineData(10000u, RomanNumeralOptions.None, "CCIↃↃ")]
        [InlineData(10000u, RomanNumeralOptions.AllowCompactApostrophus, "ↂ")]
        [InlineData(15000u, RomanNumeralOptions.SeparateApostrophi, "CCIↃↃ IↃↃ ")]
        [InlineData(0u, RomanNumeralOptions.None, "")]
        public void Number_RendersWithOptions(uint number, RomanNumeralOptions options, string expected)
        {
            Assert.Equal(expected, new RomanNumeral(number, options).Numeral);
        }

        [Theory]
        [InlineData(4000u, RomanNumeralOptions.SubtractNotation)]
        [InlineData(60000u, RomanNumeralOptions.None)]
        public void Number_RoundTripsThroughText(uint number, RomanNumeralOptions options)
        {
            // The rendered text must parse back to the same number, including 4000 and 60000.
            Assert.Equal(number, RomanNumeral.Parse(new RomanNumeral(number, options).Numeral).Value);
        }

        [Fact]
        public void Equality_LooksAtValueOnly()
        {
            // Equality and the hash code use only the value, so IIII and IV (both 4) are equal;
            // comparing with null must not throw.
            var a = RomanNumeral.Parse("IIII");
            var b = RomanNumeral.Parse("IV");
            Assert.True(a == b);
            Assert.False(a != b);
            Assert.True(a.Equals(b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.True(a != RomanNumeral.Parse("V"));
            Assert.False(a == null);
            Assert.True(a != null);
            Assert.False(a.Equals("IV"));
        }

        [Fact]
        public void Convertible_ConvertsTheValue()
        {
            var r = RomanNumeral.Parse("CCC");
            Assert.Equal(300, Convert.ToInt32(r));
            // ToType to string gives the decimal digits, but Convert.ChangeType to string uses the
            // IConvertible ToString, which gives the numeral.
            Assert.Equal("300", r.ToType(typeof(string), null));
            Assert.Equal("CCC", Convert.ChangeType(r, typeof(string)));
            // 300 does not fit in a byte, so OverflowException is expected; bool and DateTime are
            // refused with InvalidCastException.
            Assert.Throws<OverflowException>(() => Convert.ToByte(r));
            Assert.Throws<InvalidCastException>(() => Convert.ToBoolean(r));
            Assert.Throws<InvalidCastException>(() => Convert.ToDateTime(r));
        }
    }
}
