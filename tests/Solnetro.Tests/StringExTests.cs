using System;
using System.Globalization;
using Solnetro;
using Xunit;

namespace Solnetro.Tests
{
    public class StringExTests
    {
        [Fact]
        public void FormatCopyright_PlainAndRoman()
        {
            Assert.Equal("Copyright © 2020-2024 Me", StringEx.FormatCopyright(2020, 2024, "Me", false, RomanNumeralOptions.SubtractNotation));
            // In this overload the subtract option shapes only the start year (MCMXCIX), and 2024
            // stays additive as MMXXIIII.
            Assert.Equal("Copyright © MCMXCIX-MMXXIIII Me",
                StringEx.FormatCopyright(1999, 2024, "Me", true, RomanNumeralOptions.SubtractNotation));
            // With a string before the options the roles swap: 1999 is additive and only 2024 uses
            // subtraction.
            Assert.Equal("Copyright © MDCCCCLXXXXVIIII-MMXXIV Me",
                StringEx.FormatCopyright(1999, 2024, "Me", true, "ignored", RomanNumeralOptions.SubtractNotation));
            // Null options still render both years in Roman numerals, 2000 as MM.
            Assert.Equal("Copyright © MM-MM Me", StringEx.FormatCopyright(2000, 2000, "Me", true, null));
        }

        [Fact]
        public void QuoteAndUnquote()
        {
            Assert.Equal("\"a\"", "a".Quote());
            Assert.Equal("'a'", "a".QuoteIf(true, '\''));
            Assert.Equal("a", "a".QuoteIf(false));
            // Only a matching pair of quotes is removed; a string with an unclosed quote, or a
            // single quote mark, comes back unchanged.
            Assert.Equal("x", "\"x\"".Unquote());
            Assert.Equal("\"x", "\"x".Unquote());
            Assert.Equal("\"", "\"".Unquote());
        }

        [Fact]
        public void StripPrefixAndPostfix()
        {
            // The prefix and the space after it are removed; " name  .bak" also loses the spaces
            // before the postfix but keeps its leading space.
            Assert.Equal("Smith", "Mr. Smith".StripPrefix("Mr."));
            Assert.Equal("Mrs Smith", "Mrs Smith".StripPrefix("Mr."));
            Assert.Equal(" name", " name  .bak".StripPostfix(".bak"));
            Assert.Equal("name.txt", "name.txt".StripPostfix(".bak"));
        }

        [Fact]
        public void ToProperAndStartsWith()
        {
            Assert.Equal("Hello World", "hello world".ToProper(CultureInfo.InvariantCulture));
            Assert.True("a1".StartsWithLetter());
            Assert.False("1a".StartsWithLetter());
            // Empty and null strings give false rather than throwing.
            Assert.False("".StartsWithLetter());
            Assert.True("1a".StartsWithNumber());
            Assert.False("a1".StartsWithNumber());
            Assert.False(((string)null).StartsWithNumber());
        }

        [Fact]
        public void Base36_BothWays()
        {
            // 71 = 1 * 36 + 35, and 35 is the digit Z, so the result is "1Z".
            Assert.Equal("1Z", StringEx.ToBase36String(71));
            Assert.Equal("0", StringEx.ToBase36String(0));
            // The input is trimmed and read case-insensitively; empty input gives 0, and an
            // invalid character gives -1.
            Assert.Equal(71, " 1z ".FromBase36String());
            Assert.Equal(0, "".FromBase36String());
            Assert.Equal(-1, "1-".FromBase36String());
        }

        [Fact]
        public void Hex_ToByteArrayAndNibble()
        {
            // Two hex digits of either case make one byte; odd length, a non-hex character or a
            // leading space is rejected, and the message gives the index of the bad character.
            Assert.Equal(new byte[] { 0x1a, 0xff }, "1aFF".ToByteArray());
            Assert.Equal(-1, 'g'.ToNibble());
            Assert.Throws<ArgumentException>(() => "abc".ToByteArray());
            var e = Assert.Throws<ArgumentException>(() => "1g".ToByteArray());
            Assert.Contains("position 1", e.Message);
            Assert.Throws<ArgumentException>(() => " 1".ToByteArray());
        }

        [Fact]
        public void ComputeMD5Hash_GivesBase64Digest()
        {
            // The digest of the empty string, in Base64.
            Assert.Equal("1B2M2Y8AsgTpgAmY7PhCfg==", "".ComputeMD5Hash());
        }

        /// <summary>
        /// With oneline true the pattern must reach the end of the input, so "a.txt.bak" fails;
        /// with false a partial match is enough. '?' matches exactly one character, and '.' is
        /// literal.
        /// </summary>
        [Theory]
        [InlineData("*.txt", "a.txt", true, true)]
        [InlineData("*.txt", "a.txt.bak", true, false)]
        [InlineData("*.txt", "a.txt.bak", false, true)]
        [InlineData("a?c", "abc", true, true)]
        [InlineData("a?c", "ac", true, false)]
        [InlineData("a.c", "abc", true, false)]
        public void Wildcard_Matches(string pattern, string input, bool oneline, bool expected)
        {
            Assert.Equal(expected, new Wildcard(pattern, oneline).IsMatch(input));
        }
    }
}
