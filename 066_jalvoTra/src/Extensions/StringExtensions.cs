/*
 * Cuts a string into consecutive fixed-length pieces, yielded lazily.
 */
namespace jalvoTra.Extensions
{
    using System;
    using System.Collections.Generic;

    internal static class StringExtensions
    {
        public static IEnumerable<String> SplitInParts(this String s, Int32 partLength)
        {
            // Being an iterator, these checks run only when enumeration starts.
            if (s == null)
                throw new ArgumentNullException("s");
            if (partLength <= 0)
                throw new ArgumentException("Part length has to be positive.", "partLength");

            for (var i = 0; i < s.Length; i += partLength)
                yield return s.Substring(i, Math.Min(partLength, s.Length - i));
        }
    }
}
