using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DocumentHelper;
using DocumentHelper.DevEx;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// Export of a ready DataSet (e.g. a master-detail set) to a file the user picks, and opening
    /// the file made.
    /// </summary>
    public partial class ExportTo
    {
        /// <summary>
        /// Asks where to save a file of the format (CSV or Excel), suggesting the title as its
        /// name. title is set to the translated title. Null when the user cancels.
        /// </summary>
        public static string ShowSaveFileDialog(DocumentFormatExt documentFormat, string text, ref string title)
        {
            title = Translations.Translation.GetTranslation(string.IsNullOrWhiteSpace(text) ? "Export" : text);
            bool csv = documentFormat == DocumentFormatExt.csv;
            using (var dialog = new SaveFileDialog
            {
                Filter = csv ? "CSV (*.csv)|*.csv" : "Excel (*.xlsx)|*.xlsx",
                FileName = Helper.GetValidFileName(title) + (csv ? ".csv" : ".xlsx")
            })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>Opens the file with the program the system has for it.</summary>
        public static void Run(string filepath)
        {
            Process.Start(filepath);
        }

        /// <summary>
        /// Saves the data set's tables to a file the user picks and opens it. With a grid, only
        /// the columns the grid shows are exported, under their header texts.
        /// </summary>
        public void ExportDataSetToExcel(DocumentFormatExt documentFormat, string title, DataSet dataSet, RadGridView grid)
        {
            Dictionary<string, string> headers = null;
            if (grid != null)
            {
                headers = new Dictionary<string, string>();
                foreach (var column in grid.Columns.Where(c => c.IsVisible && !string.IsNullOrEmpty(c.FieldName)))
                    headers[column.FieldName] = string.IsNullOrEmpty(column.HeaderText) ? column.FieldName : column.HeaderText;
            }
            Export(documentFormat, title, dataSet, headers);
        }

        /// <summary>
        /// Saves the data set's tables to a file the user picks and opens it; only the columns
        /// named in whiteList are exported.
        /// </summary>
        public void ExportDataSetToXlsExcel(DocumentFormatExt documentFormat, DataSet dataSet, List<string> whiteList, string title)
        {
            Export(documentFormat, title, dataSet, whiteList?.Distinct().ToDictionary(c => c, c => c));
        }

        /// <summary>
        /// Copies the tables (keeping the columns in columns, renamed to their values; all when
        /// null) into a new set, so relations of the given set are left alone, and writes it.
        /// CSV holds the first table only.
        /// </summary>
        private static void Export(DocumentFormatExt documentFormat, string title, DataSet dataSet, Dictionary<string, string> columns)
        {
            if (dataSet == null || dataSet.Tables.Count == 0)
                return;
            string fileName = ShowSaveFileDialog(documentFormat, title, ref title);
            if (string.IsNullOrWhiteSpace(fileName))
                return;

            var export = new DataSet();
            foreach (DataTable table in dataSet.Tables)
            {
                var kept = table.Columns.Cast<DataColumn>().Where(c => columns == null || columns.ContainsKey(c.ColumnName)).ToList();
                var copy = new DataTable(table.TableName);
                foreach (var column in kept)
                {
                    string name = columns == null ? column.ColumnName : columns[column.ColumnName];
                    while (copy.Columns.Contains(name))
                        name += " ";
                    copy.Columns.Add(name, column.DataType);
                }
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                        copy.Rows.Add(kept.Select(c => row[c]).ToArray());
                }
                export.Tables.Add(copy);
            }

            if (documentFormat == DocumentFormatExt.csv)
                ExcelService.DataTableToCSV(export.Tables[0], fileName, true, true);
            else
                ExcelService.ConvertDataSetToExcel(title, export, fileName, true, export.Tables[0].TableName);
            Run(fileName);
        }
    }
}
