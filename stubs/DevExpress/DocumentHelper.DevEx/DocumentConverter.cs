// Stand-in for the text conversions of the commercial document library (DocumentHelper.DevEx.DocumentConverter):
// HTML to plain text and plain text to HTML, done with regular expressions and WebUtility.
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace DocumentHelper.DevEx
{
    public static class DocumentConverter
    {
        private static readonly Regex Hidden = new Regex(@"<(head|style|script)\b[^>]*>.*?</\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex LineBreak = new Regex(@"<br\s*/?>|</(p|div|li|tr|h[1-6])\s*>", RegexOptions.IgnoreCase);
        private static readonly Regex Tag = new Regex(@"<[^>]*>");

        /// <summary>
        /// The text of an HTML fragment: line breaks, paragraphs and blocks become new lines, other
        /// tags are dropped and entities decoded. Text that is not HTML comes back as it is.
        /// </summary>
        public static string ConvertHtmlToPlainText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;

            string text = html.Replace("\r", "").Replace("\n", "");
            text = Hidden.Replace(text, "");
            text = LineBreak.Replace(text, "\n");
            text = Tag.Replace(text, "");
            text = WebUtility.HtmlDecode(text).Replace('\u00A0', ' ');

            var lines = text.Split('\n').Select(l => l.TrimEnd());
            return string.Join("\r\n", lines).Trim('\r', '\n');
        }

        private static readonly Regex Body = new Regex(@"<body\b[^>]*>(.*?)</body\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Style = new Regex(@"<style\b[^>]*>.*?</style\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// A stored whole HTML document as mail body markup: the content of its body, with the
        /// document's style blocks kept in front so the formatting survives. A fragment without a
        /// body element comes back as it is.
        /// </summary>
        public static string GetHtmlEmailFormat(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            var body = Body.Match(html);
            if (!body.Success)
                return html;
            var styles = string.Concat(Style.Matches(html.Substring(0, body.Index)).Cast<Match>().Select(m => m.Value));
            return styles + body.Groups[1].Value.Trim();
        }

        /// <summary>
        /// The text as HTML in the given font: characters encoded, each line ended by a line break.
        /// </summary>
        public static string PlainTextToHtml(string text, Font font)
        {
            var lines = (text ?? string.Empty).Replace("\r\n", "\n").Split('\n').Select(WebUtility.HtmlEncode);
            string body = string.Join("<br/>", lines);
            if (font == null)
                return "<div>" + body + "</div>";

            return string.Format(CultureInfo.InvariantCulture, "<div style=\"font-family:{0};font-size:{1}pt\">{2}</div>",
                font.FontFamily.Name, font.SizeInPoints, body);
        }
    }
}
