// Stand-in for Telerik's WPF controls: writes the in-memory workbook as an xlsx file (text cells,
// bold, solid fills, merged cells, row outline levels and column widths).
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
{
    public interface IWorkbookFormatProvider
    {
        void Export(Workbook workbook, Stream output);
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.Markup
{
    public enum XlsxFontFamilyScheme
    {
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    public class XlsxFormatProvider : IWorkbookFormatProvider
    {
        /// <summary>
        /// Every cell is written here as an inline text string, so numbers are exported as text.
        /// Formats set with SetFormat are never written, whereas Telerik's xlsx export keeps value
        /// types and number formats.
        /// </summary>
        public void Export(Workbook workbook, Stream output)
        {
            var sheets = workbook.Worksheets.ToList();
            var styles = new List<(bool Bold, string Fill)> { (false, null) };
            var fills = new List<string>();

            using (var zip = new ZipArchive(output, ZipArchiveMode.Create, true))
            {
                var types = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>");
                var book = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>");
                var bookRels = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");

                for (int i = 0; i < sheets.Count; i++)
                {
                    int n = i + 1;
                    types.Append($"<Override PartName=\"/xl/worksheets/sheet{n}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>");
                    book.Append($"<sheet name=\"{Escape(sheets[i].Name ?? "Sheet" + n)}\" sheetId=\"{n}\" r:id=\"rId{n}\"/>");
                    bookRels.Append($"<Relationship Id=\"rId{n}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet{n}.xml\"/>");
                    Write(zip, $"xl/worksheets/sheet{n}.xml", SheetXml(sheets[i], styles, fills));
                }

                bookRels.Append($"<Relationship Id=\"rId{sheets.Count + 1}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles\" Target=\"styles.xml\"/></Relationships>");
                Write(zip, "[Content_Types].xml", types.Append("</Types>").ToString());
                Write(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Write(zip, "xl/workbook.xml", book.Append("</sheets></workbook>").ToString());
                Write(zip, "xl/_rels/workbook.xml.rels", bookRels.ToString());
                Write(zip, "xl/styles.xml", StylesXml(styles, fills));
            }
        }

        private static string SheetXml(Worksheet sheet, List<(bool Bold, string Fill)> styles, List<string> fills)
        {
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">");
            if (sheet.ColumnWidths.Count > 0)
            {
                xml.Append("<cols>");
                foreach (var width in sheet.ColumnWidths.OrderBy(w => w.Key))
                {
                    xml.Append($"<col min=\"{width.Key + 1}\" max=\"{width.Key + 1}\" width=\"{width.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)}\" customWidth=\"1\"/>");
                }

                xml.Append("</cols>");
            }

            xml.Append("<sheetData>");
            var rows = sheet.Data.Keys.Select(k => k.RowIndex).Concat(sheet.OutlineLevels.Keys).Distinct().OrderBy(r => r);
            foreach (int row in rows)
            {
                sheet.OutlineLevels.TryGetValue(row, out int level);
                xml.Append($"<row r=\"{row + 1}\"" + (level > 0 ? $" outlineLevel=\"{level}\"" : string.Empty) + ">");
                foreach (var cell in sheet.Data.Where(p => p.Key.RowIndex == row).OrderBy(p => p.Key.ColumnIndex))
                {
                    // Only solid pattern fills are exported here; any other fill is dropped,
                    // unlike Telerik. WPF's Color.ToString gives #AARRGGBB, so removing the #
                    // leaves the ARGB hex that the rgb attribute takes.
                    string fill = (cell.Value.Fill as PatternFill)?.PatternType == PatternType.Solid
                        ? ((PatternFill)cell.Value.Fill).PatternColor.ToString().Substring(1)
                        : null;
                    if (fill != null && !fills.Contains(fill))
                    {
                        fills.Add(fill);
                    }

                    var style = (cell.Value.IsBold, fill);
                    int styleIndex = styles.IndexOf(style);
                    if (styleIndex < 0)
                    {
                        styles.Add(style);
                        styleIndex = styles.Count - 1;
                    }

                    xml.Append($"<c r=\"{Reference(row, cell.Key.ColumnIndex)}\" s=\"{styleIndex}\" t=\"inlineStr\"><is><t xml:space=\"preserve\">{Escape(cell.Value.Value ?? string.Empty)}</t></is></c>");
                }

                xml.Append("</row>");
            }

            xml.Append("</sheetData>");
            if (sheet.MergedRanges.Count > 0)
            {
                xml.Append($"<mergeCells count=\"{sheet.MergedRanges.Count}\">");
                foreach (var range in sheet.MergedRanges)
                {
                    xml.Append($"<mergeCell ref=\"{Reference(range.FromIndex.RowIndex, range.FromIndex.ColumnIndex)}:{Reference(range.ToIndex.RowIndex, range.ToIndex.ColumnIndex)}\"/>");
                }

                xml.Append("</mergeCells>");
            }

            return xml.Append("</worksheet>").ToString();
        }

        private static string StylesXml(List<(bool Bold, string Fill)> styles, List<string> fills)
        {
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">");
            xml.Append("<fonts count=\"2\"><font><sz val=\"11\"/><name val=\"Calibri\"/></font><font><b/><sz val=\"11\"/><name val=\"Calibri\"/></font></fonts>");
            xml.Append($"<fills count=\"{fills.Count + 2}\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill>");
            foreach (string fill in fills)
            {
                xml.Append($"<fill><patternFill patternType=\"solid\"><fgColor rgb=\"{fill}\"/><bgColor rgb=\"{fill}\"/></patternFill></fill>");
            }

            xml.Append("</fills><borders count=\"1\"><border/></borders><cellStyleXfs count=\"1\"><xf/></cellStyleXfs>");
            xml.Append($"<cellXfs count=\"{styles.Count}\">");
            foreach (var style in styles)
            {
                int fillId = style.Fill == null ? 0 : fills.IndexOf(style.Fill) + 2;
                xml.Append($"<xf fontId=\"{(style.Bold ? 1 : 0)}\" fillId=\"{fillId}\" borderId=\"0\" xfId=\"0\"" + (style.Bold ? " applyFont=\"1\"" : string.Empty) + (fillId > 0 ? " applyFill=\"1\"" : string.Empty) + "/>");
            }

            return xml.Append("</cellXfs></styleSheet>").ToString();
        }

        private static string Reference(int row, int column)
        {
            string letters = string.Empty;
            for (int c = column + 1; c > 0; c = (c - 1) / 26)
            {
                letters = (char)('A' + (c - 1) % 26) + letters;
            }

            return letters + (row + 1);
        }

        private static string Escape(string text)
        {
            return SecurityElement.Escape(text);
        }

        private static void Write(ZipArchive zip, string name, string content)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                writer.Write(content);
            }
        }
    }
}
