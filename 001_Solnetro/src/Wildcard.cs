/*
 * Treats a shell-style wildcard pattern as a regular expression, where * matches any run of
 * characters and ? matches exactly one; all other characters match literally.
 */
using System.Text.RegularExpressions;

namespace Solnetro
{
    public class Wildcard : Regex
    {
        public Wildcard(string pattern, bool oneline = false) : base(WildcardToRegex(pattern, oneline)) { }
        public Wildcard(string pattern, RegexOptions options, bool oneline = false) : base(WildcardToRegex(pattern, oneline), options) { }

        public static string WildcardToRegex(string wildcardPattern, bool oneline)
        {
            // Escaping first keeps other characters literal, then the escaped * and ? become .*
            // and .: "a*.txt" gives "a.*\.txt". oneline anchors the pattern so it must match the
            // whole input.
            var regex = Escape(wildcardPattern).Replace(@"\*", ".*").Replace(@"\?", ".");
            return oneline ? $"^{regex}$" : regex;
        }
    }
}
