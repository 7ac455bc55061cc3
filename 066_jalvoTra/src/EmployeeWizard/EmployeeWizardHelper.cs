/*
 * Loads per-company lookup data for the employee wizard from the database on first use and keeps
 * it in static fields shared by all callers until Dispose clears them. Each property runs its
 * query only while its field is null, using the company Id current at that moment, so a later
 * change of company is not seen until the caches are cleared. Init reads every property to fill
 * the caches ahead of time. The remaining methods answer duplicate-name checks and copy names from
 * the login page's lookups into text boxes on a panel.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra.EmployeeWizard
{
    /// <summary>
    /// Holds values and methods specific for wizard use.
    /// </summary>
    public class EmployeeWizardHelper
    {
        /// <summary>
        /// Cache fields: null means not loaded yet, and Dispose sets them all back to null.
        /// </summary>
        private static DataTable _dtSIPExtensions;
        private static DataTable _dtMobileNumbersOther;
        private static DataTable _dtMobileExtensions;
        private static DataTable _dtEmployees;
        private static List<Item> functionKeys;
        private static List<Item> companyLocations;
        public const string RadioBtnTag = "RadioBtnTag";


        /// <summary>
        /// SIP extensions table from the database.
        /// </summary>
        public static DataTable SIPExtensions
        {
            get
            {
                if (_dtSIPExtensions == null)
                {
                    // Only extensions of the current company that are not closed and not assigned
                    // to an employee, in ascending Extension order.
                    _dtSIPExtensions = MDIMain.GetDataTable("SELECT Id,Name,Extension,EmailAddress " +
                        "FROM SIPExtensions WITH (NOLOCK) " +
                        "WHERE Company = " + Helper.company.Id.ToString() +
                        " AND CLOSED IS NULL AND EmployeeID IS NULL " +
                        " Order By Extension ASC ");
                }
                return _dtSIPExtensions;
            }
           
        }


        public static DataTable MobileNumbersOther
        {
            get
            {
                if (_dtMobileNumbersOther == null)
                {
                    _dtMobileNumbersOther = MDIMain.GetDataTable("SELECT Id,Name,EmailAddress " +
                        "FROM MobileNumbersOther WITH (NOLOCK) " +
                        "WHERE Company = " + Helper.company.Id.ToString() +
                        " AND CLOSED IS NULL AND EmployeeID IS NULL " +
                        " Order By ID ASC ");
                }
                return _dtMobileNumbersOther;
            }

        }


        /// <summary>
        /// Mobile extensions table from the database.
        /// </summary>
        public static DataTable MobileExtensions
        {
            get
            {
                if (_dtMobileExtensions == null)
                {
                    // The LEFT JOIN keeps mobiles that have no invoice row, with InvoiceText then
                    // DBNull.
                    _dtMobileExtensions = MDIMain.GetDataTable("SELECT MN.Id,MN.Mobile,MN.Name,MI.InvoiceText,MN.Extension,MN.UserEmail " +
                        "FROM Mobile MN WITH (NOLOCK) LEFT JOIN Mobile_Invoice MI WITH (NOLOCK) ON MI.MobileId = MN.Id " +
                        "WHERE Company = " + Helper.company.Id.ToString() +
                        " AND CLOSED IS NULL AND EmployeeID IS NULL " +
                        " Order By Extension DESC ");
                }
                return _dtMobileExtensions;
            }
        }


        /// <summary>
        /// List of employees from the database.
        /// </summary>
        public static List<DataRow> Employees
        {
            get
            {
                if (_dtEmployees == null)
                {
                    _dtEmployees = MDIMain.GetDataTable("SELECT Login,Name FROM Employees WITH (NOLOCK) WHERE Company = " + Helper.company.Id.ToString());
                }
                // Builds a new list over the cached rows on every read; the table itself is loaded
                // once.
                return _dtEmployees.Rows.Cast<DataRow>().ToList();
            }
        }

        /// <summary>
        /// List of function keys from the database.
        /// </summary>
        public static List<Item> FunctionKeys
        {
            get
            {
                if (functionKeys == null)
                {
                    functionKeys = new List<Item>();

                    // Not filtered by company, unlike the other queries; only functions whose Name
                    // contains Communicator are loaded.
                    DataTable dt = MDIMain.GetDataTable("SELECT Id,Name FROM Functions WITH (NOLOCK) WHERE Name LIKE '%Communicator%' ");

                    foreach (DataRow dr in dt.Rows)
                    {
                        functionKeys.Add(new Item { Id = (int)dr["Id"], Name = dr["Name"].ToString() });
                    }
                }
                return functionKeys;
            }
        }


        /// <summary>
        /// List of company locations from the database.
        /// </summary>
        public static List<Item> CompanyLocations
        {
            get
            {
                if (companyLocations == null)
                {
                    companyLocations = new List<Item>();

                    // ISNULL makes a location with no parent show only its own name, while one
                    // with a parent gets the parent's name and a space in front, e.g. parent Main
                    // with child Floor 2 becomes Main Floor 2.
                    string selectClause = "SELECT cl.ID, ISNULL(c.Location + ' ', '') + cl.Location AS Location " +
                                          "FROM CompanyLocations cl (NOLOCK) LEFT JOIN CompanyLocations c (NOLOCK) ON c.ID = cl.ParentID " +
                                          "WHERE cl.Company = " + Helper.company.Id.ToString() + " ORDER BY Location";

                    DataTable dt = MDIMain.GetDataTable(selectClause);

                    foreach (DataRow dr in dt.Rows)
                    {
                        companyLocations.Add(new Item { Id = (int)dr["Id"], Name = dr["Location"].ToString() });
                    }
                }
                return companyLocations;
            }
        }

        /// <summary>
        /// If a specific login already exists.
        /// </summary>
        /// <param name="login">Login name.</param>
        public static bool IsLoginExist(string login)
        {
            // Rows with a null Login are skipped before each comparison with IsEquals; the result
            // is true on the first match.
            return Employees.Where(x => x.Field<string>("Login") != null).Any(x => x.Field<string>("Login").IsEquals(login));
        }

        /// <summary>
        /// If a specific employee name already exists.
        /// </summary>
        /// <param name="name">Employee name.</param>
        public static bool IsNameExist(string name)
        {
            return Employees.Where(x => x.Field<string>("Name") != null).Any(x => x.Field<string>("Name").IsEquals(name));
        }

        /// <summary>
        /// Get wizard page from specific type.
        /// </summary>
        /// <param name="pages">List of wizard pages.</param>
        /// <param name="employeePage">Type of wizard page.</param>
        public static IEmployeeWizardPage GetWizardPage(List<IEmployeeWizardPage> pages, System.Type employeePage)
        {
            // Matches on exact runtime type; null when no page has that type, and SingleOrDefault
            // throws if several do.
            return pages.Where(p => p.GetType() == employeePage).SingleOrDefault();
        }

        public static void Init()
        {
            // The values are discarded; reading each property is what fills its cache.
            DataTable i1 = SIPExtensions;
            DataTable i2 = MobileExtensions;
            List<DataRow> i3 = Employees;
            List<Item> i4 = FunctionKeys;
            List<Item> i5 = CompanyLocations;
            DataTable i6 = MobileNumbersOther;
        }

        public static void Dispose()
        {
            // Clears every cache so the next read of each property queries the database again.
            _dtSIPExtensions = null;
            _dtMobileExtensions = null;
            _dtEmployees = null;
            _dtMobileNumbersOther = null;
            functionKeys = null;
            companyLocations = null;
        }

        public static void UpdateLoginNames(Panel panel)
        {
            if(panel != null)
            {
                // Only LabelWithTextBox children whose Tag is null are collected, in the panel's
                // control order; other controls are left alone.
                List<LabelWithTextBox> existing = new List<LabelWithTextBox>();
                foreach (Control c in panel.Controls)
                {

                    LabelWithTextBox c2 = c as LabelWithTextBox;
                    if(c2 != null && c2.Tag == null)
                    {
                        existing.Add(c2);
                    }
                }
                // Login keys by default, or the mapped names instead when the login page is in
                // no-login mode.
                List<string> names = EmployeeLoginPage.EmployeeLogin2NameLookup.Keys.ToList();
                if (EmployeeLoginPage.IsNoLogin)
                {
                    names = EmployeeLoginPage.EmployeeLogin2NameLookup.Values.ToList();
                }

                int i = 0;
                foreach (string login in names)
                {
                    // Only entries that match the Name of a lookup entry with IsNoLogin false are
                    // written. i advances only on a write, so matches fill the boxes one after
                    // another: for entries a, empty, b that both match, box 0 gets a and box 1
                    // gets b.
                    if (!string.IsNullOrEmpty(login) && EmployeeLoginPage.EmployeeLoginLookup.Any(e => e.Name == login && !e.IsNoLogin))
                    {
                        existing[i].Text = login;
                        i++;
                    }
                }
            }
        }

        public static void UpdateNames(Panel panel)
        {
            if(panel != null)
            {
                List<RadTextBox> existing = new List<RadTextBox>();
                foreach (Control c in panel.Controls)
                {

                    RadTextBox c2 = c as RadTextBox;
                    if (c2 != null && c2.Tag == null)
                    {
                        existing.Add(c2);
                    }
                }
                // Names are always the lookup values here, whatever the no-login mode.
                List<string> names = EmployeeLoginPage.EmployeeLogin2NameLookup.Values.ToList();

                int i = 0;
                if (existing.Count > 0)
                {
                    foreach (string name in names)
                    {
                        if (!string.IsNullOrEmpty(name) && EmployeeLoginPage.EmployeeLoginLookup.Any(e => e.Name == name && !e.IsNoLogin))
                        {
                            existing[i].Text = name;
                        }
                        // Unlike UpdateLoginNames, i advances for every name, so box i pairs with
                        // the name at position i: for names a, empty, c, boxes 0 and 2 are set and
                        // box 1 keeps its text.
                        i++;
                    }
                }
            }
        }
    }
}
