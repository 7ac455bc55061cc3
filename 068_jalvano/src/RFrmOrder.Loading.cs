/*
 * Loads and prepares the order window when it opens: it reads operator settings, lookup tables and
 * the order dataset, closes the form early when a new order lacks a customer email, a reverse
 * order fails, or a new order is requested for a closed company, and otherwise binds the
 * drop-downs and the order grid and wires the grid events. The shared dataset ds, the order rows
 * and the HasChanges flag link these steps, and HasChanges is cleared after setup so binding does
 * not count as a user edit. The load handler then starts four async void loaders for locations,
 * stock, contract details and sales prices. These run after Load has returned and fill controls as
 * each service call completes.
 */
using BackendService.WCF.Client;
using Caliburn.Micro;
using CommonDTO;
using Communicator.Services.DTO;
using CompanyService.Contracts;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Model;
using CustomerContracts.Services;
using ErpService.Contracts.DTO;
using IdentityService.DTO;
using jalvoTra;
using MarketingService.Contracts;
using NumberCentral.Contracts;
using SalesPricesSystem.Contracts.DTOs;
using SMSGateway.Contracts;
using Statistics.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Telerik.Windows.Diagrams.Core;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Warehouse.Contracts.DTO;
using LocationDTO = Warehouse.Contracts.DTO.LocationDTO;
using Company = elbeLix.Company;
using jalvoTraSetup = WebOrderDB.jalvoTraSetup;

namespace jalvano
{
    public partial class RFrmOrder : jalvoTra.mdiChild
    {
        private void frmOrder_Load(object sender, EventArgs e)
        {
            // TickCount is in milliseconds, so any elapsed time measured against StartTime is also
            // in milliseconds.
            StartTime = Environment.TickCount;

            //// Get WLOperator record
            dtWLOperators = MDIMain.GetDataTable("SELECT * FROM PBXCommon.dbo.WLOperators (NOLOCK) WHERE ID = @WLOperatorID", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);

            // Load financial products.
            DataTable dtFinancialProducts = MDIMain.GetDataTable("SELECT ID FROM Products WHERE CreateFinancials = 1");
            // Each product flagged CreateFinancials contributes its ID, giving a set of product
            // IDs that later code can test order lines against.
            foreach (DataRow dataRow in dtFinancialProducts.Rows) { FinancialProducts.Add(dataRow.Field<int>("ID")); }

            // Starts with the active company and is replaced below by the order row's Company when
            // an existing order is loaded.
            OrderCompany = ActiveCompany;
            // An id of zero or less means a new order, so the email check only guards creation,
            // not reopening an existing order.
            if (SelectedRowId <= 0)
            {
                DataTable dt = MDIMain.GetDataTable("SELECT Email FROM companies WITH (NOLOCK) WHERE Id = @CompanyID", "@CompanyID", Helper.company.Id);
                // ToString on a NULL database value yields an empty string, so a NULL Email and a
                // blank one are both treated as missing.
                if (string.IsNullOrWhiteSpace(dt.Rows[0]["Email"].ToString()))
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Insert email address on Customer before making an order!"), RadMain.Instance.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                    // Closing is posted through BeginInvoke instead of called inside the Load
                    // handler, and the return stops every later setup step.
                    BeginInvoke(new MethodInvoker(Close));
                    return;
                }
            }

            // The order dataset is only fetched when none was supplied beforehand, so a caller
            // that pre-filled ds keeps its own data.
            if (ds == null)
                ds = MDIMain.GetOrder(Program.ID, SelectedRowId, Helper.company.Id);

            // The condition 1 = 2 matches no rows, so this yields an empty table that only carries
            // the OrderTasks column schema.
            dtOrderTasks = MDIMain.GetDataTable("SELECT * FROM OrderTasks WITH (NOLOCK) WHERE 1 = 2");
            dtOrderTasks.TableName = "OrderTasks"; // To prevent confusion in dataset with "Orders".
            dtDepartments = MDIMain.GetDataTable("SELECT ID, Name FROM Departments WITH (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);

            if (IsReverseOrder)
            {
                // A failed reversal clears HasChanges before the deferred close, so the window is
                // not left marked as edited.
                if (!ReverseOrder())
                {
                    HasChanges = false;
                    BeginInvoke(new MethodInvoker(Close));
                    return;
                }
            }

            // With an order row present, its Company wins over ActiveCompany; with none, the
            // active company stays as the order's company.
            if (ds.Tables["Orders"].Rows.Count > 0)
                OrderCompany = (int)ds.Tables["Orders"].Rows[0]["Company"];

            // To get Logged On Employee's Salesman product commission group and Cosalesman comission group
            // Get groups from product Commsions allowed table.
            dtProductCommisionAllowed = MDIMain.GetDataTable(
                        @"SELECT pcgSalesman.ID AS 'SalesmanID', pcgCoSalesman.ID AS 'CoSalesmanID' 
                FROM ProductCommisionAllowed pca (NOLOCK)
                JOIN ProductCommisionGroups pcgSalesman (NOLOCK) ON pcgSalesman.ID = pca.SalesmanProductCommisionGroupID 
                JOIN ProductCommisionGroups pcgCoSalesman (NOLOCK) ON pcgCoSalesman.ID = pca.CoSalesmanProductCommisionGroupID 
                WHERE pca.WLOperatorID = @WLOperatorID", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);

            radButtonCreateInEconomics.Enabled = Helper.ValidateEmployeeFunction(EmployeeFunctions.ID84_MANAGE_ECONOMICS_INVOICE);

            // UseContracts is only read when an operator row exists; otherwise useContracts keeps
            // whatever value it already had.
            if (dtWLOperators.Rows.Count > 0)
            {
                useContracts = Helper.GetBool(dtWLOperators.Rows[0], "UseContracts");
            }

            chkContract.Visible = useContracts;
            // Employees without access to function 10155 see the contract checkbox but cannot
            // change it.
            chkContract.ReadOnly = !tokenManager.ValidateEmployeeAccessToFunction(10155);

            Helper.LoadCompanyCombo(radInvoiceCompany);
            LoadSalesCombos();

            jalvoTraSetup ipnSetup = Helper.GetSetup();

            SupportFilesDrop = true;

            Helper.LoadCompanyCombo(rCmbCompany);

            rCmbCompany.SetCompany(OrderCompany);

            // Products is held in a field because the table is removed from ds below, yet it is
            // still needed as the product combo source.
            dtProducts = ds.Tables["Products"];
            dtCompany = ds.Tables["Companies"];

            // Status combobox

            cmbStatus.DisplayMember = "Name";
            cmbStatus.ValueMember = "Id";
            cmbStatus.DataSource = ds.Tables["TaskStatus"];

            DataTable offerStatus = MDIMain.GetDataTable("SELECT * FROM [PBXCommon].[dbo].[OfferStatus] WITH (NOLOCK)");
            rddlOfferStatus.DisplayMember = "Name";
            rddlOfferStatus.ValueMember = "ID";
            rddlOfferStatus.DataSource = offerStatus;

            DataTable dtOrderTypes = MDIMain.GetDataTable("SELECT * FROM [OrderTypes] WITH (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);
            rddlOrderTypes.DisplayMember = "Name";
            rddlOrderTypes.ValueMember = "ID";
            rddlOrderTypes.DataSource = dtOrderTypes;

            rddlDepartments.DisplayMember = "Name";
            rddlDepartments.ValueMember = "ID";
            rddlDepartments.DataSource = dtDepartments;


            DataRow rowCompany = ds.Tables["Companies"].Rows[0];

            // The handler is attached before the direct call, and the direct call with null
            // arguments runs the company-change logic once when no company row has been chosen
            // yet.
            rCmbCompany.SelectedValueChanged += rCmbCompany_SelectedIndexChanged; ;
            if (selectedCompanyRow == null)
                rCmbCompany_SelectedIndexChanged(null, null);

            // The table leaves the dataset but stays reachable through dtProducts for the product
            // column setup.
            ds.Tables.Remove(dtProducts);
            // No order row means a new order, and for a closed company the form closes without any
            // further setup.
            if (ds.Tables["Orders"].Rows.Count == 0 && Helper.company.isClosed)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot create new order. This company is closed"), RadMain.Instance.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                HasChanges = false;
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            else
            {
                // Exactly one order row means an existing order, so only then are the read-only
                // check and the packages grid applied.
                if (ds.Tables["Orders"].Rows.Count == 1)
                {
                    //if there is an invoice date we freeze everything. Invoicing is pending, invoice changes needs changes from Dinero.
                    if (!string.IsNullOrWhiteSpace(ds.Tables["Orders"].Rows[0]["InvoiceDate"].ToString()))
                    {
                        // A filled InvoiceDate freezes the order; the flag also drops the product
                        // filter further down.
                        isReadOnly = true;
                    }

                    packagesGrid.MasterTemplate.AllowAddNewRow = false;
                    packagesGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

                    ReloadPackages();
                }
                dtLeasingDuration = MDIMain.GetDataTable("SELECT ID, Period FROM LeasingDuration (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Period", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);
                rddlLeasingDuration.DisplayMember = "Period";
                // Both display and value members are Period, so the selected value is the period
                // itself, not the table's ID.
                rddlLeasingDuration.ValueMember = "Period";
                rddlLeasingDuration.DataSource = dtLeasingDuration;
                if (CustomerFollowupEnabled)
                {
                    RddlFollowupReasons.DisplayMember = "Name";
                    RddlFollowupReasons.ValueMember = "ID";
                    DataTable dt2 = MDIMain.GetDataTable("SELECT * FROM [CustomerFollowupReason] WITH (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);
                    RddlFollowupReasons.DataSource = dt2;
                    // An index of -1 leaves no follow-up reason preselected after binding.
                    RddlFollowupReasons.SelectedIndex = -1;

                    DataTable dt3 = MDIMain.GetDataTable("SELECT ID, Name FROM [CustomerProbabilityOptions] WITH (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY ID ASC", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);
                    // The extra row is added before binding so it appears among the probability
                    // options.
                    Helper.AddEmptyRow(dt3);
                    TxtFollowupProbability.DisplayMember = "Name";
                    TxtFollowupProbability.ValueMember = "ID";
                    TxtFollowupProbability.DataSource = dt3;
                }
                BindData();


                // Enable alternating row colors in order grid.
                gwOrder.EnableAlternatingRowColor = true;

                Helper.AutoResizeGrid(gwOrder.MasterTemplate);
                SetColumnProperties(ref gwOrder);

                int orderType = Helper.GetNullableInt(ds.Tables["Orders"].Rows[0], "OrderTypeId") ?? 0;
                SetSalesComboEnabledStatus();
                refreshInitialCost();

                // Grid handlers are attached after BindData and column setup, so values set during
                // the initial binding do not reach them.
                gwOrder.CurrentCellChanged += new CurrentCellChangedEventHandler(gwOrder_CurrentCellChanged);
                gwOrder.CellValueChanged += new GridViewCellEventHandler(gwOrder_CellValueChanged);
                gwOrder.CellValidating += new CellValidatingEventHandler(gwOrder_CellValidating);
                gwOrder.UserAddingRow += new GridViewRowCancelEventHandler(gwOrder_UserAddingRow);
                // For operator 1, Price and MonthlyFee in the order grid cannot be edited.
                if (Helper.loginResult.System.WLOperatorId == 1)
                {
                    gwOrder.Columns["Price"].ReadOnly = true;
                    gwOrder.Columns["MonthlyFee"].ReadOnly = true;
                }
                gwOrder.CellFormatting += new CellFormattingEventHandler(gwOrder_CellFormatting);

                // Only Items that are not obsolete, or items that are allowed to be sold by the logged on Economics company
                string sFilter = "Obsolete = 0";
                // For a user company 7 the filter becomes "Obsolete = 0 AND (SoldByCompany = 7 OR
                // SoldByCompany IS NULL)".
                sFilter += " AND (SoldByCompany = " + Helper.loginResult.UserLogin.Company + " OR SoldByCompany IS NULL)";

                //to make sure we can make invoice on approved orders, we removed filter
                if (isReadOnly) sFilter = null;

                // When isReadOnly is set the filter is null, so the product combo lists all
                // products, including obsolete ones already on an invoiced order.
                Helper.MakeCombo(gwOrder, dtProducts, "ProductID", "ID", "Name", sFilter);
                gwOrder.Columns["CommunicationAreaId"].IsVisible = false;
                SetQuantityReadOnly();
                SetFinancialRowsReadOnly();
                gwOrder.CellEditorInitialized += new GridViewCellEventHandler(gwOrder_CellEditorInitialized);
                gwOrder.CellEndEdit += new GridViewCellEventHandler(GwOrder_CellEndEdit);
                // Sorting on Sort is only applied when the dataset provides that column.
                if (gwOrder.Columns.Contains("Sort"))
                {
                    gwOrder.Columns["Sort"].SortOrder = RadSortOrder.Ascending;
                }

                gwOrder.Columns["Quantity"].FormatString = "";

                // Setup edits above must not count as user changes; the async loaders below clear
                // the flag again when they finish.
                HasChanges = false;
                // The wizard only starts for an order row still in Added state, and only if its
                // order type, found by primary key, names a wizard head.
                if (EnableWizard && rowOrder.RowState == DataRowState.Added)
                {
                    DataRow drOrderType = ds.Tables["OrderTypes"].Rows.Find(rowOrder["OrderTypeId"]);
                    if (drOrderType != null && !drOrderType.IsNull("OrderWizardHeadID"))
                    {
                        StartWizard((int)drOrderType["OrderWizardHeadID"]);
                    }
                }

                PopulateListsOfProductIdWithEditFlags(Helper.loginResult.System.WLOperatorId);

                toolTip1.SetToolTip(rbCopySalesmanMail, Translations.Translation.GetTranslation("Copy email to clipboard"));
                toolTip1.SetToolTip(rbCopyCoSalesmanMail, Translations.Translation.GetTranslation("Copy email to clipboard"));
                toolTip1.SetToolTip(radButtonClearDepartment, Translations.Translation.GetTranslation("Clear department"));
                toolTip1.SetToolTip(radButtonClearInvoiceCompany, Translations.Translation.GetTranslation("Clear invoice company"));
                radButtonClearInvoiceCompany.Enabled = Helper.ValidateEmployeeFunction(EmployeeFunctions.ID14_MANAGE_INVOICE_COMPANY);
                packagesGrid.CommandCellClick += new CommandCellClickEventHandler(PackageGrid_CommandCellClick);

                // These four methods are async void, so each returns at its first await and Load
                // finishes before their data arrives.
                LoadLocations();
                LoadWares();
                LoadContractDetails();
                LoadSalesPrices();
            }
        }

        /// <summary>
        /// Prices are fetched for the selected company as of now; on a failed response priceList
        /// keeps its previous value.
        /// </summary>
        private async void LoadSalesPrices()
        {
            var response = await priceClient.GetProductPrices(Helper.WLOperatorID, ((Company)rCmbCompany.SelectedItem).Id, DateTime.Now);

            if (!response.Success) return;

            priceList = response.Data;
        }

        /// <summary>
        /// Binds all operator locations, then for a confirmed order preselects the location of its
        /// first delivery note.
        /// </summary>
        private async void LoadLocations()
        {
            var locations = await warehouseClient.GetLocations(Helper.WLOperatorID);
            radLocationsCombo1.DataSource = locations.Data;
            radLocationsCombo1.DisplayMember = nameof(LocationDTO.Name);
            radLocationsCombo1.ValueMember = nameof(LocationDTO.Id);

            // OrderConfirmed is read as text, so a NULL value counts as unconfirmed and skips the
            // delivery-note lookup.
            if (!GeneralUtil.IsNullOrEmpty(rowOrder["OrderConfirmed"].ToString()))
            {
                var deliveryNote = await warehouseClient.GetDeliveryNotesForOrder(int.Parse(rowOrder["id"].ToString()));

                // A failed or empty delivery-note response returns before HasChanges is cleared.
                if (!deliveryNote.Success || deliveryNote.Data == null || deliveryNote.Data.Count == 0)
                    return;

                radLocationsCombo1.SelectedValue = deliveryNote.Data.FirstOrDefault().LocationId;
                // The same first note's location is stored in loctaiondId as well as selected in
                // the combo.
                loctaiondId = deliveryNote.Data.FirstOrDefault().LocationId;
            }

            // Clears the change flag after the combo was bound and possibly preselected.
            HasChanges = false;
        }

        /// <summary>
        /// Adds a "Wares in stock" column to the order lines and fills it from the operator's stock
        /// overview.
        /// </summary>
        private async void LoadWares()
        {
            var res = await warehouseClient.GetWaresQuantity(Helper.WLOperatorID);

            // On failure neither waresOverview nor the column is touched.
            if (!res.Success) return;

            waresOverview = res.Data;

            // The Contains check lets a repeat run reuse the column instead of adding it twice.
            if (!dtOrderlines.Columns.Contains("Wares in stock"))
                dtOrderlines.Columns.Add("Wares in stock", typeof(int));
            foreach (DataRow row in dtOrderlines.Rows)
            {
                WareOverviewDTO product = res.Data.FirstOrDefault(x => x.ProductID == int.Parse(row["ProductID"].ToString()));
                // Example: a line with ProductID 12 and an overview entry of 5 units shows 5; a
                // product missing from the overview shows 0.
                row["Wares in stock"] = product == null ? 0 : product.Units;
            }
        }

        /// <summary>
        /// Sets up the contract page only when contracts are enabled, the order is a contract and
        /// the employee has access 10161.
        /// </summary>
        private async void LoadContractDetails()
        {
            
            // With contracts disabled for the operator nothing here runs.
            if (!useContracts)
                return;

            //Checking to see if there are any contracts/agreements redeemed and showing the management view.
            if (!isContract && !redeemedContracts.Any())
            {
                return;
            }
            else if (!isContract && redeemedContracts.Any())
            {
                // A non-contract order that has redeemed contracts only ticks the checkbox; the
                // full contract view is not built.
                chkContract.Checked = true;
                return;
            }

            // Without access to function 10161 the contract page stays hidden.
            if (!tokenManager.ValidateEmployeeAccessToFunction(10161))
                return;

            var orderID = ds.Tables["Orders"].Rows[0].Field<int>("ID");
            var companyId = ((Company)rCmbCompany.SelectedItem).Id;

            // Re-shows the communication-area column that the load handler hid.
            if (gwOrder.Columns.Contains("CommunicationAreaId"))
            {
                gwOrder.Columns["CommunicationAreaId"].IsVisible = true;
            }

            radBtnRefreshProducts.Visible = true;
            txtMonthlyFeeTotal.Text = Translations.Translation.GetTranslation("Expenditure Total");
            radLblType.Text = Translations.Translation.GetTranslation("Type");
            radLblContractStartDate.Text = Translations.Translation.GetTranslation("Start date");
            radLblContractEndDate.Text = Translations.Translation.GetTranslation("End date");
            radLblContractNumber.Text = Translations.Translation.GetTranslation("Contract Number");
            radLblContractAgreementNumber.Text = Translations.Translation.GetTranslation("Agreement Number");
            radLblContarctExtensionDate.Text = Translations.Translation.GetTranslation("Extension Date");
            radLblContarctContractBinding.Text = Translations.Translation.GetTranslation("Binding Period (Months)");
            radLblNotification.Text = Translations.Translation.GetTranslation("Notification Days");
            radLblCancellation.Text = Translations.Translation.GetTranslation("Cancellation Date");
            radLblMonthlyOperating.Text = Translations.Translation.GetTranslation("Monthly Operating Expenditure");
            radLblFinancing.Text = Translations.Translation.GetTranslation("Financing Partner");
            radlblContractExpired.Text = Translations.Translation.GetTranslation("Expired Date");
            radContractShowNegative.Text = Translations.Translation.GetTranslation("Show Negative Lines");
            radGroupBoxContracts.HeaderText = Translations.Translation.GetTranslation("Contracts");
            radGroupBox4.HeaderText = Translations.Translation.GetTranslation("Contracts/Agreements Redeemed");
            radGroupBox2.HeaderText = Translations.Translation.GetTranslation("Note");

            // Each service failure shows its errors for this order and stops, leaving the contract
            // page hidden and contractLoaded unset.
            var supportDataRepsonse = await customerContractsService.GetSupportData(companyId);

            if(!supportDataRepsonse.Success)
            {
                ShowErrors(supportDataRepsonse.Errors, orderID);
                return;
            }

            var financingPartnerResponse = await financingPartnerService.GetFinancingPartners(Helper.WLOperatorID, true);

            if (!financingPartnerResponse.Success)
            {
                ShowErrors(financingPartnerResponse.Errors, orderID);
                return;
            }

            financingPartners = financingPartnerResponse.Data;

            var emptyFinacing = new FinancingPartner
            {
                Id = 0,
                Name = ""
            };
            // A blank partner with Id 0 goes first so the drop-down offers a no-partner choice
            // ahead of the real ones.
            financingPartners.Insert(0, emptyFinacing);

            // Without permission 11135 the financing rate stays read-only.
            radTextBoxFinancingRate.ReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.ID11135_CA_ALLOW_FINANCING_PARTNER_RATE_CHANGE);

            supportData = supportDataRepsonse.Data;
            contractProducts = supportData.Products.Select(x => new Product(x)).ToList();
            companyContracts = supportData.AllContracts;

            radDropFinancingPartner.DisplayMember = "DisplayName";
            radDropFinancingPartner.ValueMember = "Id";
            radDropFinancingPartner.DataSource = financingPartners;

            // contractData is the contract tied to this order and may be null, which selects the
            // new-contract path below.
            contractData = await customerContractsService.GetContract(companyId, orderID);
            var activeContracts = await customerContractsService.GetMainActiveContracts(companyId);
            contractsOnCompany = mapper.Map<List<CustomerContractDTO>>(activeContracts.Data);

            if(contractData != null)
            {
                // Company contracts sharing this order's agreement number are removed; entries
                // with a null AgreementNumber are kept.
                contractsOnCompany.RemoveAll(x => x.AgreementNumber != null && x.AgreementNumber.Equals(contractData.AgreementNumber));     
            }

            // The drop-down holds translated enum names as plain strings, in enum declaration
            // order.
            RadDropContractType.DataSource = Enum.GetNames(typeof(ContractType)).Select(x => x = Translations.Translation.GetTranslation(x)).ToList();

            //Some initial values, when adding a new contract
            if (orderID <= 0 || contractData == null)
            {
                // New-contract defaults: start today, zero binding and notice, indexing 5, and
                // {0:n} renders zero with two decimals in the current culture, such as 0.00.
                radContractStartDate.Value = DateTime.Now;
                radContractBinding.Text = "0";
                radContractOperatingExpenditure.Text = $"{0:n}";
                radContractNotificationDays.Text = "0";
                radIndexingTextBox.Text = "5";
                SetContractFieldsReadOnly();
                SetupContractRedeemGrid();
                // Cleared before the grids are set up, mirroring the clear on the
                // existing-contract path.
                HasChanges = false;

                radPageContractView.Item.Visibility = ElementVisibility.Visible;
                // Both paths set contractLoaded only after the page has been made visible.
                contractLoaded = true;
                SetupContractOnCompanyGrid();
                
                SetupRedeemContract();

                return;
            }

            // An existing contract is shown through BindContractData instead of the defaults
            // above.
            BindContractData();
            radPageContractView.Item.Visibility = ElementVisibility.Visible;
            HasChanges = false;
            contractLoaded = true;
        }

        /// <summary>
        /// Fills the grid of the company's other contracts and preselects the one linked to this
        /// contract.
        /// </summary>
        private void SetupContractOnCompanyGrid()
        {
            // With an existing contract the grid is locked and every selection change raised
            // through SelectionChanging is cancelled.
            if (contractData != null)
            {
                radContractsOnCompany.ReadOnly = true;
                radContractsOnCompany.EnableHotTracking = false;
                radContractsOnCompany.SelectionChanging += RadContractsOnCompany_SelectionChanging;
            }

            bool reedemView = !tokenManager.ValidateEmployeeAccessToFunction(10155);

            // Rows carry only id and number, and the id is what the preselection below compares.
            radContractsOnCompany.DataSource = contractsOnCompany
                    .Select(x => new CustomerContractNumber
                    {
                        ContractId = x.Id,
                        ContractNumber = x.ContractNumber
                    }).ToList();

            radContractsOnCompany.ReadOnly = true;

            Helper.MakeCombo(radContractsOnCompany, contractsOnCompany, "ContractNumber", "ContractNumber", "ContractNumber");
            
            radContractsOnCompany.Columns[0].MinWidth = 175;
            // Selection and current row are cleared so no row starts highlighted before the
            // preselection below.
            radContractsOnCompany.ClearSelection();
            radContractsOnCompany.CurrentRow = null;

            // Example: one relation with ContractId 42 selects the row whose ContractId is 42; an
            // agreement number with no relations leaves every row unselected.
            if (contractData != null && (contractData.ContractRelations.Count == 1 || !string.IsNullOrEmpty(contractData.AgreementNumber)))
            {
                foreach (GridViewRowInfo rowItem in radContractsOnCompany.Rows)
                {
                    CustomerContractNumber rowObj = (CustomerContractNumber)rowItem.DataBoundItem;
                    if (contractData.ContractRelations.Count > 0 && rowObj.ContractId == contractData.ContractRelations.First().ContractId)
                    {
                        rowItem.IsSelected = true;
                    }
                    else
                    {
                        rowItem.IsSelected = false;
                    }
                }
            }
            else
            {
                radContractsOnCompany.Rows.ForEach(x => x.IsSelected = false);
            }
        }

        /// <summary>
        /// Cancels every selection change on the company contracts grid.
        /// </summary>
        private void RadContractsOnCompany_SelectionChanging(object sender, GridViewSelectionCancelEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
