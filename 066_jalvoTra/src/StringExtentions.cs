/*
 * String helpers that compare text and that find or replace template tags in HTML where "<%" and
 * "%>" may arrive encoded as "&lt;%" and "%&gt;". Both tag methods decode those two sequences
 * first, so one tag matches either form.
 */
using System.Text.RegularExpressions;

namespace jalvoTra
{
    public static class StringExtentions
    {
        /// <summary>
        /// Two nulls are equal and one null is not; otherwise the trimmed strings are compared
        /// ordinally, ignoring case, so " Abc" equals "abc ".
        /// </summary>
        public static bool IsEquals(this string text, string textToCompare)
        {
            if (text == null || textToCompare == null)
            {
                return text == null && textToCompare == null;
            }

            return System.String.Equals(text.Trim(), textToCompare.Trim(), System.StringComparison.OrdinalIgnoreCase);
        }

        public static string ReplaceTagsToContent(this string text, string tag, string replacetext)
        {
            if (string.IsNullOrEmpty(text)) { return ""; }
            text = Regex.Replace(text, "&lt;%", "<%", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%&gt;", "%>", RegexOptions.IgnoreCase);

            #region delete tags in the contract description if no weekday is included in the campaign

            // Before a blank replacement is applied, whole paragraphs holding only the tag are
            // removed, and then the tag with any trailing breaks, so no empty lines are left. The
            // tag is used as a regex pattern, so characters such as "." or "(" act as pattern
            // syntax.
            if (string.IsNullOrWhiteSpace(replacetext))
            {
                replacetext = "";

                string pattern = "<p class=\"[a-zA-Z0-9]*\"><span class=\"[a-zA-Z0-9]*\">" + tag + "[br/<>\\s]*?</span></p>"; //parent paragraph
                text = Regex.Replace(text, pattern, replacetext, RegexOptions.IgnoreCase);

                pattern = tag + "(<br/>)*"; //normal child span text
                text = Regex.Replace(text, pattern, replacetext, RegexOptions.IgnoreCase);
            }

            #endregion

            return Regex.Replace(text, tag, replacetext, RegexOptions.IgnoreCase);
        }

        public static bool ContainsTag(this string text, string tag)
        {
            text = Regex.Replace(text, "&lt;%", "<%", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%&gt;", "%>", RegexOptions.IgnoreCase);

            // Unlike the case-insensitive replacement, this check is ordinal and case-sensitive.
            return text.Contains(tag);
        }
    }
}
