/*
 * Flags that choose how RomanNumeral renders a number as text. None gives the plain additive form.
 */
using System;

namespace Solnetro
{
    [Flags]
    public enum RomanNumeralOptions
    {
        None = 0,
        SubtractNotation = 1,
        ApostrophusNotation = 2,
        AllowCompactApostrophus = 4,
        SeparateApostrophi = 8,
    }
}
