/*
 * Uses the Solnetro helpers as a caller would: a Roman numeral both ways, a copyright line, a
 * wildcard match and a struct written to a stream and read back.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using Solnetro;

var year = new RomanNumeral(1999, RomanNumeralOptions.SubtractNotation);
Console.WriteLine($"1999 -> {year.Numeral}");
Console.WriteLine($"MMXXVI -> {RomanNumeral.Parse("MMXXVI").Value}");
Console.WriteLine(StringEx.FormatCopyright(2019, 2026, "Solnetro", true, RomanNumeralOptions.SubtractNotation, RomanNumeralOptions.SubtractNotation));
Console.WriteLine($"'report-*.txt' matches 'report-2026.txt': {new Wildcard("report-*.txt", true).IsMatch("report-2026.txt")}");

using var stream = new MemoryStream();
stream.WriteStruct(new Point { X = 3, Y = -4 });
stream.Rewind();
var point = stream.ReadStruct<Point>();
Console.WriteLine($"Point read back: X={point.X} Y={point.Y}");

[StructLayout(LayoutKind.Sequential)]
struct Point
{
    public int X;
    public int Y;
}
