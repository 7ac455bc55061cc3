// Stand-in for the spreadsheet part of the commercial document library (DocumentHelper.DevEx.ExcelService):
// reads .xlsx (DocumentFormat.OpenXml) and .csv files into a DataTable and writes a DataTable as CSV.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DocumentHelper.DevEx
{
    public static partial class ExcelService
    {
        /// <summary>
        /// Reads a sheet (the first one when no name is given) of an .xlsx file, or a .csv file, into
        /// a table of text columns named after the first row.
        /// </summary>
        public static DataTable GetDataTableFromFile(string fileName, string sheetName = null)
        {
            var rows = string.Equals(Path.GetExtension(fileName), ".csv", StringComparison.OrdinalIgnoreCase)
                ? ReadCsv(fileName)
                : ReadXlsx(fileName, sheetName);

            var table = new DataTable(sheetName ?? Path.GetFileNameWithoutExtension(fileName));
            if (rows.Count == 0)
            {
                return table;
            }

            foreach (var header in rows[0])
            {
                var name = string.IsNullOrWhiteSpace(header) ? "Column" + (table.Columns.Count + 1) : header.Trim();
                while (table.Columns.Contains(name))
                {
                    name += "_";
                }
                table.Columns.Add(name, typeof(string));
            }

            foreach (var cells in rows.Skip(1))
            {
                if (cells.All(string.IsNullOrWhiteSpace))
                {
                    continue;
                }
                var row = table.NewRow();
                for (int i = 0; i < table.Columns.Count && i < cells.Count; i++)
                {
                    row[i] = cells[i];
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Reads the first sheet of an .xlsx file, or a .csv file, into a data set of one table. With
        /// firstRowHasHeaders the first row names the columns; otherwise the columns are Column1,
        /// Column2, ... and the first row is data.
        /// </summary>
        public static DataSet GetDataSetFromFile(string fileName, bool firstRowHasHeaders)
        {
            var dataSet = new DataSet();
            if (firstRowHasHeaders)
            {
                dataSet.Tables.Add(GetDataTableFromFile(fileName));
                return dataSet;
            }

            var rows = string.Equals(Path.GetExtension(fileName), ".csv", StringComparison.OrdinalIgnoreCase)
                ? ReadCsv(fileName)
                : ReadXlsx(fileName, null);
            var table = new DataTable(Path.GetFileNameWithoutExtension(fileName));
            int columns = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
            for (int i = 1; i <= columns; i++)
            {
                table.Columns.Add("Column" + i, typeof(string));
            }
            foreach (var cells in rows.Where(r => !r.All(string.IsNullOrWhiteSpace)))
            {
                var row = table.NewRow();
                for (int i = 0; i < cells.Count; i++)
                {
                    row[i] = cells[i];
                }
                table.Rows.Add(row);
            }
            dataSet.Tables.Add(table);
            return dataSet;
        }

        /// <summary>
        /// Writes the table as CSV (";"-separated), with a header line when asked and with every
        /// value quoted when asked.
        /// </summary>
        public static void DataTableToCSV(DataTable table, string fileName, bool includeHeader, bool quoteValues)
        {
            string Field(object value)
            {
                var text = value == null || value == DBNull.Value ? string.Empty : value.ToString();
                return quoteValues || text.Contains(";") || text.Contains("\"") || text.Contains("\n")
                    ? "\"" + text.Replace("\"", "\"\"") + "\""
                    : text;
            }

            var sb = new StringBuilder();
            if (includeHeader)
            {
                sb.AppendLine(string.Join(";", table.Columns.Cast<DataColumn>().Select(c => Field(c.ColumnName))));
            }
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                sb.AppendLine(string.Join(";", row.ItemArray.Select(Field)));
            }
            File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
        }

        private static List<List<string>> ReadCsv(string fileName)
        {
            var lines = File.ReadAllLines(fileName);
            var separator = lines.Length > 0 && lines[0].Count(c => c == ';') >= lines[0].Count(c => c == ',') ? ';' : ',';
            return lines.Select(line => SplitCsvLine(line, separator)).ToList();
        }

        private static List<string> SplitCsvLine(string line, char separator)
        {
            var cells = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { current.Append('"'); i++; }
                    else if (c == '"') { quoted = false; }
                    else { current.Append(c); }
                }
                else if (c == '"') { quoted = true; }
                else if (c == separator) { cells.Add(current.ToString()); current.Clear(); }
                else { current.Append(c); }
            }
            cells.Add(current.ToString());
            return cells;
        }

        private static List<List<string>> ReadXlsx(string fileName, string sheetName)
        {
            var rows = new List<List<string>>();
            using (var document = SpreadsheetDocument.Open(fileName, false))
            {
                var workbook = document.WorkbookPart;
                var sheet = workbook.Workbook.Sheets.Elements<Sheet>()
                    .FirstOrDefault(s => sheetName == null || string.Equals(s.Name?.Value, sheetName, StringComparison.OrdinalIgnoreCase));
                if (sheet == null)
                {
                    return rows;
                }
                var part = (WorksheetPart)workbook.GetPartById(sheet.Id);
                var shared = workbook.SharedStringTablePart?.SharedStringTable.Elements<SharedStringItem>().Select(s => s.InnerText).ToList() ?? new List<string>();

                foreach (var row in part.Worksheet.Descendants<Row>())
                {
                    var cells = new List<string>();
                    foreach (var cell in row.Elements<Cell>())
                    {
                        var index = ColumnIndex(cell.CellReference?.Value) ?? cells.Count;
                        while (cells.Count < index)
                        {
                            cells.Add(string.Empty);
                        }
                        var value = cell.CellValue?.Text ?? cell.InnerText;
                        if (cell.DataType?.Value == CellValues.SharedString && int.TryParse(value, out var s) && s < shared.Count)
                        {
                            value = shared[s];
                        }
                        cells.Add(value);
                    }
                    rows.Add(cells);
                }
            }
            return rows;
        }

        private static int? ColumnIndex(string reference)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return null;
            }
            int index = 0;
            foreach (var c in reference.TakeWhile(char.IsLetter))
            {
                index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            }
            return index - 1;
        }
    }
}
