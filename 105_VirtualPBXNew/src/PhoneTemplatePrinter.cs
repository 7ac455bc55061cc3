using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace PhoneTemplatePrinter
{
    /// <summary>
    /// Writes the label sheet of a phone's function keys: one page per row of the "Keys" table
    /// (Extension, PhoneType, Name, Key-1 … Key-n), as an HTML document in the chosen folder, ready
    /// to print on the phone's paper insert.
    /// </summary>
    public static class PrintDocument
    {
        /// <summary>Writes the sheet for the phone type's own layout.</summary>
        public static void Print(DataSet dsMerge, string folderName, string phoneType)
        {
            Write(dsMerge, folderName, phoneType, null);
        }

        /// <summary>
        /// Writes the sheet for a chosen template; labels are cut to the template's length when it
        /// has one.
        /// </summary>
        public static void Print(DataSet dsMerge, string folderName, int funcKeyDocRecId, int? funcKeyLabelMaxLen)
        {
            Write(dsMerge, folderName, "template" + funcKeyDocRecId, funcKeyLabelMaxLen);
        }

        /// <summary>Writes the sheet and returns the file's path.</summary>
        public static string GetDocumentPath(DataSet dsMerge, string folderName, string phoneType)
        {
            return Write(dsMerge, folderName, phoneType, null);
        }

        private static string Write(DataSet dsMerge, string folderName, string layout, int? labelMaxLen)
        {
            if (dsMerge == null || !dsMerge.Tables.Contains("Keys"))
                throw new ArgumentException("The data has no Keys table.", nameof(dsMerge));
            Directory.CreateDirectory(folderName);

            var keys = dsMerge.Tables["Keys"];
            var keyColumns = keys.Columns.Cast<DataColumn>().Where(c => c.ColumnName.StartsWith("Key-", StringComparison.Ordinal)).ToList();
            string extension = keys.Rows.Count > 0 ? Convert.ToString(keys.Rows[0]["Extension"]) : "";

            var html = new StringBuilder();
            html.AppendLine("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(layout) + "</title>");
            html.AppendLine("<style>table{border-collapse:collapse}td{border:1px solid #000;padding:2px 6px;font:9pt sans-serif}</style></head><body>");
            foreach (DataRow row in keys.Rows)
            {
                html.AppendLine("<h3>" + WebUtility.HtmlEncode(Convert.ToString(row["Extension"])) + " " + WebUtility.HtmlEncode(Convert.ToString(row["Name"])) + " (" + WebUtility.HtmlEncode(Convert.ToString(row["PhoneType"])) + ")</h3>");
                html.AppendLine("<table>");
                foreach (var column in keyColumns)
                {
                    string label = row[column] == DBNull.Value ? "" : Convert.ToString(row[column]);
                    if (labelMaxLen.HasValue && label.Length > labelMaxLen.Value)
                        label = label.Substring(0, labelMaxLen.Value);
                    html.AppendLine("<tr><td>" + WebUtility.HtmlEncode(column.ColumnName.Substring(4)) + "</td><td>" + WebUtility.HtmlEncode(label) + "</td></tr>");
                }
                html.AppendLine("</table>");
            }
            html.AppendLine("</body></html>");

            string fileName = string.Join("_", new[] { extension, layout }.Where(s => !string.IsNullOrEmpty(s)));
            foreach (char c in Path.GetInvalidFileNameChars())
                fileName = fileName.Replace(c, '_');
            string path = Path.Combine(folderName, fileName + ".html");
            File.WriteAllText(path, html.ToString(), Encoding.UTF8);
            return path;
        }
    }
}
