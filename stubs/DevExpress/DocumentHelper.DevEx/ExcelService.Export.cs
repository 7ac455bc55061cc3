// Stand-in for the spreadsheet part of the commercial document library (DocumentHelper.DevEx.ExcelService):
// writes a DataSet as an .xlsx workbook (DocumentFormat.OpenXml), one sheet per table.
using System;
using System.Data;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DocumentHelper.DevEx
{
    public static partial class ExcelService
    {
        /// <summary>
        /// Writes every table of the set to its own sheet of a new workbook, values as text and
        /// numbers, with the column names as first row when asked. The title goes into the
        /// workbook's properties; sheets are named after their tables, or sheetName for the first.
        /// </summary>
        public static void ConvertDataSetToExcel(string title, DataSet dataSet, string fileName, bool includeHeader, string sheetName)
        {
            using (var document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                document.PackageProperties.Title = title;
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();
                var sheets = workbookPart.Workbook.AppendChild(new Sheets());

                uint sheetId = 1;
                foreach (DataTable table in dataSet.Tables)
                {
                    var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    var sheetData = new SheetData();
                    worksheetPart.Worksheet = new Worksheet(sheetData);

                    if (includeHeader)
                    {
                        sheetData.AppendChild(new Row(table.Columns.Cast<DataColumn>().Select(c => TextCell(c.ColumnName))));
                    }
                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }
                        sheetData.AppendChild(new Row(row.ItemArray.Select(ValueCell)));
                    }

                    string name = sheetId == 1 && !string.IsNullOrWhiteSpace(sheetName) ? sheetName
                        : !string.IsNullOrWhiteSpace(table.TableName) ? table.TableName : "Sheet" + sheetId;
                    sheets.AppendChild(new Sheet
                    {
                        Id = workbookPart.GetIdOfPart(worksheetPart),
                        SheetId = sheetId,
                        // Excel allows at most 31 characters in a sheet name.
                        Name = name.Length > 31 ? name.Substring(0, 31) : name
                    });
                    sheetId++;
                }
                workbookPart.Workbook.Save();
            }
        }

        private static Cell TextCell(string text)
        {
            return new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(text ?? string.Empty)) };
        }

        private static Cell ValueCell(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return TextCell(string.Empty);
            }
            switch (value)
            {
                case int _:
                case long _:
                case short _:
                case decimal _:
                case double _:
                case float _:
                    return new Cell { DataType = CellValues.Number, CellValue = new CellValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)) };
                case DateTime d:
                    return TextCell(d.ToString("yyyy-MM-dd HH:mm:ss"));
                default:
                    return TextCell(value.ToString());
            }
        }
    }
}
