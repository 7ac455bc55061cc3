using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autofac;
using elbeLix;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// Helpers of the detail forms (company, employee, order): binding a row's values to the
    /// form's controls, lookup lists and grid combo columns.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>The access token of the identity sign-in, sent as bearer token to the backend's REST services.</summary>
        public static string AccessToken => IOC.diContainer.Resolve<global::Authentication.ITokenManager>().GetAccessToken();

        /// <summary>Ticks the box when the row's column is true; a missing or empty value leaves it unticked.</summary>
        public static void SetCheckBox(RadCheckBox checkBox, DataRow row, string column)
        {
            checkBox.Checked = GetBool(row, column);
        }

        /// <summary>Selects the row's column value in the list; a missing or empty value selects nothing.</summary>
        public static void SetCombo(RadDropDownList combo, DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                combo.SelectedIndex = -1;
            else
                combo.SelectedValue = row[column];
        }

        /// <summary>The column's number; 0 when the row, the column or the value is missing.</summary>
        public static decimal GetDecimal(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                return 0;
            return Convert.ToDecimal(row[column]);
        }

        /// <summary>The column's number; null when the row, the column or the value is missing.</summary>
        public static int? GetNullableInt(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                return null;
            return Convert.ToInt32(row[column]);
        }

        /// <summary>The column's date and time as text; empty when the row, the column or the value is missing.</summary>
        public static string GetDateText(DataRow row, string column)
        {
            DateTime? date = GetNullableDate(row, column);
            return date.HasValue ? date.Value.ToString() : string.Empty;
        }

        /// <summary>
        /// Puts an "empty" row first in a lookup table, so a combo bound to it can show "none":
        /// numbers are 0, texts empty, flags false, other columns empty (DBNull). The optional
        /// array holds column names in its first half and their values in the second half; those
        /// columns get the given values. A key that is already there throws ConstraintException.
        /// </summary>
        public static void AddEmptyRow(DataTable table, object[] namesAndValues = null)
        {
            if (table == null)
                return;
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                if (column.ReadOnly || column.Expression.Length > 0)
                    continue;
                Type type = column.DataType;
                if (type == typeof(string))
                    row[column] = string.Empty;
                else if (type == typeof(bool))
                    row[column] = false;
                else if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
                    || type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                    row[column] = Convert.ChangeType(0, type);
            }
            if (namesAndValues != null)
            {
                int count = namesAndValues.Length / 2;
                for (int i = 0; i < count; i++)
                {
                    string name = Convert.ToString(namesAndValues[i]);
                    if (table.Columns.Contains(name))
                        row[name] = namesAndValues[count + i] ?? DBNull.Value;
                }
            }
            table.Rows.InsertAt(row, 0);
        }

        /// <summary>
        /// Makes the grid's column a drop-down over the lookup table: the column keeps its value
        /// (valueMember) and shows the matching displayMember. The filter and sort (DataView
        /// expressions) narrow and order the choices; empty ones leave all rows.
        /// </summary>
        public static GridViewComboBoxColumn MakeCombo(RadGridView grid, DataTable source, string fieldName, string valueMember, string displayMember, string filter = null, string sort = null)
        {
            var view = new DataView(source);
            if (!string.IsNullOrWhiteSpace(filter))
                view.RowFilter = filter;
            if (!string.IsNullOrWhiteSpace(sort))
                view.Sort = sort;
            return MakeComboColumn(grid, view, fieldName, valueMember, displayMember);
        }

        /// <summary>Makes the grid's column a drop-down over the items (by their valueMember and displayMember properties).</summary>
        public static GridViewComboBoxColumn MakeCombo<T>(RadGridView grid, IEnumerable<T> source, string fieldName, string valueMember, string displayMember)
        {
            return MakeComboColumn(grid, source as IList ?? source.ToList(), fieldName, valueMember, displayMember);
        }

        private static GridViewComboBoxColumn MakeComboColumn(RadGridView grid, object source, string fieldName, string valueMember, string displayMember)
        {
            var column = new GridViewComboBoxColumn(fieldName)
            {
                ValueMember = valueMember,
                DisplayMember = displayMember,
                DataSource = source
            };
            if (grid.MasterTemplate.Columns.Contains(fieldName))
                ReplaceColumnWithThis(grid.MasterTemplate, fieldName, column);
            else
                grid.MasterTemplate.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// The table's rows with the given ids (all columns), named after the table so it can be
        /// changed and saved back with MDIMain.SaveDataTable. No ids gives the empty table.
        /// </summary>
        public static DataTable SelectTableByIds(string tableName, List<int> ids)
        {
            string table = "[" + tableName.Replace("]", "]]") + "]";
            string where = ids != null && ids.Count > 0 ? "ID IN (" + string.Join(",", ids.Distinct()) + ")" : "1 = 0";
            DataTable result = MDIMain.GetDataTable("SELECT * FROM " + table + " WHERE " + where);
            if (result != null)
                result.TableName = tableName;
            return result;
        }

        /// <summary>
        /// Writes what the user did (e.g. played or downloaded a recording) to the log, with the
        /// action's number, the user, the company and the session.
        /// </summary>
        public static void LogAction(string source, int actionId, string text)
        {
            Logger.Log.Information("{SystemName} - {Source} ({ActionId}): {Text} - User {Username} - Company {Company} - {SessionUniqueID}",
                SystemName, source, actionId, text, Username, CurrentCompany, SessionUniqueID);
        }

        /// <summary>The columns the system keeps on every table (who made and last changed a row, and when).</summary>
        public static readonly string[] ZALMENIX_COLUMNS = { "Created", "CreatedUser", "LastEdit", "LastEditUser" };

        /// <summary>Hides the named columns of the grid (those it has); the column chooser can show them again.</summary>
        public static void HideColumns(GridViewTemplate template, params string[] columns)
        {
            HideDefaultColumns(template, columns);
        }

        /// <summary>Runs the action on every control of the form, at every depth.</summary>
        public static void EnabledForm(Control form, Action<Control> action)
        {
            foreach (Control control in GetControls(form))
                action(control);
        }

        /// <summary>The ERP setup of the company the user works in.</summary>
        public static WebOrderDB.jalvoTraSetup GetSetup()
        {
            return MDIMain.GetERPSetup(CurrentCompany);
        }

        /// <summary>
        /// Whether the whitelabel operator invoices through e-conomic: it has an e-conomic system
        /// with an app id (as the e-conomic login reads them).
        /// </summary>
        public static bool isWLSupportsEconomics
        {
            get
            {
                var table = MDIMain.GetCachedDataTable("isWLSupportsEconomics", "SELECT TOP 1 Id FROM EconomicSystems WITH (NOLOCK) WHERE AppId IS NOT NULL AND WLOperatorID = @wloperatorid",
                    "@wloperatorid", loginResult.System.WLOperatorId);
                return table != null && table.Rows.Count > 0;
            }
        }

        /// <summary>
        /// The whitelabel operator's product group that, on an order, suppresses the tasks of the
        /// other product groups (ProductGroups.SuppressOtherProductGroups); -1 when it has none.
        /// </summary>
        public static int SuppressOtherProductGroupsID
        {
            get
            {
                var table = MDIMain.GetCachedDataTable("SuppressOtherProductGroupsID", "SELECT TOP 1 ID FROM ProductGroups WITH (NOLOCK) WHERE WLOperatorId = @wloperatorid AND SuppressOtherProductGroups = 1 ORDER BY ID",
                    "@wloperatorid", loginResult.System.WLOperatorId);
                return table != null && table.Rows.Count > 0 && !table.Rows[0].IsNull(0) ? Convert.ToInt32(table.Rows[0][0]) : -1;
            }
        }

        /// <summary>The key of an account's turnover in one month (account, year and month).</summary>
        public static string GetKeyForAccountTurnover(int account, int year, int month)
        {
            return account + " " + year + " " + month;
        }

        /// <summary>The logins (Id, Name) of the company the user works in that are not closed.</summary>
        public static DataTable GetCompanyLogins()
        {
            return MDIMain.GetDataTable("SELECT Id, Name FROM Employees WITH (NOLOCK) WHERE Company = @company AND (Closed IS NULL OR Closed > getDate()) ORDER BY Name",
                "@company", CurrentCompany);
        }

        /// <summary>The lookups of a task (Id, Name): TaskGroups of the whitelabel operator, TaskPriorities and TaskStatus.</summary>
        public static DataSet GetTaskLookupCombos()
        {
            return MDIMain.GetDataset(new[] { "TaskGroups", "TaskPriorities", "TaskStatus" },
                new[]
                {
                    "SELECT ID AS Id, Name FROM TaskGroups WITH (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name",
                    "SELECT ID AS Id, Name FROM TaskPriorities WITH (NOLOCK) ORDER BY ID",
                    "SELECT ID AS Id, Name FROM TaskStatus WITH (NOLOCK) ORDER BY ID"
                },
                "@WLOperatorID", loginResult.System.WLOperatorId);
        }

        /// <summary>The companies (Id, Name, Active) of the whitelabel operator.</summary>
        public static DataTable GetAllCompanies()
        {
            return MDIMain.GetDataTable("SELECT Id, Name, isActive AS Active FROM Companies WITH (NOLOCK) WHERE WLOperatorID = @wloperatorid ORDER BY Name",
                "@wloperatorid", loginResult.System.WLOperatorId);
        }

        private static List<Company> crossWhitelabelCompanies;

        /// <summary>
        /// The companies of every whitelabel operator, for users who may work across whitelabels
        /// (read once per run).
        /// </summary>
        public static List<Company> CrossWhitelabelCompanies
        {
            get
            {
                if (crossWhitelabelCompanies == null)
                    crossWhitelabelCompanies = GetElbeLixCompaniesFromDataTable(
                        MDIMain.GetDataTable("SELECT Id, Name, isActive AS Active FROM Companies WITH (NOLOCK) ORDER BY Name"));
                return crossWhitelabelCompanies;
            }
        }

        /// <summary>
        /// The country's name in the language: "en" gives the English name (CountryCodes.Name) of a
        /// name in any language; another language gives the translation of the English name. A
        /// name that matches no country comes back as it was.
        /// </summary>
        public static string GetCountryNameTranslation(string language, string countryName)
        {
            if (string.IsNullOrWhiteSpace(countryName))
                return countryName;
            var table = MDIMain.GetCachedDataTable("countrynametranslations", "SELECT cc.Name, t.Language, t.Translation FROM CountryCodes cc WITH (NOLOCK) LEFT JOIN Translations t WITH (NOLOCK) ON t.Keyword = cc.Name WHERE cc.ISO2Code IS NOT NULL");
            var rows = table.Rows.Cast<DataRow>().ToList();
            string name = countryName.Trim();
            DataRow match = rows.FirstOrDefault(r => string.Equals(GetText(r, "Name"), name, StringComparison.OrdinalIgnoreCase))
                ?? rows.FirstOrDefault(r => string.Equals(GetText(r, "Translation"), name, StringComparison.OrdinalIgnoreCase));
            if (match == null)
                return countryName;
            string english = GetText(match, "Name");
            if (string.Equals(language, "en", StringComparison.OrdinalIgnoreCase))
                return english;
            DataRow translation = rows.FirstOrDefault(r => GetText(r, "Name") == english && string.Equals(GetText(r, "Language"), language, StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrWhiteSpace(GetText(r, "Translation")));
            return translation != null ? GetText(translation, "Translation") : english;
        }

        /// <summary>The file's bytes as base64 text (for an inline data: image).</summary>
        public static string ImageToBase64EncodedString(string path)
        {
            return Convert.ToBase64String(File.ReadAllBytes(path));
        }

        /// <summary>The text that the base64 text encodes in the given encoding; empty stays empty.</summary>
        public static string DecodeStringFromBase64(string base64, Encoding encoding)
        {
            if (string.IsNullOrEmpty(base64))
                return base64;
            return encoding.GetString(Convert.FromBase64String(base64));
        }

        /// <summary>The program's image as an icon for its windows; null when it has none.</summary>
        public static Icon GetIconFromRadProgram(Rad3Program radProgram)
        {
            Image image = radProgram?.program?.GetProgramImage();
            if (image == null)
                return null;
            using (var bitmap = new Bitmap(image, 32, 32))
                return Icon.FromHandle(bitmap.GetHicon());
        }

        /// <summary>The system-command program that opens PuTTY on a server, when the user has it; null otherwise.</summary>
        public static MyjalvoTraSystem GetPUTTYProgram()
        {
            return loginResult?.jalvoTras?.FirstOrDefault(p => p.CommandType == MyjalvoTraSystem.COMMAND_SYSTEM_COMMAND
                && new[] { p.SQLName, p.FormName, p.MenuName }.Any(n => n != null && n.IndexOf("putty", StringComparison.OrdinalIgnoreCase) >= 0));
        }

        /// <summary>Downloads an attached file (table jalvoTraAttachedFiles) under its own name into the company's temp folder; null when it has no content.</summary>
        public static string DownloadFile(int fileId, int? companyId)
        {
            return DownloadFile(fileId, companyId, "", "jalvoTraAttachedFiles");
        }

        /// <summary>
        /// Makes one record's document from the template (jalvoTraDocuments RecId) as a PDF and
        /// gives its path; empty when the record is unknown. Task sheets come from the task
        /// generator, all other templates (offers, order confirmations, the order types' own
        /// templates) from the order generator, with rectypename as the document's type name. The
        /// generators make the same document whether the order is approved or not.
        /// </summary>
        public static string GenerateErpDocFromTemplateAndShowPrintOptions(int printJob, string rectypename, int recordId, bool approved = false)
        {
            if ((EnumERPDocument)printJob == EnumERPDocument.Task)
                return new DocumentGenerator.TaskGenerator().PrintInternal(printJob, rectypename, recordId, DocumentHelper.DocumentFormatExt.PDF);
            return new DocumentGenerator.OrderGenerator().PrintInternal(printJob, rectypename, recordId, DocumentHelper.DocumentFormatExt.PDF);
        }

        /// <summary>Gives the combo a company search drop-down holding the given companies.</summary>
        public static void LoadCompanyCombo(RadCompanyCombo cmb, List<Company> companyList)
        {
            cmb.DropDownControl = new CompanySearchControl
            {
                BorderStyle = BorderStyle.None,
                Companies = companyList ?? new List<Company>(),
                customcombo = cmb
            };
        }

        /// <summary>Hides the columns of every list given (null lists are skipped); the column chooser can show them again.</summary>
        public static void HideDefaultColumns(GridViewTemplate template, params string[][] columnLists)
        {
            foreach (string[] columns in columnLists.Where(l => l != null))
                HideDefaultColumns(template, columns);
        }

        /// <summary>Puts the named columns first, in the given order; the other columns follow as they were.</summary>
        public static void ReorderColumns(this GridViewTemplate template, string[] order)
        {
            int position = 0;
            foreach (string name in order ?? new string[0])
            {
                int index = template.Columns.IndexOf(name);
                if (index < 0)
                    continue;
                if (index != position)
                    template.Columns.Move(index, position);
                position++;
            }
        }

        /// <summary>The image the bytes hold (e.g. a language's flag); null for no bytes.</summary>
        public static Image ByteArrayToImage(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            using (var stream = new MemoryStream(bytes))
                return new Bitmap(Image.FromStream(stream));
        }
    }
}
