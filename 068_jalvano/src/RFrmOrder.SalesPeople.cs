/*
 * Fills the order form's salesman, co-salesman, leads and ordered-by dropdowns, and applies
 * privilege and commission-group rules when the salesman or co-salesman changes. LoadSalesCombos
 * picks the visible people and companies, and SetSalesCombo gives each person dropdown its own
 * copy of that data, filtered by a paired company dropdown. The selection handlers read
 * isUserAction, which PersonCombo_PopupOpened sets, to decide whether to show confirmations, and
 * they clear it before anything that raises them again. The same partial class loads and polls the
 * package-label grid, checks and sets up order-line grid editing, and rebuilds ds as a reversed
 * credit order from lines the user picks.
 */
namespace jalvano
{
    using CommonDTO;
    using jalvoTra;
    using elbeLix;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.Data;
    using Telerik.WinControls.UI;
    using Warehouse.Contracts.DTO;
    using Helper = jalvoTra.Helper;

    public partial class RFrmOrder : mdiChild
    {
        /// <summary>
        /// Loads every sales dropdown from the first Orders row's current people, so a saved
        /// salesman or co-salesman still shows even when closed or outside the companies the user
        /// may normally see.
        /// </summary>
        private void LoadSalesCombos()
        {
            // Zero means no person. An order with no rows keeps all three at zero, so the "ID =
            // @salesman" style clauses below add nobody.
            int curSalesmanID = 0, curCoSalesmanID = 0, leadsPersonID = 0;
            if (ds.Tables["Orders"].Rows.Count > 0)
            {
                curSalesmanID = Helper.GetInt(ds.Tables["Orders"].Rows[0], "Salesman");
                curCoSalesmanID = Helper.GetInt(ds.Tables["Orders"].Rows[0], "CoSalesman");
                leadsPersonID = Helper.GetInt(ds.Tables["Orders"].Rows[0], "LeadsPersonID");
            }

            DataTable dtSales;
            DataTable dtSalesCompany;

            // Holders of AllSales get every login plus every company with a login. All other users
            // get their own companies and a narrowed employee list.
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.AllSales))
            {
                // See all salespeople.
                dtSales = Helper.GetAllLogins(curSalesmanID);
                dtSalesCompany = Helper.GetAllCompaniesWhichContainAnyLogin();
            }
            else
            {
                // Copy() gives a new table, so the Merge calls below add companies to this copy
                // and not to the login result's Companies table.
                dtSalesCompany = Helper.loginResult.Companies.Copy();
                // Returns employees who are open, or who are the saved salesman even if closed.
                // They must belong to the login user's company or to a company linked through
                // EmployeeCompanies to the current customer's SalesPersonID. Parameter names come
                // first and values second, matched by position.
                dtSales = MDIMain.GetDataTable(@"SELECT Id, Name, Login, Company FROM Employees WITH (NOLOCK) WHERE (Closed is null or ID = @salesman) AND
                                                        (company IN (SELECT l.Company FROM EmployeeCompanies l WHERE l.EmployeeID IN (SELECT SalesPersonID FROM PBXData.dbo.Companies WHERE ID = @CompanyId)) OR company = @logincompany)
                                                        ORDER BY name"
                                              , "@logincompany", "@CompanyId", "@salesman", Helper.loginResult.UserLogin.Company, Helper.company.Id, curSalesmanID);

                // If the existing saved salesman or cosalesman is within another company, 
                // add the salesman's employee to the salesman selectionlist so the salesman can be presented. 
                foreach (int SalesmanID in new[] { curSalesmanID, curCoSalesmanID })
                {
                    // Rows.Find searches by the table's primary key, so dtSales must carry one.
                    // The check runs for the salesman and then for the co-salesman, and zero ids
                    // are skipped.
                    if (SalesmanID != 0 && dtSales.Rows.Find(SalesmanID) == null)
                    {
                        // Fetches every employee of the missing person's company whose Closed date
                        // is empty or still in the future, not only that person.
                        DataTable dtSalesmanEmployee = MDIMain.GetDataTable(@"SELECT Id, Name, Login, Company FROM Employees WITH (NOLOCK) WHERE (Closed IS NULL OR CLOSED > GETDATE()) AND Company = (SELECT l.Company FROM Employees l WITH (NOLOCK) WHERE l.ID = @salesman) ", "@salesman", SalesmanID);
                        if (dtSalesmanEmployee.Rows.Count > 0)
                        {
                            // Merge adds the fetched employees. Rows whose primary key is already
                            // present are merged rather than added twice.
                            dtSales.Merge(dtSalesmanEmployee);
                            // All fetched rows share one company, because the query filters on a
                            // single company, so row 0 gives that company's id. Its company row is
                            // added so the company dropdown can select it.
                            dtSalesCompany.Merge(MDIMain.GetDataTable(@"SELECT c.Id, c.Name, c.Server, c.isActive, s.Name ServerName, c.Closed FROM companies c WITH (NOLOCK) INNER JOIN Servers s WITH (NOLOCK) ON s.Id = c.Server WHERE c.Id = @Id", "@Id", dtSalesmanEmployee.Rows[0]["Company"]));
                        }
                    }
                }
            }

            // Co-salesman candidates are employees with at least one commission group other than
            // 1, and DISTINCT removes repeats from employees in several groups. Closed employees
            // are excluded unless they are the saved co-salesman.
            string sqlQuery = @"SELECT DISTINCT Employees.* 
                                        FROM Employees (NOLOCK) 
                                        JOIN Employee_CommissionGroups (NOLOCK) 
                                                ON Employee_CommissionGroups.EmployeeID = Employees.ID 
                                                AND Employee_CommissionGroups.ProductCommisionGroupID != 1
                                                AND (Employees.Closed IS NULL or Employees.ID = @curEmployee)
                                    ORDER BY Employees.Name";

            DataTable dtSalesCoSalesman = MDIMain.GetDataTable(sqlQuery, "@curEmployee", curCoSalesmanID);

            // Sales person combo boxes.
            SetSalesCombo(rCmbSalesMan, rCmbSalesPersonCompany, dtSales, dtSalesCompany);
            // The handler is attached only after SetSalesCombo has bound the data and set the
            // company, so that setup does not run the confirmations and commission checks.
            rCmbSalesMan.SelectedValueChanged += RCmbSalesMan_SelectedValueChanged;

            SetSalesCombo(cmbCoSalesman, cmbCoSalesPersonCompany, dtSalesCoSalesman, dtSalesCompany);
            cmbCoSalesman.SelectedValueChanged += CmbCoSalesman_SelectedValueChanged;

            // Leads and ordered by combo box.
            dtSales.Columns["Id"].AllowDBNull = true;
            // The Id column has just been set to allow nulls. SetSalesCombo copies AllowDBNull per
            // column, so only the leads and ordered-by copies accept rows without an Id, for
            // example when SalesCompany_SelectedIndexChanged adds a row with only Name and Company
            // set. The salesman copies were made earlier and keep the original setting.
            SetSalesCombo(rcmbLeadsPerson, rcmbLeadsCompany, dtSales, dtSalesCompany);
            SetSalesCombo(cmbOrderedByUser, cmbOrderedByCompany, dtSales, dtSalesCompany);
        }

        /// <summary>
        /// Sets up a salesperson combo for order.
        /// </summary>
        /// <param name="personCombo">Person combo box.</param>
        /// <param name="companyCombo">Company combo box.</param>
        /// <param name="personData">Person data.</param>
        /// <param name="companyData">Company data.</param>
        private void SetSalesCombo(iRadDropDownList personCombo, RadCompanyCombo companyCombo, DataTable personData, DataTable companyData)
        {
            // Each person dropdown gets its own copy, because the company handler sets a RowFilter
            // on the table's DefaultView. A shared table would filter every dropdown at once. The
            // loop sets AllowDBNull on each copied column to match the source column with the same
            // name.
            DataTable salesDataTable = personData.Copy();
            foreach (DataColumn c in personData.Columns)
            {
                salesDataTable.Columns[c.ColumnName].AllowDBNull = c.AllowDBNull;
            }

            // Set sales person data combo box.
            personCombo.DisplayMember = "Name";
            personCombo.ValueMember = "ID";
            personCombo.DataSource = salesDataTable;

            // set sales person company combo box.
            RadCompanyComboBoxSource(companyCombo, companyData.Copy(), false);
            // The delegate captures this call's companyCombo and salesDataTable, so choosing a
            // company filters only the paired person list.
            companyCombo.SelectedValueChanged += delegate { this.SalesCompany_SelectedIndexChanged(companyCombo, salesDataTable); };

            // Opening a person list marks the next selection change as made by the user.
            // RCmbSalesMan_SelectedValueChanged and CmbCoSalesman_SelectedValueChanged read this
            // flag.
            personCombo.PopupOpened += PersonCombo_PopupOpened;

            // This runs after the filter handler is attached, so if the selection changes here the
            // person list is filtered to the login user's company.
            companyCombo.SetCompany(Helper.loginResult.UserLogin.Company);
        }

        /// <summary>
        ///  Determines which salesman combos should be enabled based on privileges.
        /// </summary>
        private void SetSalesComboEnabledStatus()
        {
            // Editing leads needs OrderLeadSaleAll and a form that is not read-only.
            bool priEditAll = Helper.ValidateEmployeeFunction(EmployeeFunctions.OrderLeadSaleAll) && !this.isReadOnly;

            this.GetSalesmanInformation(this.rCmbSalesMan, out int curSalesManID, out int curSalesmanCompany);
            this.rcmbLeadsCompany.Enabled = priEditAll;
            this.rcmbLeadsPerson.Enabled = priEditAll;
            this.leadsProvision.Enabled = priEditAll;

            // rowOrder["Company"] holds the customer's id, and GetCustomerCompanyID maps it to the
            // company of that customer's WL operator.
            int customerCompanyID = this.GetCustomerCompanyID((int)this.rowOrder["Company"]);
            int loginCompanyID = Helper.loginResult.UserLogin.Company;
            
            // && binds tighter than ||, so this reads: not read-only and (edit-all, or customer
            // company == login company and salesman company == login company). Example: login
            // company 5, customer company 5, salesman in company 7, no edit-all gives false. With
            // no salesman selected, curSalesmanCompany is 0.
            bool priEditSelf = !this.isReadOnly && (priEditAll || customerCompanyID == loginCompanyID && Helper.loginResult.UserLogin.Company == curSalesmanCompany);

            this.rCmbSalesMan.Enabled = priEditSelf;
            this.rCmbSalesPersonCompany.Enabled = priEditSelf;
            this.cmbCoSalesman.Enabled = priEditSelf;
            this.cmbCoSalesPersonCompany.Enabled = priEditSelf;
        }
        
        /// <summary>
        /// Gets the customer's company through the customer's WLOperatorID. A customer id with no
        /// matching row makes Rows[0] throw.
        /// </summary>
        private int GetCustomerCompanyID(int customer)
        {
            var cacheKey = "cc" + customer.ToString();
            string query = @"SELECT w.CompanyID FROM Companies as c 
                               JOIN PBXCommon.dbo.WLOperators w on c.WLOperatorID = w.ID
                              WHERE c.ID = @cust";

            DataTable dt = MDIMain.GetDataTable(query, "@cust", customer);
            return dt.Rows[0].Field<int>("CompanyID");
        }

        /// <summary>
        /// Reads the employee's Company through MDIMain.GetCachedDataTable, keyed by "cc" plus the
        /// id. An unknown employee makes Rows[0] throw.
        /// </summary>
        private int GetCompanyIDFrommEmployee(int employeeID)
        {
            var cacheKey = "cc" + employeeID.ToString();
            string query = @"SELECT e.Company FROM Employees as e 
                              WHERE e.ID = @cust";
            
            DataTable dt = MDIMain.GetCachedDataTable(cacheKey, query, "@cust", employeeID);
            return dt.Rows[0].Field<int>("Company");
        }

        /// <summary>
        /// Gives 0 and 0 when nothing is selected. Otherwise the value is parsed as text, e.g. "42"
        /// gives id 42 and employee 42's company. A value that does not parse gives id 0, and the
        /// company lookup is skipped, leaving company 0.
        /// </summary>
        private void GetSalesmanInformation(iRadDropDownList salesmancombo, out int salesmanID, out int salesCompanyID)
        {
            object salesmanString = salesmancombo.SelectedValue;

            if (salesmanString == null)
            {
                salesmanID = 0;
                salesCompanyID = 0;
            }
            else
            {
                int.TryParse(salesmanString.ToString(), out int salesmanIDInt);
                salesmanID = salesmanIDInt;
                salesCompanyID = salesmanIDInt > 0 ? this.GetCompanyIDFrommEmployee(salesmanIDInt) : 0;
            }
        }

        private void PackageGrid_CommandCellClick(object sender, GridViewCellEventArgs e)
        {
            // Only the Canceled column reacts, matched by its raw or translated header text.
            if (e.Column.HeaderText == "Canceled" || e.Column.HeaderText == Translations.Translation.GetTranslation("Canceled"))
            {
                var wlOpId = Helper.loginResult.System.WLOperatorId.ToString();
                var login = Helper.loginResult.UserLogin.Login;
                // Cell index 1 is the second grid column, which ReloadPackages fills from
                // PackageNumber.
                string packageNumber = (string)e.Row.Cells[1].Value;
                // The service is built from the login's WL operator id and user login. After the
                // cancel call the grid is reloaded once, on the UI thread.
                PackageLabelPrinterService service = new PackageLabelPrinterService(wlOpId, login, "");
                service.CancelPackageLabel(packageNumber);

                ReloadPackages();
            }
        }

        /// <summary>
        /// With waitingForResponse false, the labels are queried and bound once. With true, the
        /// grid is emptied, the loading picture is shown, and a background task polls up to six
        /// times, five seconds apart, until the first query that returns rows.
        /// </summary>
        public void ReloadPackages(bool waitingForResponse = false)
        {
            string sqlQuery = "SELECT LabelDate as [Dato], PackageNumber as [Pakkenr.], Canceled FROM OrderLabels WHERE OrderId = @oid";
            // The order id is read here, on the UI thread, and captured by the task, so the task
            // itself never reads ds. An order without an Orders row makes Rows[0] throw.
            int orderID = ds.Tables["Orders"].Rows[0].Field<int>("ID");
            if (!waitingForResponse)
            {
                SetupPackageGrid(MDIMain.GetDataTable(sqlQuery, "@oid", orderID));
            }
            else
            {
                this.packagesGrid.DataSource = null;
                this.packagesGrid.Rows.Clear();
                this.packagesGrid.Refresh();
                this.packageLoadingPicture.Visible = true;
                Task.Factory.StartNew(() =>
                {
                    int pullTryLimit = 6;
                    TimeSpan fiveSec = TimeSpan.FromSeconds(5);
                    bool succeeded = false;
                    
                    // The post-decrement test passes for 6, 5, 4, 3, 2 and 1, so there are six
                    // polls. Each poll sleeps first, so the first query runs after five seconds
                    // and the last after about thirty.
                    while(pullTryLimit-- > 0)
                    {
                        Thread.Sleep(fiveSec);
                        // The queries run on a thread-pool thread. Every change to controls goes
                        // through packagesGrid.Invoke, which runs the action on the UI thread and
                        // waits for it to finish.
                        DataTable result = MDIMain.GetDataTable(sqlQuery, "@oid", orderID);
                        if (result.Rows.Count > 0)
                        {
                            // Attempt to bring back result and set grid
                            this.packagesGrid.Invoke((Action)(() => SetupPackageGrid(result)));
                            succeeded = true;
                            break;
                        }

                    }

                    // No button press bring back after limit is reached.
                    if (!succeeded)
                    {
                        // After six empty polls only the loading picture is hidden. The grid stays
                        // empty because it was cleared before the task started.
                        this.packagesGrid.Invoke((Action)(() => this.packageLoadingPicture.Visible = false));
                    }
                });

            }
        }

        /// <summary>
        /// Binds the rows, fits the first column ("Dato") and hides the loading picture. Users with
        /// CanEditPackages get the Canceled column turned into a button column through
        /// Helper.ConvertoButton, and PackageGrid_CommandCellClick handles its clicks. Everyone
        /// else gets a read-only grid.
        /// </summary>
        private void SetupPackageGrid(DataTable data)
        {
            packagesGrid.DataSource = data;
            packagesGrid.MasterTemplate.Columns[0].BestFit();
            this.packageLoadingPicture.Visible = false;

            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.CanEditPackages))
            {
                Helper.ConvertoButton(this.packagesGrid, "Canceled");
            }
            else
            {
                this.packagesGrid.ReadOnly = true;
            }

        }

        /// <summary>
        /// Programmatic selections never open the popup, so only user selections reach the handlers
        /// with this flag set.
        /// </summary>
        private void PersonCombo_PopupOpened(object sender, EventArgs e)
        {
            this.isUserAction = true;
        }

        private void RCmbSalesMan_SelectedValueChanged(object sender, EventArgs e)
        {
            // Both dropdowns are read before anything is changed, so the co-salesman values are
            // the ones in place before this selection.
            this.GetSalesmanInformation(this.cmbCoSalesman, out int curCoSalesmanID, out int paramCurCoSalesmanCompany);
            this.GetSalesmanInformation(this.rCmbSalesMan, out int curSalesmanID, out int curSalesmanCompany);

            // Clearing the salesman re-enables the co-salesman controls, which a no-commission
            // salesman below may have disabled.
            if (curSalesmanID == 0)
            {
                this.cmbCoSalesman.Enabled = true;
                this.cmbCoSalesPersonCompany.Enabled = true;
            }
            else
            {
                // The confirmation dialogs run only for user selections. A programmatic change
                // skips straight to the commission rules.
                if (this.isUserAction)
                {
                    // dtCompany row 0 is the customer record here. If it names a SalesPersonID
                    // that differs from the choice, the user must confirm. The flag is cleared
                    // first because setting SelectedItem to null raises this handler again, which
                    // then takes the curSalesmanID == 0 branch with no prompts.
                    if (!this.dtCompany.Rows[0].IsNull("SalesPersonID") && curSalesmanID != this.dtCompany.Rows[0].Field<int>("SalesPersonID"))
                    {
                        this.isUserAction = false;
                        if (RadMessageBox.Show(Translations.Translation.GetTranslation("The selected salesman is not the same as the one on the customer.\nAre you sure you want to change this?"), Translations.Translation.GetTranslation("Confirmation"), MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            this.rCmbSalesMan.SelectedItem = null;
                            return;
                        }
                    }

                    // A closed salesman needs confirmation. No clears the selection, and Yes goes
                    // on to the commission rules. Cancel, or closing the box, keeps the selection
                    // but returns before those rules run.
                    if (!this.IsEmployeeActive(curSalesmanID))
                    {
                        this.isUserAction = false;
                        DialogResult result = RadMessageBox.Show(Translations.Translation.GetTranslation("The selected salesman is not in the company anymore, are you sure you want to select him for this order?"), Translations.Translation.GetTranslation("Confirmation"), MessageBoxButtons.YesNoCancel, RadMessageIcon.Question, MessageBoxDefaultButton.Button2);
                        switch (result)
                        {
                            case DialogResult.No:
                                this.rCmbSalesMan.SelectedItem = null;
                                return;
                            case DialogResult.Yes:
                                break;
                            default:
                                return;
                        }
                    }
                }
                // Cleared on every path that reaches here, so later programmatic changes are not
                // taken as the user's.
                this.isUserAction = false;

                this.cmbCoSalesman.Enabled = true;
                this.cmbCoSalesPersonCompany.Enabled = true;
                // Only the first commission-group row of the salesman within his own company is
                // used below.
                DataTable dt = MDIMain.GetDataTable("SELECT ProductCommisionGroupID, WLOperatorID FROM Employee_CommissionGroups (NOLOCK) WHERE Company = @Company AND EmployeeID = @LoginID", "@Company", "@LoginID", curSalesmanCompany, curSalesmanID);
                if (dt.Rows.Count > 0)
                {
                    // Checks whether that group is the one named 'Ingen provision' for the row's
                    // WL operator.
                    DataTable temp01 = MDIMain.GetDataTable("SELECT Name FROM ProductCommisionGroups Where Name = 'Ingen provision' And ID = @ID And WLOperatorID = @WLOID ", "@ID", "@WLOID", Convert.ToInt16(dt.Rows[0]["ProductCommisionGroupID"]), Convert.ToInt16(dt.Rows[0]["WLOperatorID"]));
                    // A salesman in group 2, or in that named group, takes no co-salesman. Both
                    // co-salesman controls are cleared and disabled, and the pair check is
                    // skipped.
                    if (Convert.ToInt16(dt.Rows[0]["ProductCommisionGroupID"]) == 2 || temp01.Rows.Count > 0)
                    {
                        this.cmbCoSalesman.Enabled = false;
                        this.cmbCoSalesman.SelectedItem = null;
                        this.cmbCoSalesPersonCompany.Enabled = false;
                        this.cmbCoSalesPersonCompany.SelectedItem = null;
                        return;
                    }
                }

                // Pair rules apply only when dtProductCommisionAllowed holds allowed salesman and
                // co-salesman group pairs. An empty table allows any pair.
                if (this.dtProductCommisionAllowed.Rows.Count > 0)
                {
                    // With a co-salesman already chosen, the pair is validated. A rejected pair
                    // clears the salesman, which raises this handler again with id 0, and then
                    // shows the error.
                    if (this.cmbCoSalesman.SelectedItem != null && curSalesmanID > 0 && curCoSalesmanID > 0)
                    {
                        bool result = this.IsValidSalesmanCombo(curSalesmanID, curSalesmanCompany, curCoSalesmanID, paramCurCoSalesmanCompany);
                        if (!result)
                        {
                            this.rCmbSalesMan.SelectedItem = null;
                            RadMessageBox.Show(Translations.Translation.GetTranslation("The combination of salesman/cosalesman is not allowed!"), Translations.Translation.GetTranslation("Error"), MessageBoxButtons.OK, RadMessageIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {
                        // With no co-salesman, the leads person is used as co-salesman, together
                        // with their company, when that pair is allowed.
                        this.GetSalesmanInformation(this.rcmbLeadsPerson, out int curLeadsID, out int curLeadsCompany);
                        if (this.IsValidSalesmanCombo(curSalesmanID, curSalesmanCompany, curLeadsID, curLeadsCompany))
                        {
                            this.cmbCoSalesman.SelectedValue = curLeadsID;
                            this.cmbCoSalesPersonCompany.SetCompany(curLeadsCompany);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the first commission group of each person within the given company against each
        /// allowed row. Order matters: for salesman group 3 and co-salesman group 5, a row with
        /// SalesmanID 3 and CoSalesmanID 5 matches, but a row with 5 and 3 does not. A person with
        /// no group row gives false.
        /// </summary>
        private Boolean IsValidSalesmanCombo(int salesmanID, int salesmanCompany, int coSalesmanID, int coSalesmanCompany)
        {
            string query = "SELECT ProductCommisionGroupID FROM Employee_CommissionGroups (NOLOCK) WHERE Company = @Company AND EmployeeID = @EmployeeID";
            DataTable dtSalesman = MDIMain.GetDataTable(query, "@Company", "@EmployeeID", salesmanCompany, salesmanID);
            DataTable dtCoSalesman = MDIMain.GetDataTable(query, "@Company", "@EmployeeID", coSalesmanCompany, coSalesmanID);
            if (dtSalesman.Rows.Count != 0 && dtCoSalesman.Rows.Count != 0)
            {
                foreach (DataRow dr in this.dtProductCommisionAllowed.Rows)
                {
                    if (Convert.ToInt16(dr["SalesmanID"]) == dtSalesman.Rows[0].Field<int>("ProductCommisionGroupID") && Convert.ToInt16(dr["CoSalesmanID"]) == dtCoSalesman.Rows[0].Field<int>("ProductCommisionGroupID"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void CmbCoSalesman_SelectedValueChanged(object sender, EventArgs e)
        {
            // Only user selections are checked. The only check is whether the chosen co-salesman
            // is still active.
            if (this.isUserAction)
            {

                this.GetSalesmanInformation(this.cmbCoSalesman, out int curCoSalesmanID, out int curCoSalesmanCompany);
                if (!this.IsEmployeeActive(curCoSalesmanID))
                {
                    // The flag is cleared before the dialog. Clearing the selection on No raises
                    // this handler again, and it then does nothing.
                    this.isUserAction = false;
                    DialogResult result = RadMessageBox.Show(Translations.Translation.GetTranslation("The selected salesman is not in the company anymore, are you sure you want to select him for this order?"), Translations.Translation.GetTranslation("Confirmation"), MessageBoxButtons.YesNoCancel, RadMessageIcon.Question, MessageBoxDefaultButton.Button2);
                    switch (result)
                    {
                        // No clears the co-salesman. Yes and Cancel both keep the selection.
                        case DialogResult.No:
                            this.cmbCoSalesman.SelectedItem = null;
                            break;
                        case DialogResult.Yes:
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each failed check shows its own message and sets Cancel, but the checks do not stop one
        /// another, so one new row can produce several messages.
        /// </summary>
        private void gwOrder_UserAddingRow(object sender, GridViewRowCancelEventArgs e)
        {
            if (e.Rows[0].Cells["ProductID"].Value == null)
            {
                RadMessageBox.Show(e.Rows[0].Cells["ProductID"].ColumnInfo.HeaderText + " " + Translations.Translation.GetTranslation("cannot be empty!"), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                e.Cancel = true;
            }

            // Only percentage discounts are capped. For example, isPercentageDiscount true with
            // Discount 120 is rejected, while false with 120 passes. Null or blank cells skip the
            // check, so conversion never sees empty text.
            if (e.Rows[0].Cells["isPercentageDiscount"].Value != null && e.Rows[0].Cells["Discount"].Value != null)
            {
                if (string.IsNullOrWhiteSpace(e.Rows[0].Cells["isPercentageDiscount"].Value.ToString()) == false && string.IsNullOrWhiteSpace(e.Rows[0].Cells["Discount"].Value.ToString()) == false)
                {
                    if (Convert.ToBoolean(e.Rows[0].Cells["isPercentageDiscount"].Value) && Convert.ToDecimal(e.Rows[0].Cells["Discount"].Value) > 100)
                    {
                        RadMessageBox.Show(Translations.Translation.GetTranslation("Discount may not exceed 100%!"), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        e.Cancel = true;
                    }
                }
            }

            // The same 100 percent cap applies to the monthly fee discount, with the same null and
            // blank handling.
            if (e.Rows[0].Cells["isPercentageMonthlyFeeDiscount"].Value != null && e.Rows[0].Cells["MonthlyFeeDiscount"].Value != null)
            {
                if (string.IsNullOrWhiteSpace(e.Rows[0].Cells["isPercentageMonthlyFeeDiscount"].Value.ToString()) == false && string.IsNullOrWhiteSpace(e.Rows[0].Cells["MonthlyFeeDiscount"].Value.ToString()) == false)
                {
                    if (Convert.ToBoolean(e.Rows[0].Cells["isPercentageMonthlyFeeDiscount"].Value) && Convert.ToDecimal(e.Rows[0].Cells["MonthlyFeeDiscount"].Value) > 100)
                    {
                        RadMessageBox.Show(Translations.Translation.GetTranslation("MonthlyFeeDiscount may not exceed 100%!"), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        e.Cancel = true;
                    }
                }
            }

            // The order counts as confirmed when the order-date text parses as a date. New lines
            // are then refused on contracts, but only when contracts are in use.
            bool isConfirmed = false;
            if (DateTime.TryParse(txtOrderDate.Text, out _))
            {
                isConfirmed = true;
            }

            if ((isContract && useContracts) && isConfirmed)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("You cannot edit a contract that have been confirmed!"), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// In both branches, dropdown editors are limited to list values, use SuggestAppend and get
        /// the popup handlers. Outside contracts the drop-down is also widened to its widest item.
        /// The Quantity spin editor's decimal places depend on the row's product.
        /// </summary>
        private void gwOrder_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            RadDropDownListEditor dde = e.ActiveEditor as RadDropDownListEditor;
            if (isContract && useContracts && dde != null)
            {
                RadDropDownListElement editor = dde.EditorElement as RadDropDownListEditorElement;

                //ensure a value from the list is selected
                editor.DropDownStyle = RadDropDownStyle.DropDownList;

                //by design the AutoCompleteMode switches from Append to None as soon as the passed in list is opened
                //to maintain the combobox style behavior we should set it to Append when the list is displayed
                editor.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                editor.PopupOpened += this.DropDown_PopupOpened;
                editor.PopupClosed += this.DropDown_PopupClosed;
            }
            else if (dde != null)
            {
                RadDropDownListElement editor = dde.EditorElement as RadDropDownListEditorElement;

                //ensure a value from the list is selected
                editor.DropDownStyle = RadDropDownStyle.DropDownList;

                //by design the AutoCompleteMode switches from Append to None as soon as the passed in list is opened
                //to maintain the combobox style behavior we should set it to Append when the list is displayed
                editor.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                editor.PopupOpened += this.DropDown_PopupOpened;
                editor.PopupClosed += this.DropDown_PopupClosed;

                //scrollbar width 
                int scrollsize = 0;
                // Extra width for a scrollbar is added only when there are more items than the
                // drop-down shows at once.
                if (editor.DefaultItemsCountInDropDown < editor.Items.Count)
                {
                    scrollsize = 35;
                }

                // Example: DropDownWidth 150 and scrollsize 35. An item measuring 180 px sets the
                // width to 215, and a later 190 px item leaves it at 215, because the comparison
                // does not include the scrollbar allowance.
                foreach (RadListDataItem item in editor.Items)
                {
                    string text = item.Text;
                    Size size = TextRenderer.MeasureText(text, editor.Font);
                    if (editor.DropDownWidth < size.Width)
                        editor.DropDownWidth = (size.Width + scrollsize);
                }
            }

            if ((e.Column.FieldName == "Quantity") && e.ActiveEditor is GridSpinEditor quantityEditor)
            {
                // Products listed in ProductIdsWithAllowQuantityDecimal allow two decimals. Any
                // other product gets whole numbers, and so does a missing or non-numeric
                // ProductID.
                if (e.Row.Cells["ProductID"].Value != null && int.TryParse(e.Row.Cells["ProductID"].Value.ToString(), out int productId))
                {
                    quantityEditor.DecimalPlaces = ProductIdsWithAllowQuantityDecimal.Contains(productId) ? 2 : 0;
                }
                else
                {
                    quantityEditor.DecimalPlaces = 0;
                }
            }
        }

        /// <summary>
        /// This handler and DropDown_PopupClosed cast sender directly, so they must be attached
        /// only to RadDropDownListEditorElement instances, as gwOrder_CellEditorInitialized does.
        /// </summary>
        private void DropDown_PopupOpened(object sender, EventArgs e)
        {
            ((RadDropDownListEditorElement)sender).AutoCompleteMode = AutoCompleteMode.Append;
        }

        private void DropDown_PopupClosed(object sender, RadPopupClosedEventArgs args)
        {
            ((RadDropDownListEditorElement)sender).AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        private void GwOrder_CellEndEdit(object sender, GridViewCellEventArgs e)
        {
            if (!useContracts)
            {
                return;
            }

            if (!isContract)
                return;

            if(e.Column.FieldName != "CommunicationAreaId")
                return;

            var view = (GridViewComboBoxColumn)e.Column;
        }

        /// <summary>
        /// Turns ds into an unsaved credit order (ID -1) holding the chosen lines with their signs
        /// flipped. It returns false, leaving ds as it was, when the line picker is cancelled or a line
        /// fails to copy.
        /// </summary>
        private bool ReverseOrder()
        {
            bool retval = true;
            // tempDS is the copy the credit order is built in, and originalds is the copy handed
            // to the line picker. Because ds is replaced only at the end, any early return leaves
            // it untouched.
            DataSet tempDS = ds.Copy();
            DataSet originalds = ds.Copy();
            if (originalds != null)
            {
                //We need to enhance this d.s. with employeeid's
                originalds = SelectOrderLines(originalds);
            }
            // A null result means the picker closed without OK.
            if (originalds == null)
            {
                retval = false;
                return retval;
            }
            // Salesman ids are read from the current ds before it is replaced. Each is 0 when
            // there is no Orders row.
            int salesmanid = getSalesmanidFromOrder(this.ds, "Salesman");
            int cosalesmanid = getSalesmanidFromOrder(this.ds, "CoSalesman");
            tempDS.Tables["OrderLines"].Clear();
            tempDS.Tables["Orders"].Clear();
            DataRow dr = tempDS.Tables["Orders"].NewRow();
            // All header values are copied from the current order, then the identity, dates, audit
            // fields and status are reset. Id -1 marks the order as not yet saved, and each copied
            // line points to it through OrderId -1.
            dr.ItemArray = ds.Tables["Orders"].Rows[0].ItemArray;
            dr["Id"] = -1;
            dr["Orderdate"] = DBNull.Value;
            dr["OrderConfirmed"] = DBNull.Value;
            dr["Invoicedate"] = DBNull.Value;
            dr["OrderStatus"] = 1;
            dr["CreditOrderReferenceID"] = DBNull.Value;

            // When CreditOrderReferenceID has a value, it replaces the DBNull set just above.
            if (CreditOrderReferenceID != null)
                dr["CreditOrderReferenceID"] = CreditOrderReferenceID.Value;

            dr["Salesman"] = salesmanid;
            dr["CoSalesman"] = cosalesmanid;
            dr["Created"] = DBNull.Value;
            dr["CreatedUser"] = DBNull.Value;
            dr["Lastedit"] = DBNull.Value;
            dr["LastEditUser"] = DBNull.Value;
            tempDS.Tables["Orders"].Rows.Add(dr);
            foreach (DataRow orig_row in originalds.Tables["OrderLines"].Rows)
            {
                try
                {
                    DataRow line = tempDS.Tables["OrderLines"].NewRow();
                    // Each selected line is copied value by value. Its quantity is negated, for
                    // example 3 becomes -3.
                    line.ItemArray = orig_row.ItemArray.Clone() as object[];
                    line["OrderId"] = -1;
                    line["Quantity"] = ((decimal)line["Quantity"]) * -1;
                    // ToString of DBNull gives an empty string, so a missing discount is left
                    // alone. A fixed discount is negated, for example 50 becomes -50, and so is a
                    // discount whose type is empty. A percentage discount such as 10 stays 10.
                    if (string.IsNullOrEmpty(line["Discount"].ToString()) == false)
                    {
                        if (string.IsNullOrEmpty(line["isPercentageDiscount"].ToString()) == false)
                        {
                            if (!(bool)line["isPercentageDiscount"])
                            {
                                line["Discount"] = ((decimal)line["Discount"]) * -1;
                            }
                        }
                        else
                        {
                            line["Discount"] = ((decimal)line["Discount"]) * -1;
                        }
                    }

                    // A non-empty DeliveryNotePrinted count is negated, for example 2 becomes -2.
                    if (string.IsNullOrEmpty(line["DeliveryNotePrinted"].ToString()) == false)
                    {
                        line["DeliveryNotePrinted"] = ((int)line["DeliveryNotePrinted"]) * -1;
                    }
                    tempDS.Tables["OrderLines"].Rows.Add(line);
                }
                catch (Exception e)
                {
                    // A line that fails to copy or cast is logged and shown, and the credit order
                    // is not built; ds is left as it was.
                    jalvoTra.Logger.Log.Debug(e, e.Message);
                    jalvoTra.Helper.ShowException(e);
                    return false;
                }
            }

            // ds is replaced only after every selected line has been added.
            ds = tempDS.Copy();
            return retval;
        }

        /// <summary>
        /// Shows a form for selecting order lines and returns the dataset of order lines.
        /// </summary>
        /// <param name="dsReverseOrder">The dataset.</param>
        /// <returns>Null on error. The ds of orderlines otherwise.</returns>
        private DataSet SelectOrderLines(DataSet dsReverseOrder)
        {
            // The dialog is disposed when the using block ends. OK returns its _dsOrderLines, and
            // any other result returns null.
            using (frmSelectOrderLines selecto = new frmSelectOrderLines(dsReverseOrder))
            {
                if (selecto.ShowDialog() == DialogResult.OK)
                {
                    DataSet ds = selecto._dsOrderLines;
                    return ds;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns 0 when the Orders table has no row. Otherwise Helper.GetInt reads the named
        /// column of row 0.
        /// </summary>
        private int getSalesmanidFromOrder(DataSet ds, string col)
        {
            DataTable dt = ds.Tables["Orders"];
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                return Helper.GetInt(row, col);
            }

            return 0;
        }

        /// <summary>
        /// Determines if an employee is active.
        /// </summary>
        /// <param name="employeeid">employeeid.</param>
        /// <returns>True means enabled and false that is turned off.</returns>
        private bool IsEmployeeActive(int employeeid)
        {
            string query = "SELECT [Closed] FROM [Employees] WHERE [ID] = @emplid ";

            // Looked up through MDIMain.GetCachedDataTable, keyed by "closed" plus the employee
            // id.
            DataTable dt = MDIMain.GetCachedDataTable("closed" + employeeid.ToString(), query, "@emplid", employeeid);
            if (dt.Rows.Count == 0)
            {
                // If no row was found, the employee is considered to be closed.
                return false;
            }

            // Any Closed value that Helper.GetDateText renders as non-blank text makes the
            // employee count as inactive.
            return string.IsNullOrWhiteSpace(Helper.GetDateText(dt.Rows[0], "Closed")); // Open if no closed date
        }

        /// <summary>
        /// Get delivery notes for given order.
        /// </summary>
        /// <param name="orderId">Order Id.</param>
        /// <returns>Collection of Delivery note DTO.</returns>
        private async Task<System.Collections.Generic.List<DeliveryNoteDTO>> GetDeliveryNotes(int orderId)
        {
            // Awaits the warehouse client and returns only the Data part of its response.
            ResponseDTO<System.Collections.Generic.List<DeliveryNoteDTO>> res = await this.warehouseClient.GetDeliveryNotesForOrder(orderId);

            return res.Data;
        }

        private void gwOrder_CurrentCellChanged(object sender, CurrentCellChangedEventArgs e)
        {
            // Leaving the grid gives a null NewCell, which is ignored. Otherwise the editable
            // columns are set from the new row's product.
            if (e.NewCell != null)
            {
                this.SetColumnFieldsEditProperty(e.NewCell.RowInfo.Cells["ProductID"].Value);
            }
        }

        private void SalesCompany_SelectedIndexChanged(RadCompanyCombo combo, DataTable salesPeople)
        {
            // A null selection leaves the previous filter in place.
            if (combo.SelectedItem != null)
            {
                int sct = ((elbeLix.Company)combo.SelectedItem).Id;

                // For company 7 the filter text is "Company = 7". It acts on the DefaultView of
                // this dropdown's own copy only.
                salesPeople.DefaultView.RowFilter = "Company = " + sct;
                try
                {
                    // The values are read as column and value pairs: Name set to "" and Company
                    // set to the selected id. Any exception from the add is swallowed, and the
                    // filter above stays in place either way.
                    Helper.AddEmptyRow(salesPeople, new object[] { "Name", "Company", "", sct });
                }
                catch
                {
                    // Assumed that the behaviour is intentional, since the only fault ever seen was ConstraintException (which is ignored,)
                }
            }
        }
    }
}
