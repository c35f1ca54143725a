/*
 * Cultures used for fixed-format text such as numbers in markup parameters.
 */
using System.Globalization;

namespace Solnetro
{
    public static class Cultures
    {
        public static readonly CultureInfo EnUS = CultureInfo.GetCultureInfo("en-US");
    }
}
