/*
 * Loads an order and its order lines from the form's shared DataSet into the order form's
 * controls, or builds a new order row with default salespeople, department and statuses when the
 * Orders table is empty. BindData fills the header fields, the optional customer follow-up
 * section, the delivery address, the read-only state and the order-line grid with its computed
 * total columns. SetSalesMan and GetDeliveryAddressFromCompany are helpers used while binding.
 * gwOrder_CellValueChanged then keeps each line's description, stock count and prices in step with
 * the chosen product. Both BindData and the cell handler end by calling UpdateTotals.
 */
using CloudFactorySystem.Contracts.DTOs;
using Communicator.Light.Client;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
namespace jalvano
{
    public partial class RFrmOrder : jalvoTra.mdiChild
    {
        /// <summary>
        /// Expects ds to already hold the Orders, Orderlines and OrderTypes tables, and dtCompany
        /// to hold at least one row. Steps run in order: computed columns first, then the header
        /// row (loaded or new), then follow-up, delivery address, dropdowns, the read-only check,
        /// grid binding and the commission summary.
        /// </summary>
        private void BindData()
        {

            dtOrders = ds.Tables["Orders"];
            dtOrderlines = ds.Tables["Orderlines"];

            // Quantity values are normalised before the computed columns are added, because those
            // expressions multiply by Quantity.
            FixQuantityValues(dtOrderlines);

            // The computed columns are added only once, so binding again on the same DataSet does
            // not add them twice.
            if (!dtOrderlines.Columns.Contains("PriceTotal"))
            {
                // A null isPercentageDiscount counts as false, which gives a flat discount.
                // Example: Quantity 2, Price 100, Discount 10 gives 200 - 2000/100 = 180 as a
                // percentage discount, or 200 - 10 = 190 as a flat one. A null Discount counts as
                // 0.
                dtOrderlines.Columns.Add("PriceTotal", typeof(double), "IIF(ISNULL(isPercentageDiscount,False),(Quantity * Price) -  ((Quantity * Price) * ISNULL(Discount,0)) / 100,(Quantity * Price) - ISNULL(Discount,0))");
                // Same rule as PriceTotal, applied to MonthlyFee, MonthlyFeeDiscount and
                // isPercentageMonthlyFeeDiscount.
                dtOrderlines.Columns.Add("MonthlyFeeTotal", typeof(double), "IIF(ISNULL(isPercentageMonthlyFeeDiscount,False),(Quantity * MonthlyFee) -  ((Quantity * MonthlyFee) * ISNULL(MonthlyFeeDiscount,0)) / 100,(Quantity * MonthlyFee) - ISNULL(MonthlyFeeDiscount,0))");
            }


            // Only the first Orders row is bound. An empty table means the form is creating a new
            // order.
            if (dtOrders.Rows.Count > 0)
            {
                rowOrder = dtOrders.Rows[0];

                SelectedRowId = (int)ds.Tables["Orders"].Rows[0]["Id"];
                txtOrderDate.Text = jalvoTra.Helper.GetDateText(rowOrder, "Orderdate");
                txtInvoiceDate.Text = jalvoTra.Helper.GetDateText(rowOrder, "Invoicedate");
                txtCreateDate.Text = jalvoTra.Helper.GetDateText(rowOrder, "Created");
                txtDescription.Text = jalvoTra.Helper.GetText(rowOrder, "Description");
                txtDeliveryCompany.Text = jalvoTra.Helper.GetText(rowOrder, "DeliveryCompany");
                txtDeliveryAddress.Text = jalvoTra.Helper.GetText(rowOrder, "DeliveryAddress");
                txtDeliveryPostalcode.Text = jalvoTra.Helper.GetText(rowOrder, "DeliveryPostalCode");
                txtDeliveryDistrict.Text = jalvoTra.Helper.GetText(rowOrder, "DeliveryCounty");
                txtDeliveryCountry.Text = jalvoTra.Helper.GetText(rowOrder, "DeliveryCountry");
                txtDeliveryEmail.Text = jalvoTra.Helper.GetText(rowOrder, "DeliveryEmail");
                txtDeliveryContact.Text = jalvoTra.Helper.GetText(rowOrder, "DeliveryAtt");
                isContract = jalvoTra.Helper.GetBool(rowOrder, "IsContract");

                chkContract.Checked = isContract;

                txtNotes.Text = jalvoTra.Helper.GetText(rowOrder, "Notes");

                string[] lines = jalvoTra.Helper.GetText(rowOrder, "InternalNotes").Split('\n');
                txtInternalNotes.Lines = lines;

                // Each date picker is set only when the column has a value, and the old* fields
                // remember the value as loaded.
                if (!rowOrder.IsNull("Adsl"))
                {
                    radDateADSL.Value = (DateTime)rowOrder["Adsl"];
                    oldAdsl = radDateADSL.Value;
                }

                if (!rowOrder.IsNull("PortingDate"))
                {
                    radPortingDate.Value = (DateTime)rowOrder["PortingDate"];
                    oldPortingDate = radPortingDate.Value;
                }

                if (!rowOrder.IsNull("Installation"))
                {
                    radDateInstallation.Value = (DateTime)rowOrder["Installation"];
                    oldInstallation = radDateInstallation.Value;
                }

                if (!rowOrder.IsNull("MobilePorting"))
                {
                    radDateMobile.Value = (DateTime)rowOrder["MobilePorting"];
                    oldMobilePorting = radDateMobile.Value;
                }

                if (!rowOrder.IsNull("Leasing"))
                {
                    chkLeasing.Checked = (bool)rowOrder["Leasing"];
                    // The leasing checkbox's Enabled state changes only once the order is
                    // confirmed. It then stays enabled only if leasing is on and the user holds
                    // the leasing permission, so a confirmed order without leasing cannot switch
                    // it on.
                    if (rowOrder.Field<DateTime?>("OrderConfirmed") != null)
                    {
                        chkLeasing.Enabled = (jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.AllowToTurnOnOffLeasingInSDF) && chkLeasing.Checked);
                    }

                    // The duration is shown only while leasing is checked. Otherwise the selection
                    // is cleared to DBNull.
                    if (chkLeasing.Checked)
                    {
                        if (!rowOrder.IsNull("LeasingDuration"))
                        {
                            rddlLeasingDuration.SelectedValue = (int)rowOrder["LeasingDuration"];
                        }
                    }
                    else
                        rddlLeasingDuration.SelectedValue = DBNull.Value;
                }

                SetCaption();

                if (!rowOrder.IsNull("InvoiceCompany"))
                {
                    radInvoiceCompany.SetCompany((int)rowOrder["InvoiceCompany"]);
                }


                if (jalvoTra.Helper.company.isClosed)
                {
                    lblCompanyClosed.Text = "Company is closed";
                }

                // Each salesperson-type field sets both the person dropdown and its company
                // dropdown through SetSalesMan. OrderedByUserID is read only when the column
                // exists in the table.
                if (!rowOrder.IsNull("Salesman"))
                {
                    SetSalesMan((int)rowOrder["Salesman"], rCmbSalesMan, rCmbSalesPersonCompany);
                }

                if (!rowOrder.IsNull("CoSalesman"))
                {
                    SetSalesMan((int)rowOrder["CoSalesman"], cmbCoSalesman, cmbCoSalesPersonCompany);
                }

                if (!rowOrder.IsNull("LeadsPersonID"))
                {
                    SetSalesMan((int)rowOrder["LeadsPersonID"], rcmbLeadsPerson, rcmbLeadsCompany);
                }

                if (rowOrder.Table.Columns.Contains("OrderedByUserID") && !rowOrder.IsNull("OrderedByUserID"))
                {
                    SetSalesMan((int)rowOrder["OrderedByUserID"], cmbOrderedByUser, cmbOrderedByCompany);
                }

                if (!rowOrder.IsNull("LeadsProvision"))
                {
                    leadsProvision.Value = (decimal)rowOrder["LeadsProvision"];
                }

                if (!rowOrder.IsNull("ShouldCreateDeliveryNote"))
                    ShouldCreateDeliveryNote = (bool)rowOrder["ShouldCreateDeliveryNote"];
            }
            else
            {
                // New order: the row is created here but added to dtOrders only at the end of this
                // branch, after every default has been set.
                rowOrder = dtOrders.NewRow();
                rowOrder["Company"] = jalvoTra.Helper.company.Id;
                rowOrder["OrderStatus"] = 1;
                rowOrder["OrderTypeId"] = 1;
                rowOrder["OrderTypeId"] = _orderTypeId;
                rowOrder["IsContract"] = false;
                Text = Translations.Translation.GetTranslation("New Order") + ", " + Translations.Translation.GetTranslation(ds.Tables["OrderTypes"].Select("Id = " + _orderTypeId)[0]["Name"].ToString());
                // Both queries read the customer company's default salesperson and co-salesperson,
                // with the employee's company. ISNULL turns missing values into 0, and the code
                // reads Rows[0], so a Companies row with this Id must exist.
                var defaultSalespersons = jalvoTra.MDIMain.GetDataTable("SELECT ISNULL(SalespersonID, 0) as SalespersonID, ISNULL(e.Company, 0) as SalesPersonCompany FROM Companies (NOLOCK) as c " +
                                                                                        "LEFT JOIN Employees (NOLOCK) as e on c.SalesPersonID = e.ID" +
                                                                                        " WHERE c.Id = @company"
                    , "@company", jalvoTra.Helper.company.Id);

                var defaultCoSalesPersons = jalvoTra.MDIMain.GetDataTable("SELECT ISNULL(CoSalespersonID, 0) as CosalespersonID, ISNULL(e.Company, 0) as CoSalesPersonCompany FROM Companies (NOLOCK) as c " +
                                                                                "LEFT JOIN Employees (NOLOCK) as e on c.CosalespersonID = e.ID" +
                                                                                " WHERE c.Id = @company"
                  , "@company", jalvoTra.Helper.company.Id);

                int salesPersonID = defaultSalespersons.Rows[0].Field<int>("SalesPersonID");
                int salesPersonCompany = defaultSalespersons.Rows[0].Field<int>("SalesPersonCompany");

                int coSalesPersonID = defaultCoSalesPersons.Rows[0].Field<int>("CoSalesPersonID");
                int coSalesPersonCompany = defaultCoSalesPersons.Rows[0].Field<int>("CoSalesPersonCompany");


                // Falls back to the logged-in user when the company has no salesperson (ID 0 or
                // less), or when that salesperson belongs to the user's own company. Example:
                // SalespersonID 0 becomes the current user's ID. The company dropdown still gets
                // salesPersonCompany either way.
                if (salesPersonID <= 0 || salesPersonCompany == jalvoTra.Helper.loginResult.UserLogin.Company)
                {
                    salesPersonID = jalvoTra.Helper.loginResult.UserLogin.ID;
                }

                rCmbSalesPersonCompany.SetCompany(salesPersonCompany);
                rCmbSalesMan.SelectedValue = salesPersonID;

                cmbCoSalesman.SelectedValue = coSalesPersonID;

                cmbOrderedByUser.SelectedValue = jalvoTra.Helper.loginResult.UserLogin.ID;


                //leads person - same as the current user
                int leadsPersonID = jalvoTra.Helper.loginResult.UserLogin.ID;
                int leadsPersonCompany = jalvoTra.Helper.loginResult.UserLogin.Company;
                rcmbLeadsPerson.SelectedValue = leadsPersonID;
                rcmbLeadsCompany.SetCompany(leadsPersonCompany);

                // A department is assigned only when the company has a non-zero default. Otherwise
                // DepartmentID stays null and the department dropdown is cleared further down.
                int departmentId = jalvoTra.Helper.GetInt(dtCompany.Rows[0], "DefaultDepartmentID");
                if (departmentId != 0)
                    rowOrder["DepartmentID"] = departmentId;


                dtOrders.Rows.Add(rowOrder);
            }


            //Lead FollowUp
            if (CustomerFollowupEnabled)
            {
                // Follow-up data is looked up by SelectedRowId. When no follow-up row exists, a
                // detached NewRow is used so every field reads as empty.
                int orderId = SelectedRowId;
                dtCustomerFollowup = jalvoTra.MDIMain.GetDataTable("SELECT * FROM [Order_CustomerFollowup] WHERE OrderID = @OrderID", "@OrderID", orderId);
                dtCustomerFollowUpReasons = jalvoTra.MDIMain.GetDataTable("SELECT * FROM [Order_CustomerFollowup_Reasons] WHERE OrderID = @OrderID", "@OrderID", orderId);

                rowCustormerFollowup = dtCustomerFollowup.Rows.Count < 1 ? dtCustomerFollowup.NewRow() : dtCustomerFollowup.Rows[0];

                TxtFollowupProbability.SelectedValue = rowCustormerFollowup.IsNull("Probability") ? null : rowCustormerFollowup["Probability"];
                if (!rowCustormerFollowup.IsNull("ExpectedCustomerAccept"))
                {
                    DtpFollowupExpectedAcceptDate.Value = jalvoTra.Helper.GetDate(rowCustormerFollowup, "ExpectedCustomerAccept");
                }

                foreach (DataRow row in dtCustomerFollowUpReasons.Rows)
                {
                    // If ReasonID does not parse, TryParse leaves reasonId at 0. Reasons with no
                    // matching dropdown item are skipped.
                    var hasReasonValue = int.TryParse(row["ReasonID"].ToString(), out int reasonId);

                    var selectedFollowUpReason = RddlFollowupReasons.Items.Where(x => (int)x.Value == reasonId)
                                                                          .Select(x => x as elbeLix.CustomListDataItem)
                                                                          .FirstOrDefault();
                    if (selectedFollowUpReason == null) continue;

                    selectedFollowUpReason.Checked = true;
                    selectedFollowUpReason.Selected = true;
                }

                //manually synchronize the editor text:
                RddlFollowupReasons.Editor.SynchronizeText();

                TxtFollowupComment.Text = jalvoTra.Helper.GetText(rowCustormerFollowup, "Comment");
                txtFollowupBinding.Text = jalvoTra.Helper.GetText(rowCustormerFollowup, "Binding");
                txtFollowupCompetitor.Text = jalvoTra.Helper.GetText(rowCustormerFollowup, "Competitor");

            }

            if (selectedCompanyRow != null)
            {
                // The delivery address is filled from the company only when address, district,
                // country and postal code are all empty, so an address already saved on the order
                // is kept.
                if (txtDeliveryAddress.Text.Equals(string.Empty)
                    && txtDeliveryDistrict.Text.Equals(string.Empty)
                    && txtDeliveryCountry.Text.Equals(string.Empty)
                    && txtDeliveryPostalcode.Text.Equals(string.Empty))
                {
                    GetDeliveryAddressFromCompany();

                }
            }


            if (!rowOrder.IsNull("DepartmentID"))
            {
                rddlDepartments.SelectedValue = rowOrder["DepartmentID"];
            }
            else
            {
                rddlDepartments.SelectedValue = null;
            }

            // When null, status defaults to 1 and offer status to 2. The department and order-type
            // dropdowns are cleared instead.
            if (!rowOrder.IsNull("OrderStatus"))
            {
                cmbStatus.SelectedValue = rowOrder["OrderStatus"];
            }
            else
            {
                cmbStatus.SelectedValue = 1;
            }

            if (!rowOrder.IsNull("OfferStatus"))
            {
                rddlOfferStatus.SelectedValue = rowOrder["OfferStatus"];
            }
            else
            {
                rddlOfferStatus.SelectedValue = 2;
            }

            if (!rowOrder.IsNull("OrderTypeID"))
            {
                rddlOrderTypes.SelectedValue = rowOrder["OrderTypeID"];
            }
            else
            {
                rddlOrderTypes.SelectedValue = null;
            }



            // Applies only to saved orders that have an order date. In all three branches
            // (unconfirmed, confirmed but not invoiced, invoiced), the form becomes read-only only
            // when the user has neither SDFResetSalesMan nor ApplyDiscount.
            if (rowOrder.RowState != DataRowState.Added)
            {
                if (!rowOrder.IsNull("orderdate"))
                {
                    if (rowOrder.IsNull("OrderConfirmed"))
                    {
                        if (!jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.SDFResetSalesMan))
                        {
                            if (!jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.ApplyDiscount))
                            {
                                SetReadOnly(true);
                            }
                        }
                    }
                    else if (rowOrder.IsNull("Invoicedate"))
                    {
                        if (!jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.SDFResetSalesMan))
                        {
                            if (!jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.ApplyDiscount))
                            {
                                SetReadOnly(true);
                            }
                        }
                    }
                    else if (!jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.SDFResetSalesMan))
                    {
                        if (!jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.ApplyDiscount))
                        {
                            SetReadOnly(true);
                        }
                    }
                }
            }

            // The order type may be changed only while the order has no tasks and the user holds
            // one of the two order-type permissions.
            int taskCount = (int)jalvoTra.MDIMain.ExecuteScalar("SELECT COUNT(*) FROM OrderTasks (NOLOCK) WHERE Company = @CompanyID AND OrderId = @OrderID"
            , "@CompanyID", "@OrderID"
            , jalvoTra.Helper.GetInt(rowOrder, "Company")
            , jalvoTra.Helper.GetInt(rowOrder, "ID"));
            rddlOrderTypes.Enabled = taskCount == 0 && (jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.CanChangeTypeOfOrder) || jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.CanChangeOrderTypeAdmin));


            // New grid lines automatically take this order's ID and a quantity of 1.
            dtOrderlines.Columns["OrderID"].DefaultValue = rowOrder["ID"];
            dtOrderlines.Columns["Quantity"].DefaultValue = 1;
            gwOrder.DataSource = ds.Tables["Orderlines"];

            // PriceTotal is placed right after isPercentageDiscount. MonthlyFeeTotal is placed two
            // positions past MonthlyFeeDiscount's index.
            gwOrder.Columns.Move(gwOrder.Columns.IndexOf(gwOrder.Columns["PriceTotal"]), gwOrder.Columns.IndexOf(gwOrder.Columns["isPercentageDiscount"]) + 1);
            gwOrder.Columns.Move(gwOrder.Columns.IndexOf(gwOrder.Columns["MonthlyFeeTotal"]), gwOrder.Columns.IndexOf(gwOrder.Columns["MonthlyFeeDiscount"]) + 2);


            UpdateTotals();

            // If a grid column is missing, the exception is logged at debug level and binding
            // continues.
            try
            {
                gwOrder.Columns["Quantity"].FormatString = "";
                // The CommunicationAreaId column is visible only for contract orders when
                // useContracts is on.
                gwOrder.Columns["CommunicationAreaId"].IsVisible = isContract && useContracts;
            }
#pragma warning disable EmptyGeneralCatchClause // You should not do empty catch blocks since you will swallow bugs.
            catch (Exception ex)
            {
                jalvoTra.Logger.Log.Debug(ex, ex.Message);
            }
#pragma warning restore EmptyGeneralCatchClause // You should not do empty catch blocks since you will swallow bugs.


            radPagePageView1.SelectedPage = radPageViewPage1;

            // The commission summary is filled only when there are order lines. Otherwise the page
            // showing it is hidden.
            if (dtOrderlines.Rows.Count > 0)
            {
                try
                {
                    Func<object, decimal> convertDecimal = obj =>
                    {
                        // Null, DBNull (whose ToString is empty) and blank text count as zero.
                        // Other text goes through Convert.ToDecimal using the current culture.
                        if (obj == null || string.IsNullOrWhiteSpace(obj.ToString())) return decimal.Zero;
                        {
                            var decimalRes = Convert.ToDecimal(obj.ToString());
                            return decimalRes;
                        }
                    };
                    lblSalesPersonContent.Text = rCmbSalesMan.Text;
                    // Sums DBSalesMan over all lines. Example: "12.5", DBNull and "7.5" give 20,
                    // shown with N2 formatting.
                    lblSalesPersonCommisionContent.Text = dtOrderlines.AsEnumerable().Sum(x => convertDecimal(x["DBSalesMan"])).ToString("N2");
                    lblCoSalesPersonContent.Text = cmbCoSalesman.Text;
                    lblCoSalesPersonCommisionContent.Text = dtOrderlines.AsEnumerable().Sum(x => convertDecimal(x["DBCoSalesMan"])).ToString("N2");

                    if (string.IsNullOrWhiteSpace(lblCoSalesPersonContent.Text))
                    {
                        lblCoSalesPersonContent.Text = "None";
                    }
                }
#pragma warning disable EmptyGeneralCatchClause // You should not do empty catch blocks since you will swallow bugs.
                catch (Exception ex)
                {
                    jalvoTra.Logger.Log.Debug(ex, ex.Message);
                }
#pragma warning restore EmptyGeneralCatchClause // You should not do empty catch blocks since you will swallow bugs.
            }
            else
            {
                radPageViewPage3.Visible = false;
            }



            SelectedRow = rowOrder;

            // In read-only mode every control is locked first, and then selected controls are
            // enabled again. The description is enabled but kept ReadOnly, and the economics
            // button and the delivery, date and notes fields stay usable.
            if (isReadOnly)
            {
                SetReadOnly(true, jalvoTra.Helper.GetControls(this));

                radButtonCreateInEconomics.Enabled = true;


                txtDescription.Enabled = true;
                txtDescription.ReadOnly = true;
                radPortingDate.Enabled = true;
                radDateMobile.Enabled = true;
                radDateADSL.Enabled = true;
                radDateInstallation.Enabled = true;
                txtDeliveryCompany.Enabled = true;
                txtDeliveryAddress.Enabled = true;
                txtDeliveryPostalcode.Enabled = true;
                txtDeliveryDistrict.Enabled = true;
                txtDeliveryCountry.Enabled = true;
                txtDeliveryContact.Enabled = true;
                txtDeliveryEmail.Enabled = true;
                txtInternalNotes.Enabled = true;
                txtNotes.Enabled = true;
                isInvoicedOverride = true;
            }
        }

        private void refreshInitialCost()
        {
            // Copies the product total text into the initial cost box as it stands, with no
            // parsing.
            txtInitialCost.Text = txtProductTotal.Text;
        }

        /// <summary>
        /// Rows.Find requires the dropdown's DataTable to have a primary key on the salesperson ID.
        /// When the ID is not found, the company dropdown is set to -1 and the selection is
        /// cleared. Otherwise the company is taken from the found row's Company column.
        /// </summary>
        private static void SetSalesMan(int salesmanid, elbeLix.iRadDropDownList salesmancombo, elbeLix.RadCompanyCombo companycombo)
        {
            DataTable salesmanTable = (DataTable)salesmancombo.DataSource;

            if (salesmanTable.Rows.Find(salesmanid) == null)
            {
                companycombo.SetCompany(-1);
                salesmancombo.SelectedItem = null;
            }
            else
            {
                companycombo.SetCompany(Convert.ToInt32(salesmanTable.Rows.Find(salesmanid)["Company"]));
                salesmancombo.SelectedValue = salesmanid;
            }
        }

        /// <summary>
        /// After changes try to retrieve the delivery address from a selected company
        /// </summary>
        private void GetDeliveryAddressFromCompany()
        {
            int companyId;

            // Uses the company currently selected in rCmbCompany, falling back to the current
            // company.
            if (rCmbCompany.SelectedItem != null)//if we have an active selection within the radcompanycombo
            {
                companyId = ((elbeLix.Company)rCmbCompany.SelectedItem).Id;
            }
            else //else use the current company
            {
                companyId = jalvoTra.Helper.company.Id;
            }


            string sql = @"SELECT [Name], [DeliveryAddress], [DeliveryPostalCode], [DeliveryCounty], [DeliveryCountry], [DeliveryAtt], [DeliveryEmail]
                                         FROM [Companies] WITH (NOLOCK)
                                        WHERE [ID] = @companyid";
            DataTable dtDeliveryCompany = jalvoTra.MDIMain.GetDataTable(sql, "@companyid", companyId);

            // The company's Delivery* fields are used only when it has a non-empty
            // DeliveryAddress. Otherwise the main address of selectedCompanyRow is used, which
            // BindData checks is not null before calling.
            if (dtDeliveryCompany.Rows.Count > 0 && !string.IsNullOrEmpty(jalvoTra.Helper.GetText(dtDeliveryCompany.Rows[0], "DeliveryAddress")))
            {
                DataRow row = dtDeliveryCompany.Rows[0];
                txtDeliveryCompany.Text = jalvoTra.Helper.GetText(row, "Name");
                txtDeliveryAddress.Text = jalvoTra.Helper.GetText(row, "DeliveryAddress");
                txtDeliveryPostalcode.Text = jalvoTra.Helper.GetText(row, "DeliveryPostalCode");
                txtDeliveryDistrict.Text = jalvoTra.Helper.GetText(row, "DeliveryCounty");
                txtDeliveryCountry.Text = jalvoTra.Helper.GetText(row, "DeliveryCountry");
                txtDeliveryContact.Text = jalvoTra.Helper.GetText(row, "DeliveryAtt");
                txtDeliveryEmail.Text = jalvoTra.Helper.GetText(row, "DeliveryEmail");
            }
            else
            {
                lblContact.Text = jalvoTra.Helper.GetText(selectedCompanyRow, "ContactPerson");
                txtDeliveryCompany.Text = jalvoTra.Helper.GetText(selectedCompanyRow, "Name");
                // Street and house number are joined with a space, so an empty house number leaves
                // a trailing space.
                txtDeliveryAddress.Text = jalvoTra.Helper.GetText(selectedCompanyRow, "Street") + " " + jalvoTra.Helper.GetText(selectedCompanyRow, "HouseNumber");
                txtDeliveryPostalcode.Text = jalvoTra.Helper.GetText(selectedCompanyRow, "PostalCode");
                txtDeliveryDistrict.Text = jalvoTra.Helper.GetText(selectedCompanyRow, "DistrictName");
                string country = jalvoTra.Helper.GetText(selectedCompanyRow, "Country");
                // A blank country falls back to "Denmark".
                txtDeliveryCountry.Text = !string.IsNullOrWhiteSpace(country) ? country : "Denmark";
                txtDeliveryContact.Text = jalvoTra.Helper.GetText(selectedCompanyRow, "ContactPerson");
                txtDeliveryEmail.Text = jalvoTra.Helper.GetText(selectedCompanyRow, "Email");
            }
        }

        private void gwOrder_CellValueChanged(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {
            // Any cell edit marks the form as changed. Product-specific work runs only for the
            // ProductID column.
            HasChanges = true;

            string fieldName = gwOrder.Columns[e.ColumnIndex].FieldName;

            if (fieldName == "ProductID")
            {
                // The stock count comes from waresOverview and is 0 when the product has no entry.
                var ware = waresOverview.FirstOrDefault(x => x.ProductID == int.Parse(gwOrder.CurrentRow.Cells["ProductID"].Value.ToString()));
                gwOrder.CurrentRow.Cells["Wares in stock"].Value = ware == null ? 0 : ware.Units;
                int productId;
                // productId stays 0 if the value does not parse, and that 0 is then used for the
                // price lookup below.
                int.TryParse(gwOrder.CurrentRow.Cells["ProductID"].Value.ToString(), out productId);

                DataRow row = dtProducts.Rows.Find(gwOrder.CurrentRow.Cells["ProductID"].Value);

                // An unknown product leaves the handler early, so UpdateTotals is not called for
                // that edit.
                if (row == null)
                    return;

                e.Row.Cells["Description"].Value = row["Description"];

                //get price
                var price = priceList.Where(x => x.SalespriceReferenceTableReferenceID== productId).FirstOrDefault();
                if (price !=null)
                {
                    gwOrder.CurrentRow.Cells["Price"].Value = price.Price;
                    gwOrder.CurrentRow.Cells["Discount"].Value = price.Discount;
                    gwOrder.CurrentRow.Cells["isPercentageDiscount"].Value = price.IsPercentageDiscount;
                    gwOrder.CurrentRow.Cells["MonthlyFee"].Value = price.MonthlyFee ?? 0;
                    gwOrder.CurrentRow.Cells["MonthlyFeeDiscount"].Value = price.MonthlyFeeDiscount;
                    gwOrder.CurrentRow.Cells["isPercentageMonthlyFeeDiscount"].Value = price.IsPercentageMonthlyFeeDiscount;
                }
                else
                {
                    // Without a price-list entry, only the product's base price and monthly fee
                    // are copied. The discount cells keep their earlier values.
                    e.Row.Cells["Description"].Value = row["Description"];
                    e.Row.Cells["Price"].Value = row["Price"];
                    e.Row.Cells["MonthlyFee"].Value = row["MonthlyFee"];
                }
                

            }

            // Totals are recalculated after every cell change, not only after product changes.
            UpdateTotals();
        }
    }
}
