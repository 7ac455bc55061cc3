using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using elbeLix;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// The shell's helpers for programs, files, dialogs and grids that the screens call.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>The program (menu entry) of the active screen; null when no screen is active.</summary>
        public static MyjalvoTraSystem CurrentQuanotiaERP => RadMain.Instance?.Currentprogram?.program;

        /// <summary>The main window's state before its last change (RadMain compares and keeps it).</summary>
        public static FormWindowState PreviousWindowsState = FormWindowState.Normal;

        /// <summary>The size and place of each window, by the window's PositionKey, kept while the program runs.</summary>
        public static Dictionary<string, WindowPosition> window_positions = new Dictionary<string, WindowPosition>();

        /// <summary>Asks for a file to open; null when the user cancels.</summary>
        public static string OpenFileDialog(string title, string filter, string initialDirectory = null)
        {
            using (var dialog = new OpenFileDialog { Title = title, Filter = filter, CheckFileExists = true })
            {
                if (!string.IsNullOrWhiteSpace(initialDirectory) && Directory.Exists(initialDirectory))
                    dialog.InitialDirectory = initialDirectory;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>Asks where to save a file, offering the given name and folder; null when the user cancels.</summary>
        public static string ShowSaveFileDialog(string fileName, string initialDirectory, string filter)
        {
            using (var dialog = new SaveFileDialog { FileName = fileName, Filter = filter, OverwritePrompt = true })
            {
                if (!string.IsNullOrWhiteSpace(initialDirectory) && Directory.Exists(initialDirectory))
                    dialog.InitialDirectory = initialDirectory;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>A program by its form name (case ignored) among the signed-in user's programs; null when the user has none such.</summary>
        public static MyjalvoTraSystem GetProgram(string formName)
        {
            return loginResult?.jalvoTras?.FirstOrDefault(p => string.Equals(p.FormName, formName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The task detail program, which task screens opened outside the menu run under.</summary>
        public static MyjalvoTraSystem GetTaskProgram()
        {
            return GetProgram("frmRadTaskDetail");
        }

        /// <summary>Runs a query that gives one value; the parameters are given as in MDIMain (names, then values).</summary>
        public static object ExecuteScalar(string query, params object[] parameters)
        {
            return MDIMain.ExecuteScalar(query, parameters);
        }

        /// <summary>The parameters every program's SQL may use: the company worked on, the whitelabel operator and the signed-in employee.</summary>
        public static TableEditParam GetDefaultParameters()
        {
            var parameters = new TableEditParam();
            parameters.keys.Add("@company");
            parameters.values.Add(CurrentCompany);
            parameters.keys.Add("@WLOperatorID");
            parameters.values.Add(WLOperatorID);
            parameters.keys.Add("@EmployeeID");
            parameters.values.Add(loginResult?.UserLogin?.ID ?? 0);
            return parameters;
        }

        /// <summary>The default parameters with more name/value pairs added (given as name, value, name, value…).</summary>
        public static object[] GetDefaultParametersWithExtra(params object[] extra)
        {
            var parameters = GetDefaultParameters();
            for (int i = 0; i + 1 < extra.Length; i += 2)
            {
                parameters.keys.Add(extra[i].ToString());
                parameters.values.Add(extra[i + 1]);
            }
            return parameters.ToArray();
        }

        /// <summary>A company's name; empty when there is no such company.</summary>
        public static string GetCompanyName(int companyId)
        {
            return ExecuteScalar("SELECT Name FROM Companies WITH (NOLOCK) WHERE ID = @Id", "@Id", companyId)?.ToString() ?? string.Empty;
        }

        /// <summary>A company's row; null when there is no such company.</summary>
        public static DataRow GetCompany(int companyId)
        {
            var table = MDIMain.GetDataTable("SELECT * FROM Companies WITH (NOLOCK) WHERE ID = @Id", "@Id", companyId);
            return table != null && table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        /// <summary>The rows behind the grid's selected rows.</summary>
        public static List<DataRow> GetSelectedRows(RadGridView grid)
        {
            return grid.SelectedRows.Select(r => (r.DataBoundItem as DataRowView)?.Row).Where(r => r != null).ToList();
        }

        /// <summary>Puts the given column in place of the template's column of that field, keeping its place, header and width.</summary>
        public static void ReplaceColumnWithThis(GridViewTemplate template, string fieldName, GridViewDataColumn column)
        {
            int index = template.Columns.IndexOf(fieldName);
            if (index < 0) return;
            var old = template.Columns[index];
            column.Name = old.Name;
            column.FieldName = old.FieldName;
            column.HeaderText = old.HeaderText;
            column.Width = old.Width;
            column.IsVisible = old.IsVisible;
            column.ReadOnly = old.ReadOnly;
            template.Columns.RemoveAt(index);
            template.Columns.Insert(index, column);
        }

        /// <summary>Whether a control can still be used (exists and is not disposed).</summary>
        public static bool IsControlValid(Control control)
        {
            return control != null && !control.IsDisposed && !control.Disposing;
        }

        /// <summary>Brings a window to the front, restoring it when minimized.</summary>
        public static void MakeActiveWindow(Form form)
        {
            if (!IsControlValid(form)) return;
            if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
            form.Show();
            form.BringToFront();
            form.Activate();
        }

        /// <summary>The date a program's DefaultStartDateForm gives (start of the period, or its end when isToDate).</summary>
        public static DateTime GetDateForm(int dateFormType, bool isToDate = false, bool showTimePicker = false)
        {
            return WpfControls.WpfHelperMethods.GetDefaultDate(dateFormType, isToDate, showTimePicker);
        }

        private static DataRow GetColumnType(DataTable dataTypes, string columnName)
        {
            return dataTypes?.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(r["column_name"]?.ToString(), columnName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Whether the database column may be NULL (its is_nullable says YES); true when the column is not described.</summary>
        public static bool ColumnAllowDBNull(DataTable dataTypes, string columnName)
        {
            var row = GetColumnType(dataTypes, columnName);
            if (row == null || !row.Table.Columns.Contains("is_nullable")) return true;
            return string.Equals(row["is_nullable"]?.ToString(), "YES", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The database type name of a column (data_type), lower case; empty when the column is not described.</summary>
        public static string GetDataType(DataTable dataTypes, string columnName)
        {
            return GetColumnType(dataTypes, columnName)?["data_type"]?.ToString().ToLowerInvariant() ?? string.Empty;
        }

        /// <summary>Whether a text column is an unbounded one (max length -1, nvarchar(max)/text/ntext), edited on several lines.</summary>
        public static bool IsMultiLine(DataTable dataTypes, string columnName)
        {
            var row = GetColumnType(dataTypes, columnName);
            if (row == null) return false;
            var type = row["data_type"]?.ToString().ToLowerInvariant();
            if (type == "text" || type == "ntext") return true;
            return row.Table.Columns.Contains("character_maximum_length")
                && !row.IsNull("character_maximum_length")
                && Convert.ToInt64(row["character_maximum_length"]) == -1;
        }

        /// <summary>A file path in this user's temp folder for the company's files (the folder is made when missing).</summary>
        public static string GetTempFileNameForCompany(int companyId, string fileName)
        {
            string folder = Path.Combine(Path.GetTempPath(), "jalvoTra", companyId.ToString());
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, GetValidFileName(Path.GetFileName(fileName)));
        }

        /// <summary>A file path in this user's temp folder with the given file name.</summary>
        public static string GetTempFile(string fileName)
        {
            string folder = Path.Combine(Path.GetTempPath(), "jalvoTra");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, GetValidFileName(Path.GetFileName(fileName)));
        }

        /// <summary>Writes file content (gzip-packed when isCompressed) to destination, or to a temp file of that name; gives the path written.</summary>
        public static string ByteArrayToFile(byte[] bytes, bool isCompressed, string fileName, string destination)
        {
            if (string.IsNullOrWhiteSpace(destination)) destination = GetTempFile(fileName);
            File.WriteAllBytes(destination, isCompressed ? HelperWeb.Decompress(bytes) : bytes);
            return destination;
        }

        /// <summary>Decodes RFC 2047 encoded words (=?charset?B|Q?text?=) in a mail header such as an attachment's file name.</summary>
        public static string DecodeMimeHeader(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            text = Regex.Replace(text, @"\?=\s+=\?", "?==?");
            return Regex.Replace(text, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=", m =>
            {
                try
                {
                    var encoding = Encoding.GetEncoding(m.Groups[1].Value);
                    string data = m.Groups[3].Value;
                    if (m.Groups[2].Value.ToUpperInvariant() == "B")
                        return encoding.GetString(Convert.FromBase64String(data));
                    var bytes = new List<byte>();
                    for (int i = 0; i < data.Length; i++)
                    {
                        if (data[i] == '_') bytes.Add((byte)' ');
                        else if (data[i] == '=' && i + 2 < data.Length)
                        {
                            bytes.Add(Convert.ToByte(data.Substring(i + 1, 2), 16));
                            i += 2;
                        }
                        else bytes.Add((byte)data[i]);
                    }
                    return encoding.GetString(bytes.ToArray());
                }
                catch (Exception)
                {
                    return m.Value;
                }
            });
        }

        /// <summary>Reads a CSV file into its lines' fields; the first line is left out when it is a header. Null when the file can't be read.</summary>
        public static List<string[]> ImportCsvFromFile(string fileName, string separator, bool hasHeader = true)
        {
            try
            {
                return ImportCsv(File.ReadAllText(fileName, Encoding.Default), separator, hasHeader);
            }
            catch (IOException ex)
            {
                ShowException(ex);
                return null;
            }
        }

        /// <summary>Splits CSV text into its non-empty lines' fields; the first line is left out when it is a header.</summary>
        public static List<string[]> ImportCsv(string text, string separator, bool hasHeader = true)
        {
            if (text == null) return null;
            var lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Where(l => !string.IsNullOrWhiteSpace(l));
            if (hasHeader) lines = lines.Skip(1);
            return lines.Select(l => l.Split(new[] { separator }, StringSplitOptions.None).Select(f => f.Trim().Trim('"')).ToArray()).ToList();
        }

        private const string PasswordChars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>A random password of the given length (letters and digits, without look-alikes such as l/1 and O/0).</summary>
        public static string CreatePassword(int length)
        {
            var bytes = new byte[length];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            return new string(bytes.Select(b => PasswordChars[b % PasswordChars.Length]).ToArray());
        }

        /// <summary>The image drawn at the given size.</summary>
        public static Image ScaleImage(Image image, int width, int height)
        {
            if (image == null) return null;
            var result = new Bitmap(width, height);
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }

        /// <summary>The Windows version and build this runs on (as the registry names it), for task texts and settings.</summary>
        public static string GetWindowsBuild()
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    if (key != null)
                    {
                        string name = key.GetValue("ProductName")?.ToString();
                        string build = key.GetValue("CurrentBuild")?.ToString();
                        string ubr = key.GetValue("UBR")?.ToString();
                        if (!string.IsNullOrWhiteSpace(name))
                            return name + " (build " + build + (string.IsNullOrWhiteSpace(ubr) ? "" : "." + ubr) + ")";
                    }
                }
            }
            catch (Exception)
            {
            }
            return Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// Saves a stored attached file (a row of the given attached-files table: FileName,
        /// FileNameBytes, Description "compressedfile" when packed) to disk and gives its path:
        /// the path given, or a temp file of the given name (the stored name when none is given),
        /// in the company's temp folder when a company is given. Null when there is no such file.
        /// </summary>
        public static string DownloadFile(int fileId, int? companyId, string fileName, string tableName)
        {
            var table = MDIMain.GetDataTable("SELECT FileName, FileNameBytes, Description FROM [" + tableName.Replace("]", "]]") + "] WITH (NOLOCK) WHERE Id = @fileID", "@fileID", fileId);
            if (table == null || table.Rows.Count == 0 || table.Rows[0].IsNull("FileNameBytes"))
                return null;
            DataRow row = table.Rows[0];
            string name = string.IsNullOrWhiteSpace(fileName) ? DecodeMimeHeader(row["FileName"].ToString()) : fileName;
            string destination = Path.IsPathRooted(name) ? name
                : companyId.HasValue ? GetTempFileNameForCompany(companyId.Value, name) : GetTempFile(name);
            bool isCompressed = row["Description"]?.ToString() == "compressedfile";
            return ByteArrayToFile((byte[])row["FileNameBytes"], isCompressed, name, destination);
        }

        /// <summary>The bytes of an image column of the row; null when the row has none there.</summary>
        public static byte[] GetImage(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column)) return null;
            return row[column] as byte[];
        }

        /// <summary>The bytes of an image column of a table's record (by ID), read from the database; null when there are none.</summary>
        public static byte[] GetImage(string tableName, int id, string column)
        {
            var value = ExecuteScalar("SELECT [" + column.Replace("]", "]]") + "] FROM [" + tableName.Replace("]", "]]") + "] WITH (NOLOCK) WHERE ID = @id", "@id", id);
            return value as byte[];
        }

        /// <summary>Sizes the grid's columns to their contents.</summary>
        public static void AutoResizeGrid(DataGridView grid)
        {
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>Sizes the template's columns to their contents.</summary>
        public static void AutoResizeGrid(GridViewTemplate template)
        {
            template.BestFitColumns();
        }

        /// <summary>Sizes the columns of a program's table template to their contents.</summary>
        public static void AutoResizeGrid(GridViewTemplate template, DataTable dataTypes, int programId)
        {
            template.BestFitColumns();
        }

        /// <summary>Shows the error to the user over the given window; the user may add feedback that is logged with it.</summary>
        public static void ShowException(Form owner, Exception ex)
        {
            if (ex == null)
                return;
            new frmErrorShow().ShowDialog(owner, ex.Message, ex.ToString());
        }
    }
}
