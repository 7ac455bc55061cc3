/*
 * Exports what a program's grid shows to an xlsx or CSV file. ExportToExcel asks for the file name
 * and builds a text-only DataTable through GetVisibleData. It then passes the table to
 * ExcelService in the chosen format and opens the saved file.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DocumentHelper;
using DocumentHelper.DevEx;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public partial class ExportTo
    {
        /// <summary>
        /// Saves the rows the program's grid shows (its visible columns, with their header texts)
        /// to a spreadsheet (xlsx) or CSV file the user picks, and opens it.
        /// </summary>
        public void ExportToExcel(Rad3Program program, DocumentFormatExt documentFormat)
        {
            // Returns without showing a dialog when the program, its child window or its grid is
            // missing.
            RadGridView grid = program?.MdiChild?.RadGrid;
            if (grid == null)
                return;

            bool csv = documentFormat == DocumentFormatExt.csv;
            // The translated menu name, or "Export" when there is none, becomes the suggested file
            // name, the table name and the sheet title.
            string title = Translations.Translation.GetTranslation(program.program?.MenuName ?? "Export");
            string fileName;
            using (var dialog = new SaveFileDialog
            {
                Filter = csv ? "CSV (*.csv)|*.csv" : "Excel (*.xlsx)|*.xlsx",
                FileName = Helper.GetValidFileName(title) + (csv ? ".csv" : ".xlsx")
            })
            {
                // Cancelling the dialog ends the export before any data is read.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                fileName = dialog.FileName;
            }

            DataTable table = GetVisibleData(grid, title);
            if (csv)
                ExcelService.DataTableToCSV(table, fileName, true, true);
            else
            {
                var dataSet = new DataSet();
                dataSet.Tables.Add(table);
                ExcelService.ConvertDataSetToExcel(title, dataSet, fileName, true, table.TableName);
            }
            Process.Start(fileName);
        }

        /// <summary>The data rows the grid shows, in its order, with a text column per visible grid column.</summary>
        private static DataTable GetVisibleData(RadGridView grid, string title)
        {
            // The table name is passed on as the sheet name, so it is cut to the 31-character
            // sheet-name limit; a 40-character title keeps its first 31.
            var table = new DataTable(title.Length > 31 ? title.Substring(0, 31) : title);
            var columns = grid.Columns.Where(c => c.IsVisible).ToList();
            foreach (var column in columns)
            {
                string header = string.IsNullOrEmpty(column.HeaderText) ? column.Name : column.HeaderText;
                // Repeated headers get trailing spaces until they are unique: a second "Name"
                // becomes "Name " and a third becomes "Name  ".
                while (table.Columns.Contains(header))
                    header += " ";
                table.Columns.Add(header, typeof(string));
            }
            foreach (var row in GetChildRows(grid, false).OfType<GridViewDataRowInfo>())
            {
                // Cells are looked up by column name and stored as text; a missing cell or a null
                // value becomes an empty string.
                var values = columns.Select(c => (object)Convert.ToString(row.Cells[c.Name]?.Value)).ToArray();
                table.Rows.Add(values);
            }
            return table;
        }
    }
}
