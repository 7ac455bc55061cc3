using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace jalvoTra
{
    /// <summary>String tests the screens use: SQL LIKE matching and whether a file is in use.</summary>
    public static class LikeAndFileExtensions
    {
        /// <summary>
        /// Whether the text matches the pattern as SQL LIKE does: % stands for any run of
        /// characters, _ for one character, [..] for one of a set; the whole text must match and
        /// case counts (callers lower both sides for a case-blind test).
        /// </summary>
        public static bool SQLLike(this string value, string pattern)
        {
            if (value == null || pattern == null) return false;
            var regex = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '%') regex.Append(".*");
                else if (c == '_') regex.Append('.');
                else if (c == '[')
                {
                    int end = pattern.IndexOf(']', i + 1);
                    if (end < 0) { regex.Append(@"\["); continue; }
                    string set = pattern.Substring(i + 1, end - i - 1);
                    regex.Append('[').Append(set.StartsWith("^") ? "^" + Regex.Escape(set.Substring(1)).Replace(@"\-", "-") : Regex.Escape(set).Replace(@"\-", "-")).Append(']');
                    i = end;
                }
                else regex.Append(Regex.Escape(c.ToString()));
            }
            regex.Append('$');
            return Regex.IsMatch(value, regex.ToString(), RegexOptions.Singleline);
        }

        /// <summary>Whether the file exists and another process holds it so that it can't be opened for reading and writing.</summary>
        public static bool IsFileLocked(this string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return false;
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    return false;
            }
            catch (IOException)
            {
                return true;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
