using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalvoTra.Emails;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>One entry of an enum offered in a combo or checked list (ValueMember "Id", DisplayMember "Name").</summary>
    public class EnumListItem
    {
        public int? Id { get; set; }
        public string Name { get; set; }
    }

    public static partial class Helper
    {
        /// <summary>The link scheme that opens an item in the whitelabel's own client ("scheme:task=id").</summary>
        public static string WlRemoteLink
        {
            get
            {
                var data = loginResult?.System?.ipnordicSystemData;
                if (data != null && data.Rows.Count > 0 && data.Columns.Contains("RemoteLink") && !data.Rows[0].IsNull("RemoteLink"))
                    return data.Rows[0]["RemoteLink"].ToString();
                return (loginResult?.System?.Name ?? SystemName ?? "jalvotra").Replace(" ", "").ToLower();
            }
        }

        /// <summary>Whether the user may set the "Closed" column of a program's rows.</summary>
        public static bool IsCloseAllowed()
        {
            return IsUserAtLeastForhandler();
        }

        /// <summary>
        /// Makes sure the company is in the list of companies the user can choose (a task or record
        /// of another company opened directly adds it), reading it from the database when missing.
        /// </summary>
        public static void CheckCompanyExist(int companyId)
        {
            if (companies == null)
                companies = new List<elbeLix.Company>();
            if (companies.Any(c => c.Id == companyId))
                return;
            DataRow row = GetCompany(companyId);
            if (row == null)
                return;
            bool active = !row.Table.Columns.Contains("Active") || GetBool(row, "Active");
            companies.Add(new elbeLix.Company(1, companyId, GetText(row, "Name"), active, ""));
        }

        #region Form binding

        /// <summary>As SetCombo; a null value selects the combo's empty entry (Id null) when it has one.</summary>
        public static void SetNullableComboBox(RadDropDownList combo, DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
            {
                var none = combo.Items.FirstOrDefault(i => i.Value == null);
                combo.SelectedIndex = none != null ? combo.Items.IndexOf(none) : -1;
            }
            else
                combo.SelectedValue = row[column];
        }

        /// <summary>The combo's selected value for a nullable column: DBNull when nothing (or the empty entry) is chosen.</summary>
        public static object GetNullableComboBoxValue(this RadDropDownList combo)
        {
            return combo.SelectedValue ?? DBNull.Value;
        }

        /// <summary>Selects the combo's whole text, so typing replaces it.</summary>
        public static void SelectAllText(this RadDropDownList combo)
        {
            combo.DropDownListElement.SelectAll();
        }

        /// <summary>The enum's values as Id/Name entries; addNone puts an empty entry (Id null) first.</summary>
        public static List<EnumListItem> GetEnumValuesAsList<T>(bool addNone = true) where T : struct
        {
            var list = new List<EnumListItem>();
            if (addNone)
                list.Add(new EnumListItem { Id = null, Name = string.Empty });
            foreach (object value in Enum.GetValues(typeof(T)))
                list.Add(new EnumListItem { Id = Convert.ToInt32(value), Name = Translations.Translation.GetTranslation(value.ToString()) });
            return list;
        }

        /// <summary>The checked entries' values OR-ed together (a flags column); DBNull when none is checked.</summary>
        public static object GetCheckedValuesListComBox(RadCheckedDropDownList list)
        {
            var checkedItems = list.CheckedItems;
            if (checkedItems.Count == 0)
                return DBNull.Value;
            int value = 0;
            foreach (var item in checkedItems)
                value |= Convert.ToInt32(item.Value);
            return value;
        }

        /// <summary>Checks the list items whose value is the key column of one of the table's rows.</summary>
        public static void SetCheckedListBoxItems(RadListView list, DataTable table, string keyColumn)
        {
            var keys = new HashSet<string>(table.Rows.Cast<DataRow>()
                .Where(r => r.RowState != DataRowState.Deleted && !r.IsNull(keyColumn))
                .Select(r => r[keyColumn].ToString()));
            foreach (ListViewDataItem item in list.Items)
                item.CheckState = item.Value != null && keys.Contains(item.Value.ToString()) ? ToggleState.On : ToggleState.Off;
        }

        /// <summary>
        /// Brings the table in line with the list: a row (key column = item value, parent column =
        /// parentId) is added for each newly checked item and deleted for each unchecked one.
        /// </summary>
        public static void GetCheckedListBoxItems(RadListView list, DataTable table, string keyColumn, string parentColumn, int parentId)
        {
            foreach (ListViewDataItem item in list.Items)
            {
                if (item.Value == null)
                    continue;
                string key = item.Value.ToString();
                DataRow row = table.Rows.Cast<DataRow>()
                    .FirstOrDefault(r => r.RowState != DataRowState.Deleted && !r.IsNull(keyColumn) && r[keyColumn].ToString() == key);
                if (item.CheckState == ToggleState.On)
                {
                    if (row == null)
                    {
                        row = table.NewRow();
                        row[keyColumn] = item.Value;
                        row[parentColumn] = parentId;
                        table.Rows.Add(row);
                    }
                    else if (row.IsNull(parentColumn) || Convert.ToInt32(row[parentColumn]) != parentId)
                        row[parentColumn] = parentId;
                }
                else if (row != null)
                    row.Delete();
            }
        }

        /// <summary>
        /// Fills a new row of the table with the column defaults the database declares for it
        /// (plain numbers, strings and getdate()), and returns the row.
        /// </summary>
        public static DataRow DefaultValues(string tableName, DataRow row)
        {
            DataTable defaults = MDIMain.GetDataTable("SELECT COLUMN_NAME, COLUMN_DEFAULT FROM INFORMATION_SCHEMA.COLUMNS WITH (NOLOCK) WHERE TABLE_NAME = @table AND COLUMN_DEFAULT IS NOT NULL",
                "@table", tableName);
            foreach (DataRow d in defaults.Rows)
            {
                string column = d["COLUMN_NAME"].ToString();
                if (!row.Table.Columns.Contains(column) || row.Table.Columns[column].AutoIncrement)
                    continue;
                string text = d["COLUMN_DEFAULT"].ToString().Trim();
                while (text.StartsWith("(") && text.EndsWith(")"))
                    text = text.Substring(1, text.Length - 2).Trim();
                try
                {
                    if (text.Equals("getdate()", StringComparison.OrdinalIgnoreCase))
                        row[column] = DateTime.Now;
                    else if (text.StartsWith("N'") || text.StartsWith("'"))
                        row[column] = text.Substring(text.IndexOf('\'') + 1).TrimEnd('\'').Replace("''", "'");
                    else if (!text.Equals("null", StringComparison.OrdinalIgnoreCase))
                        // A bit default is a number ((1)), which Convert does not turn into a bool.
                        row[column] = row.Table.Columns[column].DataType == typeof(bool) ? (object)(text != "0")
                            : Convert.ChangeType(text, row.Table.Columns[column].DataType, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    // A default the client cannot evaluate (a function) is left to the database.
                }
                catch (InvalidCastException)
                {
                }
            }
            return row;
        }

        #endregion

        #region Grids

        /// <summary>Hides the named columns of the grid (those it has).</summary>
        public static void HideColumns(DataGridView grid, string[] columns)
        {
            foreach (string name in columns)
                if (grid.Columns.Contains(name))
                    grid.Columns[name].Visible = false;
        }

        /// <summary>Hides the named columns; the user can still show them through the column chooser.</summary>
        public static void HideDefaultColumns(GridViewTemplate template, params string[] columns)
        {
            foreach (string name in columns)
                if (template.Columns.Contains(name))
                    template.Columns[name].IsVisible = false;
        }

        /// <summary>Hides the named columns and keeps them out of the column chooser.</summary>
        public static void HideColumnsAndFieldChooser(GridViewTemplate template, params string[] columns)
        {
            foreach (string name in columns)
                if (template.Columns.Contains(name))
                {
                    template.Columns[name].IsVisible = false;
                    template.Columns[name].VisibleInColumnChooser = false;
                }
        }

        #endregion

        #region Files and mail

        /// <summary>Attaches the file to the record the attached-files panel shows.</summary>
        public static void AddFile(string path)
        {
            RadMain.Instance.attachedFileHost1.AddFile(path);
        }

        /// <summary>Lets the user pick several files; null when the dialog is cancelled.</summary>
        public static string[] OpenFileDialogMulti(string title, string filter)
        {
            using (var dialog = new OpenFileDialog { Title = title, Filter = filter, Multiselect = true })
            {
                return dialog.ShowDialog(Form.ActiveForm) == DialogResult.OK ? dialog.FileNames : null;
            }
        }

        private static readonly Dictionary<int, Font> defaultFonts = new Dictionary<int, Font>();

        /// <summary>
        /// The whitelabel operator's font for mails and descriptions (columns DefaultFontName and
        /// DefaultFontSize of its zalmenixSystems row); the system font when it sets none.
        /// </summary>
        public static Font GetDefaultFont(int wlOperatorId)
        {
            lock (defaultFonts)
            {
                if (defaultFonts.TryGetValue(wlOperatorId, out Font cached))
                    return cached;
                Font font = SystemFonts.DefaultFont;
                DataTable dt = MDIMain.GetDataTable("SELECT * FROM zalmenixSystems WITH (NOLOCK) WHERE WLOperatorId = @wloperatorid", "@wloperatorid", wlOperatorId);
                if (dt.Rows.Count > 0 && dt.Columns.Contains("DefaultFontName") && !dt.Rows[0].IsNull("DefaultFontName"))
                {
                    float size = dt.Columns.Contains("DefaultFontSize") && !dt.Rows[0].IsNull("DefaultFontSize")
                        ? Convert.ToSingle(dt.Rows[0]["DefaultFontSize"]) : font.Size;
                    font = new Font(dt.Rows[0]["DefaultFontName"].ToString(), size);
                }
                defaultFonts[wlOperatorId] = font;
                return font;
            }
        }

        /// <summary>
        /// The company's signature of the given type (table CompanySignatures); a text signature is
        /// turned into HTML lines. Null when the company has none.
        /// </summary>
        public static string GetSignatureTemplate(SignatureType signatureType, int companyId)
        {
            DataTable dt = MDIMain.GetDataTable("SELECT TOP 1 SignatureText, IsHtml FROM CompanySignatures WITH (NOLOCK) WHERE Company = @company AND SignatureType = @signaturetype",
                "@company", companyId, "@signaturetype", (int)signatureType);
            if (dt.Rows.Count == 0 || dt.Rows[0].IsNull("SignatureText"))
                return null;
            string text = dt.Rows[0]["SignatureText"].ToString();
            if (!GetBool(dt.Rows[0], "IsHtml"))
                text = text.Replace(Environment.NewLine, "<br/>").Replace("\n", "<br/>");
            return text.Replace("<html>", "").Replace("</html>", "");
        }

        /// <summary>
        /// The mail body with the signature added below it. The signature is the company's template
        /// of that type (of a task's own company when none is given) with the sender's name, title,
        /// phone and e-mail put in its tags; the sender defaults to the signed-in user.
        /// </summary>
        public static string GetEmailWithSignature(SignatureType signatureType, int recordId, string body, int company = 0,
            string name = null, string jobTitle = null, string phone = null, string email = null)
        {
            if (company == 0 && signatureType == SignatureType.Task && recordId > 0)
            {
                object taskCompany = MDIMain.ExecuteScalar("SELECT Company FROM Tasks WITH (NOLOCK) WHERE Id = @taskid", "@taskid", recordId);
                if (taskCompany != null && taskCompany != DBNull.Value)
                    company = Convert.ToInt32(taskCompany);
            }
            if (company == 0)
                company = CurrentCompany;

            var user = loginResult?.UserLogin;
            string signature = new Repositories.CompanyRepository().GetSignatureTemplate(company, signatureType);
            if (string.IsNullOrWhiteSpace(signature))
                return body;

            signature = signature
                .Replace("<%Name%>", name ?? user?.Name ?? string.Empty)
                .Replace("<%JobTitle%>", jobTitle ?? user?.Jobtitle ?? string.Empty)
                .Replace("<%Phone%>", phone ?? user?.Phone ?? string.Empty)
                .Replace("<%Email%>", email ?? user?.EmailAddress ?? string.Empty);
            return (body ?? string.Empty) + "<br/>" + signature;
        }


        /// <summary>
        /// Makes the print job's document (EnumERPDocument number, e.g. 6 = task sheet) for each
        /// record as a PDF and gives the files' paths. showPrintOptions offers each file made to
        /// be opened or printed (frmPrintOptions); a cancel skips the rest.
        /// </summary>
        public static List<string> GenerateErpDocFromTemplateAndShowPrintOptions(int printJob, string title, int[] recordIds, bool showPrintOptions = true)
        {
            var files = new List<string>();
            foreach (int id in recordIds ?? new int[0])
            {
                string file;
                switch ((EnumERPDocument)printJob)
                {
                    case EnumERPDocument.Task:
                        file = new DocumentGenerator.TaskGenerator().PrintInternal(printJob, "Tasks", id, DocumentHelper.DocumentFormatExt.PDF);
                        break;
                    default:
                        throw new NotSupportedException(string.Format(Translations.Translation.GetTranslation("{0}: print job {1} has no document generator."), title, printJob));
                }
                if (!string.IsNullOrEmpty(file))
                    files.Add(file);
            }
            if (showPrintOptions)
                foreach (string file in files)
                    if (!frmPrintOptions.ShowFor(file, title))
                        break;
            return files;
        }

        /// <summary>
        /// Opens the send mail form filled from the print job: addresses, subject, attached files
        /// and body, with the signature added when asked (of RowLogin's employee when given, else
        /// of the signed-in user). True when the mail was sent.
        /// </summary>
        public static bool ShowSendMailForm(Classes.PrintJobParameters parameters)
        {
            using (var frm = new frmRadSendMail())
            {
                frm.Text = string.IsNullOrEmpty(parameters.Title) ? frm.Text : parameters.Title;
                frm.programname = parameters.ProgramName;
                frm.Filetype = parameters.FileType;
                frm.RecordIds = parameters.RecordIds ?? new int[0];
                frm.Company = parameters.Company;
                frm.AttachAttachmentsToTask = parameters.AttachAttachmentsToTask;
                frm.FilesList = parameters.AttachmentFilePaths;
                frm.From = parameters.From;
                frm.To = parameters.To;
                frm.CC = parameters.CC;
                frm.Bcc = parameters.BCC;
                frm.Subject = parameters.Subject;

                string body = parameters.Body ?? string.Empty;
                if (parameters.RowLogin != null && (parameters.addSignatureToBody || parameters.addSignatureToHtmlBody))
                {
                    DataRow login = parameters.RowLogin;
                    string html = parameters.addSignatureToHtmlBody ? body : body.Replace(Environment.NewLine, "<br/>");
                    frm.bodyHtml = GetEmailWithSignature(parameters.SignaturType, frm.RecordIds.FirstOrDefault(), html, parameters.Company,
                        GetText(login, "Name"), GetText(login, "Jobtitle"), GetText(login, "Phone"), GetText(login, "EmailAddress"));
                }
                else if (parameters.addSignatureToHtmlBody)
                    frm.bodyHtmlWithSignature = body;
                else if (parameters.addSignatureToBody)
                    frm.bodyWithSignature = body;
                else if (IsHtml(body))
                    frm.bodyHtml = body;
                else
                    frm.body = body;

                return frm.ShowDialog(RadMain.Instance) == DialogResult.OK;
            }
        }
        #endregion
    }
}
