using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Employees.Enums;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// The signed-in user's employee data, the logins and access levels the screens check, and
    /// the refreshing of open windows.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>All logins the user may see (RadMain loads them after sign-in).</summary>
        public static List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> AllLogins = new List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO>();

        /// <summary>The signed-in employee (RadMain loads it after sign-in); null until then.</summary>
        public static EmployeeService.Contracts.DTOs.EmployeeDTO LoggedinEmployee;

        /// <summary>The signed-in employee's task setup (RadMain loads it; the employee form replaces it).</summary>
        public static TaskService.Contracts.DTOs.TaskSetupDTO EmployeeTaskSetup;

        /// <summary>
        /// The open employees (Id, Name, Login, Company) by name; the given employee is listed
        /// too even when closed, so a row that names a closed one still shows it.
        /// </summary>
        public static DataTable GetAllLogins(int includeEmployeeId = 0)
        {
            return MDIMain.GetDataTable("select Id, Name, Login, Company from Employees with (nolock) where (Closed is null or Closed > getDate()) or Id = @id order by name",
                "@id", includeEmployeeId);
        }

        /// <summary>The companies (Id, Name, Active) that have at least one employee login.</summary>
        public static DataTable GetAllCompaniesWhichContainAnyLogin()
        {
            return MDIMain.GetDataTable("select c.Id, c.Name, c.Active from Companies c with (nolock) where exists (select 1 from Employees e with (nolock) where e.Company = c.Id) order by c.Name");
        }

        /// <summary>An access level's place in the shown order (the number its description starts with); int.MaxValue for an unknown level.</summary>
        private static int AccessLevelRank(int accessLevel)
        {
            if (!Enum.IsDefined(typeof(AccessLevels), accessLevel)) return int.MaxValue;
            var field = typeof(AccessLevels).GetField(((AccessLevels)accessLevel).ToString());
            var description = field.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault()?.Description ?? "";
            return int.TryParse(new string(description.TakeWhile(char.IsDigit).ToArray()), out int rank) ? rank : int.MaxValue;
        }

        /// <summary>Whether the signed-in user's access level is Forhandler or one placed above it.</summary>
        public static bool IsUserAtLeastForhandler()
        {
            return loginResult != null && AccessLevelRank(loginResult.AccessLevel) <= AccessLevelRank((int)AccessLevels.Forhandler);
        }

        /// <summary>Whether the signed-in user's access level is the row's (AccessLevelID) or one placed above it; a row without a level passes.</summary>
        public static bool IsEnoughAccessLevel(DataRow row)
        {
            if (row == null || !row.Table.Columns.Contains("AccessLevelID") || row.IsNull("AccessLevelID")) return true;
            return loginResult != null && AccessLevelRank(loginResult.AccessLevel) <= AccessLevelRank(Convert.ToInt32(row["AccessLevelID"]));
        }

        /// <summary>The preset values of a filter combo, as one comma-separated string; empty when it has none.</summary>
        public static string GetDefaultValues(MyjalvoTraCombo combo)
        {
            return combo?.CheckhedValues ?? string.Empty;
        }

        /// <summary>Refreshes every open screen other than the given one (after it saved data they may show).</summary>
        public static void RefreshAllWindows(Form except)
        {
            var main = RadMain.Instance;
            if (main == null) return;
            foreach (var child in main.MdiChildren.OfType<mdiChild>().ToList())
            {
                if (child == except || !IsControlValid(child)) continue;
                child.OnRefresh();
            }
        }

        /// <summary>Deletes a stored attached file; false when the service did not delete it.</summary>
        public static bool DeleteFile(int fileId)
        {
            return MDIMain.ExecuteAction(() => ZalmenixData.DeleteFile(fileId));
        }

        /// <summary>
        /// The next free extension number of a table for the company worked on: from the table's
        /// start number, past numbers already in the (unsaved) rows and those the database has taken.
        /// </summary>
        public static int GetNextExtension(string tableName, DataTable data)
        {
            int company = CurrentCompany;
            int extension = MDIMain.GetExtensionStartNo(tableName, company);
            var used = new HashSet<int>();
            if (data != null && data.Columns.Contains("Extension"))
            {
                foreach (DataRow row in data.Rows)
                {
                    if (row.RowState != DataRowState.Deleted && int.TryParse(row["Extension"]?.ToString(), out int n))
                        used.Add(n);
                }
            }
            while (true)
            {
                while (used.Contains(extension)) extension++;
                int free = MDIMain.GetNextFreeExtension(company, extension, tableName);
                if (free == extension || !used.Contains(free)) return free;
                extension = free;
            }
        }

        /// <summary>
        /// Renews the signed-in user's session (identity token and order service sign-in) after a
        /// failed service call; true when it was renewed, so the call may be tried again.
        /// </summary>
        public static bool ValidateUser()
        {
            try
            {
                var validator = Autofac.ResolutionExtensions.Resolve<jalvoTra.Authentication.LoginValidator>(IOC.diContainer);
                bool renewed = validator.RefreshLogin(Translations.Translation.CurrentLanguage, WLOperatorID, CurrentCompany);
                if (renewed)
                    lastValidate = DateTime.Now;
                return renewed;
            }
            catch (Exception ex)
            {
                Logger.Log.Warning(ex, "The session could not be renewed");
                return false;
            }
        }
    }
}
