using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using elbeLix;

namespace jalvoTra
{
    public static partial class Helper
    {
        /// <summary>The company the user works in (chosen in the ribbon's company box).</summary>
        public static Company company
        {
            get { return _company; }
            set
            {
                bool changed = !ReferenceEquals(_company, value);
                _company = value;
                if (changed)
                    OnSelectedCompanyChanged(value);
            }
        }
        private static Company _company;

        /// <summary>The id of the company the user works in; 0 before one is chosen.</summary>
        public static int CurrentCompany => company != null ? company.Id : 0;

        /// <summary>The companies the user may choose (from the sign-in result).</summary>
        public static List<Company> companies;

        /// <summary>The rights of the signed-in user (from the database and the access level).</summary>
        public static List<EmployeeFunctions> CurrentEmployeeFunctions = new List<EmployeeFunctions>();

        public static readonly CultureInfo DanishCulture = new CultureInfo("da-DK");

        public static bool ValidateEmployeeFunction(EmployeeFunctions function)
        {
            return CurrentEmployeeFunctions != null && CurrentEmployeeFunctions.Contains(function);
        }

        /// <summary>
        /// Shows the error to the user, who may add feedback that is logged with it.
        /// </summary>
        public static void ShowException(Exception ex)
        {
            if (ex == null)
                return;
            new frmErrorShow().ShowDialog(Form.ActiveForm, ex.Message, ex.ToString());
        }

        /// <summary>The companies of a companies table (columns Id and Name; Active where the table has it).</summary>
        public static List<Company> GetElbeLixCompaniesFromDataTable(DataTable table)
        {
            var result = new List<Company>();
            if (table == null)
                return result;
            bool hasActive = table.Columns.Contains("Active");
            foreach (DataRow row in table.Rows)
            {
                bool active = !hasActive || GetBool(row, "Active");
                result.Add(new Company(1, GetInt(row, "Id"), GetText(row, "Name"), active, ""));
            }
            return result;
        }

        /// <summary>The column's text; empty when the row, the column or the value is missing.</summary>
        public static string GetText(this DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                return string.Empty;
            return Convert.ToString(row[column]);
        }

        /// <summary>The column's number; 0 when the row, the column or the value is missing.</summary>
        public static int GetInt(this DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                return 0;
            return Convert.ToInt32(row[column]);
        }

        /// <summary>The column's flag; false when the row, the column or the value is missing.</summary>
        public static bool GetBool(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                return false;
            return Convert.ToBoolean(row[column]);
        }

        /// <summary>The column's date; DateTime.MinValue when the row, the column or the value is missing.</summary>
        public static DateTime GetDate(DataRow row, string column)
        {
            return GetNullableDate(row, column) ?? DateTime.MinValue;
        }

        public static DateTime? GetNullableDate(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row.IsNull(column))
                return null;
            return Convert.ToDateTime(row[column]);
        }

        /// <summary>Whether the text holds HTML markup (a tag).</summary>
        public static bool IsHtml(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"<\s*/?\s*[a-zA-Z][^>]*>");
        }

        public static bool IsValidEmail(string email)
        {
            return !string.IsNullOrWhiteSpace(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>Whether every address is valid.</summary>
        public static bool IsValidEmail(string[] emails)
        {
            return emails != null && emails.All(IsValidEmail);
        }
        /// <summary>The text cut to at most the given length; null stays null.</summary>
        public static string GetMaxString(string text, int maxLength)
        {
            if (text == null || text.Length <= maxLength)
                return text;
            return text.Substring(0, maxLength);
        }

        /// <summary>The name with every character a file name may not hold replaced by '_'.</summary>
        public static string GetValidFileName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }

        /// <summary>The control's controls and theirs, at every depth (the control itself left out).</summary>
        public static IEnumerable<Control> GetControls(Control control)
        {
            return control == null ? Enumerable.Empty<Control>() : GetControls(control.Controls);
        }

        public static IEnumerable<Control> GetControls(Control.ControlCollection controls)
        {
            var result = new List<Control>();
            if (controls == null)
                return result;
            foreach (Control c in controls)
            {
                result.Add(c);
                result.AddRange(GetControls(c.Controls));
            }
            return result;
        }

        /// <summary>The caption of the program the user is in (the main window's current program); empty when none.</summary>
        public static string GetActiveMdiChildText()
        {
            var mdiChild = RadMain.Instance?.Currentprogram?.MdiChild;
            return mdiChild != null ? mdiChild.Text : string.Empty;
        }

        /// <summary>The short date pattern of the named culture, or of the current culture when the name is empty.</summary>
        public static string GetSystemShortDatePattern(string cultureName)
        {
            var culture = string.IsNullOrEmpty(cultureName) ? CultureInfo.CurrentCulture : new CultureInfo(cultureName);
            return culture.DateTimeFormat.ShortDatePattern;
        }
    }
}
