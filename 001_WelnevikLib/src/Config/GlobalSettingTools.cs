/*
 * Compares two codes for equality, ignoring case and one pair of enclosing braces, so "{ab12}" and
 * "AB12" match.
 */
using System;

namespace Welnevik.Lib.Config
{
    public static class GlobalSettingTools
    {
        /// <summary>
        /// An argument loses its first and last character only when it both starts with "{" and
        /// ends with "}"; inner braces are kept. Neither argument may be null.
        /// </summary>
        public static bool CompareCode(string p1, string p2)
        {
            var ret = false;
            var m1 = p1;
            var m2 = p2;

            if (p1.StartsWith("{") && p1.EndsWith("}"))
            {
                m1 = p1.Substring(1, p1.Length - 2);
            }
            if (p2.StartsWith("{") && p2.EndsWith("}"))
            {
                m2 = p2.Substring(1, p2.Length - 2);
            }

            if (string.Compare(m1, m2, true) == 0)
            {
                ret = true;
            }

            return ret;
        }
    }
}
