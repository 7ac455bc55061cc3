/*
 * Shows service invoice dates still waiting for approval in one grid and the history of approvals
 * in another. Pending dates come from a stored procedure and approvals from a table, and both are
 * read into InvoiceDateItem lists by GetInvoiceDates. LoadData drops each pending date that
 * matches the latest approval for the same service. Approving one row or all rows writes new
 * approval rows, then calls LoadData again. LoadData also runs when the form loads and on every
 * refresh.
 */
using jalvoTra;
using Telerik.WinControls.UI;
using Translations;
using jalvano.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;

namespace jalvano
{
    public partial class frmInvoiceDateValidation : jalvoTra.mdiChild
    {
        public frmInvoiceDateValidation()
        {
            InitializeComponent();
        }

        private void frmInvoiceDateValidation_Load(object sender, System.EventArgs e)
        {
            gvValidatedInvoiceDates.EnableFiltering = true;
            gvNotValidatedInvoiceDates.EnableGrouping = false;
            btnValidateAll.Text = Translation.GetTranslation("Approve all");
            LoadData();
        }

        /// <summary>
        /// Rebuilds both grids from the database whatever the reason is.
        /// </summary>
        public override void OnRefresh(ipoRefreshReason reason)
        {
            LoadData();
        }

        /// <summary>
        /// One row of either grid. The grids build their columns from these property names, so the
        /// column names used in LoadData must match them.
        /// </summary>
        private class InvoiceDateItem
        {
            public int ID { get; set; }
            public string WLName { get; set; }
            public int Company { get; set; }
            public string CompanyName { get; set; }
            public int ServiceRowID { get; set; }
            public string ServiceType { get; set; }
            public string Description { get; set; }
            public System.DateTime StartDate { get; set; }
            public System.DateTime InvoiceDate { get; set; }
            public string ValidationUser { get; set; }
            public System.DateTime ValidationDate { get; set; }
        }

        /// <summary>
        /// Clearing the columns first means each reload ends up with just one approval command
        /// column, not one more per reload.
        /// </summary>
        private void LoadData()
        {
            gvNotValidatedInvoiceDates.Columns.Clear();
            gvValidatedInvoiceDates.Columns.Clear();

            var allInvoiceDates = GetServiceInvoiceDates();
            var validatedInvoiceDates = GetValidatedInvoiceDates();

            if (validatedInvoiceDates.Any())
            {
                // Keyed by the pair (ServiceRowID, ServiceType). A key can hold several approvals
                // when a service was approved more than once.
                var validatedAndMaxValidationDateGroup = validatedInvoiceDates.ToLookup(
                    p => (p.ServiceRowID, p.ServiceType),
                    p => p);

                // Walks backwards so that RemoveAt does not shift the rows that have not been
                // checked yet.
                for (int i = allInvoiceDates.Count - 1; i >= 0; i--)
                {
                    var current = allInvoiceDates[i];
                    // Only the latest approval counts. Say (12, "X") was approved with invoice
                    // date A and later with B. A pending row dated B is removed, but one dated A
                    // stays. A key with no approvals gives an empty sequence, so the result is
                    // null.
                    var validationDateForService = validatedAndMaxValidationDateGroup[(current.ServiceRowID, current.ServiceType)]
                        .OrderByDescending(p => p.ValidationDate)
                        .FirstOrDefault();

                    // The DateTime comparison includes the time of day, not just the date.
                    if (validationDateForService != null && 
                        validationDateForService.InvoiceDate == current.InvoiceDate)
                    {
                        allInvoiceDates.RemoveAt(i);
                    }
                }
            }

            gvNotValidatedInvoiceDates.DataSource = allInvoiceDates;
            // The history grid always shows every approval, including ones made for dates that
            // have since changed.
            gvValidatedInvoiceDates.DataSource = validatedInvoiceDates;

            // Pending rows never fill these three properties, so they would only show default
            // values.
            Helper.HideColumns(gvNotValidatedInvoiceDates.MasterTemplate, "ID", "ValidationUser", "ValidationDate");
            gvNotValidatedInvoiceDates.Columns["InvoiceDate"].FormatString = "{0:d}";
            gvValidatedInvoiceDates.Columns["InvoiceDate"].FormatString = "{0:d}";
            gvNotValidatedInvoiceDates.Columns["StartDate"].FormatString = "{0:d}";
            gvValidatedInvoiceDates.Columns["StartDate"].FormatString = "{0:d}";

            // Clicks on this column raise CommandCellClick, which is wired in InitializeComponent.
            var validateColumn = new GridViewCommandColumn();
            validateColumn.Name = "ValidateColumn";
            validateColumn.UseDefaultText = true;
            validateColumn.DefaultText = Translation.GetTranslation("Approve");
            gvNotValidatedInvoiceDates.MasterTemplate.Columns.Add(validateColumn);

            gvNotValidatedInvoiceDates.BestFitColumns(BestFitColumnMode.AllCells);
            gvValidatedInvoiceDates.BestFitColumns(BestFitColumnMode.AllCells);

            // Collapse the grid with not validated  dates if there are no rows in the grid
            spNotValidated.Collapsed = allInvoiceDates.Count == 0;
        }

        private List<InvoiceDateItem> GetServiceInvoiceDates()
        {
            var sql = "EXEC PBXData.dbo.GetServicesInvoiceDates";
            // false because the procedure's rows are not approvals and carry no ID or validation
            // fields.
            return GetInvoiceDates(sql, false);
        }

        private List<InvoiceDateItem> GetValidatedInvoiceDates()
        {
            // The WLName and CompanyName aliases must match the names GetInvoiceDates reads. Both
            // joins are LEFT joins, so a missing company or operator returns a null, which is
            // read as a null name.
            var sql = "SELECT w.[Name] as WLName, v.ID, v.Company, c.[Name] AS CompanyName, " +
                "v.ServiceRowID, v.ServiceType, v.[Description], v.StartDate, v.InvoiceDate, v.ValidationUser, v.ValidationDate " +
                "FROM PBXData.dbo.InvoiceDateValidations v " +
                "LEFT JOIN PBXData.dbo.Companies c ON c.ID = v.Company " +
                "LEFT JOIN PBXCommon.dbo.WLOperators w on c.wloperatorid = w.id " +
                "ORDER BY ID DESC";
                // true so that ID, ValidationUser and ValidationDate are read too. The history is
                // sorted by ID, highest first.
                return GetInvoiceDates(sql, true);
        }

        private void gvNotValidatedInvoiceDates_CommandCellClick(object sender, GridViewCellEventArgs e)
        {
            // Saving an approval with the row's current invoice date makes it the latest one for
            // that service, so the reload removes the row from this grid.
            ValidateInvoiceDate(e.Row);
            LoadData();
        }

        private void btnValidateAll_Click(object sender, System.EventArgs e)
        {
            // Takes every row in the pending grid. An empty grid returns before anything is
            // written.
            var rowsNotValidated = gvNotValidatedInvoiceDates.Rows.ToArray();
            if(rowsNotValidated.Length == 0) { return; }
            else {
                ValidateInvoiceDate(rowsNotValidated);
                LoadData();
            }
        }

        private void ValidateInvoiceDate(GridViewRowInfo row)
        {
           // Wraps the single row so that both paths save through one data table.
           ValidateInvoiceDate(new GridViewRowInfo[] { row });
        }

        // Validate the invoice dates of the given rows.
        private void ValidateInvoiceDate(GridViewRowInfo[] rows)
        {
            // Fetch an empty datatable for validated invoice dates.
            DataTable dt = MDIMain.GetDataTable("SELECT * FROM InvoiceDateValidations WHERE 1=2");
            // WHERE 1=2 returns no rows, only the column layout needed for NewRow. ID is never set
            // here.
            foreach (GridViewRowInfo row in rows)
            {
                // Add  service to the table with validated dates
                InvoiceDateItem selected = (InvoiceDateItem)row.DataBoundItem;
                // DataBoundItem holds the InvoiceDateItem this row was bound from in LoadData.
                DataRow newRow = dt.NewRow();
                newRow["Company"] = selected.Company;
                newRow["ServiceRowID"] = selected.ServiceRowID;
                newRow["ServiceType"] = selected.ServiceType;
                newRow["Description"] = selected.Description;
                newRow["StartDate"] = selected.StartDate;
                newRow["InvoiceDate"] = selected.InvoiceDate;
                // The user who logged in and the local time at the moment of approval become the
                // newest ValidationDate for this key.
                newRow["ValidationUser"] = Helper.loginResult.UserLogin.Login;
                newRow["ValidationDate"] = System.DateTime.Now;
                dt.Rows.Add(newRow);
            }
            // Save the validated dates to the database.
            MDIMain.SaveDataTable(dt);
        }
        /// <summary>
        /// isValidated is true only for history rows, which are the only ones carrying ID,
        /// ValidationUser and ValidationDate; pending rows leave these at their defaults. The
        /// direct casts throw on a DBNull in any column read other than the two names.
        /// </summary>
        private List<InvoiceDateItem> GetInvoiceDates(string sql, bool isValidated)
        {
            // Both queries must return every column read below, or the lookup by name throws.
            var dt = MDIMain.GetDataTable(sql);
            var invoiceDates = dt.AsEnumerable().Select(row =>
            {
                var invoiceDatesForRow = new InvoiceDateItem()
                {
                    WLName = row["WLName"] as string,
                    Company = (int)row["Company"],
                    CompanyName = row["CompanyName"] as string,
                    ServiceRowID = (int)row["ServiceRowID"],
                    ServiceType = (string)row["ServiceType"],
                    Description = (string)row["Description"],
                    StartDate = (System.DateTime)row["StartDate"],
                    InvoiceDate = (System.DateTime)row["InvoiceDate"]
                };

                if (isValidated)
                {
                    invoiceDatesForRow.ID = (int)row["ID"];
                    invoiceDatesForRow.ValidationUser = (string)row["ValidationUser"];
                    invoiceDatesForRow.ValidationDate = (System.DateTime)row["ValidationDate"];
                }

                return invoiceDatesForRow;
            }).ToList();

            return invoiceDates;
        }
    }
}
