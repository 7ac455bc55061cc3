/*
 * Copies the order form's edited controls into the order row, validates that row and its order
 * lines, and checks for concurrent edits before a save goes ahead. UpdateData writes the header
 * fields, then the follow-up fields (syncing reason rows through
 * UpdateCustomerFollowUpReasonData), and stops at the first failed rule after showing a message.
 * The two static change checks compare the LastEdit values held in memory with fresh reads from
 * the database. StartWizard lets the user pick a wizard, turns its product rows into new order
 * lines priced through the price client, and appends comment-only rows to the description. The
 * remaining members handle a file picker, creating the order in Economics after OnSave, first-show
 * translation and ribbon commands.
 */
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Translations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using elbeLix;
using System.Net.Mail;
using System.Threading.Tasks;
using Economics.Contracts.Enums;
using ErpService.Contracts;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts;
using ApiClients;
using SalesPricesSystem.Contracts.DTOs;
using Helper = jalvoTra.Helper;
using WebOrderModel;
using CommonDTO;

namespace jalvano
{
    public partial class RFrmOrder : mdiChild
    {
        /// <summary>
        /// Returns true only when every check passes. Values copied into rowOrder before a failing
        /// check stay in the row, so a false result can leave the row partly updated.
        /// </summary>
        bool UpdateData()
        {
            // rowOrder is reassigned to the first row of dtOrders on every call, so this form
            // edits exactly one order row.
            rowOrder = dtOrders.Rows[0];
            rowOrder["Description"] = txtDescription.Text;
            rowOrder["DeliveryCompany"] = txtDeliveryCompany.Text;
            rowOrder["DeliveryAddress"] = txtDeliveryAddress.Text;
            rowOrder["DeliveryCountry"] = txtDeliveryCountry.Text;
            rowOrder["DeliveryCounty"] = txtDeliveryDistrict.Text;
            rowOrder["DeliveryPostalCode"] = txtDeliveryPostalcode.Text;
            rowOrder["DeliveryEmail"] = txtDeliveryEmail.Text;
            rowOrder["DeliveryAtt"] = txtDeliveryContact.Text;
            rowOrder["Notes"] = txtNotes.Text;
            rowOrder["OrderStatus"] = cmbStatus.SelectedValue;
            rowOrder["OfferStatus"] = rddlOfferStatus.SelectedValue;
            // An empty order type selection is stored as DBNull.Value rather than left unset.
            rowOrder["OrderTypeID"] = rddlOrderTypes.SelectedValue ?? DBNull.Value;
            rowOrder["IsContract"] = chkContract.Checked;

            // This check runs after the text and status fields above were already written. The
            // company id itself is written only further down, after the zip-code checks pass.
            if (rCmbCompany.SelectedItem== null)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Please choose a company"),
                        Translations.Translation.GetTranslation(this.Text),
                        MessageBoxButtons.OK, RadMessageIcon.Info);
                return false;
            }
            // When ValidateZipCode returns true for the delivery postal code, the delivery country
            // decides the outcome. Any country not in the list below blocks the save with an
            // error. A listed country on a new order asks for confirmation, and on an existing
            // order it passes without asking.
            if (ValidateZipCode(Helper.GetText(rowOrder, "DeliveryPostalCode")))
            {
                string newZipCodeMsg = Translations.Translation.GetTranslation("Check the zipcode, normally we do not ship outside of denmark.");
                // Contains is case-sensitive and the country is trimmed before the lookup, so "
                // Spain " passes while "spain" is rejected.
                List<string> countries = new List<string>
                {
                    "Spain"
                };
                if (!countries.Contains(Helper.GetText(rowOrder, "DeliveryCountry").Trim()))
                {
                    RadMessageBox.Show(this, newZipCodeMsg, Translations.Translation.GetTranslation("Not a danish zipcode."), MessageBoxButtons.OK, RadMessageIcon.Error);
                    return false;
                }

                // Only a row still in the Added state (never saved) gets the Yes/No prompt.
                // Answering No cancels the update.
                if (rowOrder.RowState == DataRowState.Added)
                {
                    DialogResult dialogResult = RadMessageBox.Show(this, newZipCodeMsg + " \n " + Translations.Translation.GetTranslation("Do you want to use a shippingaddress in ") + " " + Translations.Translation.GetTranslation(Helper.GetText(rowOrder, "DeliveryCountry")) + "?", Translations.Translation.GetTranslation("Not a danish zipcode."), MessageBoxButtons.YesNo, RadMessageIcon.Question);
                    if (dialogResult == DialogResult.No)
                    {
                        return false;
                    }
                }
            }

            // The null check above ensures a selection exists, and the item is cast to Company to
            // take its Id.
            rowOrder["Company"] = ((Company)rCmbCompany.SelectedItem).Id;
            rowOrder["Leasing"] = chkLeasing.Checked;
            // The old duration is captured before it is overwritten, so the branch below can tell
            // whether leasing had a duration before this edit.
            object previousLeasingDuration = rowOrder["LeasingDuration"];
            // The duration is stored as the item's display text. Leasing switched on with no
            // duration selected is stored as DBNull here and rejected later, after the order lines
            // are checked.
            if (chkLeasing.Checked && rddlLeasingDuration.SelectedItem != null)
                rowOrder["LeasingDuration"] = rddlLeasingDuration.SelectedItem.Text;
            else
                rowOrder["LeasingDuration"] = DBNull.Value;

            
            //if after editing leasing==true then associate company
            if (chkLeasing.Checked && radInvoiceCompany.SelectedItem == null)
            { 
                // Using DT from wlOperator for it is only one row.
                if (dtWLOperators.Rows.Count > 0)
                {
                    // leasingInvoiceCompany is a form field taken from the single operator row. A
                    // value of 0 leaves the invoice company unchanged.
                    leasingInvoiceCompany = Helper.GetInt(dtWLOperators.Rows[0], "LeasingInvoiceCompanyID");
                    if (leasingInvoiceCompany != 0)
                    {
                        // The picker is set as well as the row because the invoice-company block
                        // further down rewrites InvoiceCompany from the picker's selection.
                        // Whatever the picker holds is what ends up in the row.
                        radInvoiceCompany.SetCompany(leasingInvoiceCompany);
                        rowOrder["InvoiceCompany"] = leasingInvoiceCompany;
                    }
                }
            }
            //if leasing==false, there was a value in Leasingduration before and this duration is not chosen any more.
            else if (!chkLeasing.Checked && (previousLeasingDuration != rddlLeasingDuration.SelectedItem && !string.IsNullOrWhiteSpace(previousLeasingDuration.ToString())))
            {
                // The picker is cleared for the same reason: the later block then writes
                // DBNull.Value from the empty selection.
                radInvoiceCompany.SelectedItem = null;
                rowOrder["InvoiceCompany"] = DBNull.Value;
            }
            rowOrder["InternalNotes"] = txtInternalNotes.Text;

            // Each of the four date pickers follows the same rule. A value in NullableValue is
            // stored as the date, and an empty picker is stored as DBNull.Value.
            if (radDateADSL.NullableValue.HasValue)
                rowOrder["Adsl"] = radDateADSL.Value;
            else
                rowOrder["Adsl"] = DBNull.Value;

            if (radPortingDate.NullableValue.HasValue)
                rowOrder["PortingDate"] = radPortingDate.Value;
            else
                rowOrder["PortingDate"] = DBNull.Value;

            if (radDateInstallation.NullableValue.HasValue)
                rowOrder["Installation"] = radDateInstallation.Value;
            else
                rowOrder["Installation"] = DBNull.Value;

            if (radDateMobile.NullableValue.HasValue)
                rowOrder["MobilePorting"] = radDateMobile.Value;
            else
                rowOrder["MobilePorting"] = DBNull.Value;


            if (rCmbSalesMan.SelectedItem != null)
                rowOrder["Salesman"] = rCmbSalesMan.SelectedValue;
            else
                rowOrder["Salesman"] = DBNull.Value;
            
            
            // SelectedValue is cast to int, and values of 0 or below are treated as no
            // co-salesman. For example, a selected value of 0 stores DBNull.Value.
            if (cmbCoSalesman.SelectedItem != null && (int)cmbCoSalesman.SelectedValue > 0)
                rowOrder["CoSalesman"] = cmbCoSalesman.SelectedValue;
            else
                rowOrder["CoSalesman"] = DBNull.Value;

            if (rcmbLeadsPerson.SelectedItem != null)
                rowOrder["LeadsPersonID"] = rcmbLeadsPerson.SelectedValue;
            else
                rowOrder["LeadsPersonID"] = DBNull.Value;
                        

            if (cmbOrderedByUser.SelectedValue != null)
                rowOrder["OrderedByUserID"] = cmbOrderedByUser.SelectedValue;
            else
                rowOrder["OrderedByUserID"] = DBNull.Value;

            // The provision control's Value is written as it stands, with no null-to-DBNull
            // mapping like the fields around it.
            rowOrder["LeadsProvision"] = leadsProvision.Value;


            // This overwrites any InvoiceCompany written in the leasing branch above, so the
            // picker's current selection always wins.
            if (radInvoiceCompany.SelectedItem != null)
                rowOrder["InvoiceCompany"] = ((Company)radInvoiceCompany.SelectedItem).Id;
            else
                rowOrder["InvoiceCompany"] = DBNull.Value;

            if (rddlDepartments.SelectedItem != null)
                rowOrder["DepartmentID"] = rddlDepartments.SelectedValue;
            else
                rowOrder["DepartmentID"] = DBNull.Value;

            // Follow-up data is written only when the feature is enabled and a follow-up row was
            // loaded. Otherwise the follow-up fields and reason rows are left as they are.
            if (CustomerFollowupEnabled && rowCustormerFollowup != null)
            {
                // A selected value of -1 is treated the same as no selection and stored as
                // DBNull.Value.
                if (TxtFollowupProbability.SelectedValue != null && (int)TxtFollowupProbability.SelectedValue != -1)
                    rowCustormerFollowup["Probability"] = TxtFollowupProbability.SelectedValue;
                else
                    rowCustormerFollowup["Probability"] = DBNull.Value;

                if (DtpFollowupExpectedAcceptDate.NullableValue.HasValue)
                    rowCustormerFollowup["ExpectedCustomerAccept"] = DtpFollowupExpectedAcceptDate.Value;
                else
                    rowCustormerFollowup["ExpectedCustomerAccept"] = DBNull.Value;

                // Whitespace-only text is stored as DBNull.Value. The comment is stored untrimmed,
                // while binding and competitor below are stored trimmed.
                if (!string.IsNullOrWhiteSpace(TxtFollowupComment.Text.Trim()))
                    rowCustormerFollowup["Comment"] = TxtFollowupComment.Text;
                else
                    rowCustormerFollowup["Comment"] = DBNull.Value;

                if (!string.IsNullOrWhiteSpace(txtFollowupBinding.Text.Trim()))
                    rowCustormerFollowup["Binding"] = txtFollowupBinding.Text.Trim();
                else
                    rowCustormerFollowup["Binding"] = DBNull.Value;

                if (!string.IsNullOrWhiteSpace(txtFollowupCompetitor.Text.Trim()))
                    rowCustormerFollowup["Competitor"] = txtFollowupCompetitor.Text.Trim();
                else
                    rowCustormerFollowup["Competitor"] = DBNull.Value;

                // Null takes the form's ShouldCreateDeliveryNote value and false is replaced by
                // it, while true is kept. For example, a stored true stays true even when the form
                // value is false, so this method never turns the flag off.
                if (rowOrder.IsNull("ShouldCreateDeliveryNote"))
                    rowOrder["ShouldCreateDeliveryNote"] = ShouldCreateDeliveryNote;
                if (rowOrder["ShouldCreateDeliveryNote"] != DBNull.Value && !Convert.ToBoolean(rowOrder["ShouldCreateDeliveryNote"]))
                    rowOrder["ShouldCreateDeliveryNote"] = ShouldCreateDeliveryNote;

                // Reason rows are synced after the follow-up fields so that both are in place
                // before the order lines are validated.
                UpdateCustomerFollowUpReasonData();
            }

            // EndEdit commits any cell still being edited in the grid into the order-line table,
            // so the checks below see the latest values.
            gwOrder.EndEdit();
            DataTable dtOrderlines = ds.Tables["Orderlines"];
            foreach (DataRow drOrderline in dtOrderlines.Rows)
            {
                // For a confirmed order (OrderConfirmed not null), lines for products in
                // FinancialProducts can be neither added nor deleted. Other lines are unaffected.
                if (rowOrder.Field<DateTime?>("OrderConfirmed").HasValue)
                {
                    if (drOrderline.RowState == DataRowState.Added && FinancialProducts.Contains(Helper.GetInt(drOrderline, "ProductID")))
                    {
                        RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot add an orderline for a financials product if the order has been confirmed."),
                            Translations.Translation.GetTranslation(this.Text),
                            MessageBoxButtons.OK, RadMessageIcon.Info);
                        return false;
                    }
                    else if (drOrderline.RowState == DataRowState.Deleted)
                    {
                        // A deleted row's current values cannot be read, so the product id comes
                        // from the Original version. If the value is not an int, GetValueOrDefault
                        // yields 0 and 0 is looked up instead.
                        int? productId = drOrderline["ProductID", DataRowVersion.Original] as int?;
                        if (FinancialProducts.Contains(productId.GetValueOrDefault()))
                        {
                            RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot delete an orderline for a financial product if the order has been confirmed."),
                                Translations.Translation.GetTranslation(this.Text),
                                MessageBoxButtons.OK, RadMessageIcon.Info);
                            return false;
                        }
                    }
                }
                if (drOrderline.RowState == DataRowState.Deleted)
                {
                    continue; //vi skal ikke tjekke rækkerne der skal slettedes
                }
                // The checks run in this order and stop at the first failing line, so only one
                // message is shown. A quantity of 0 is rejected but a negative quantity passes.
                if (drOrderline.IsNull("Description"))
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Product Description cannot be empty!"),
                            Translations.Translation.GetTranslation(this.Text),
                            MessageBoxButtons.OK, RadMessageIcon.Error);
                    return false;
                }
                else if (drOrderline.IsNull("Quantity") || drOrderline.Field<decimal>("Quantity") == 0)
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Quantity cannot be empty or zero!"),
                            Translations.Translation.GetTranslation(this.Text),
                            MessageBoxButtons.OK, RadMessageIcon.Error);
                    return false;
                }
                else if (drOrderline.IsNull("Price"))
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Price cannot be empty!"),
                            Translations.Translation.GetTranslation(this.Text),
                            MessageBoxButtons.OK, RadMessageIcon.Error);
                    return false;
                }
                else if (drOrderline.IsNull("MonthlyFee"))
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("MonthlyFee cannot be empty!"),
                            Translations.Translation.GetTranslation(this.Text),
                            MessageBoxButtons.OK, RadMessageIcon.Error);
                    return false;
                }
                
            }

            // Leasing without a duration is checked only after all order lines pass.
            if (chkLeasing.Checked && rddlLeasingDuration.SelectedItem == null)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Leasing Duration cannot be empty when leasing is checked!"),
                        Translations.Translation.GetTranslation(this.Text),
                        MessageBoxButtons.OK, RadMessageIcon.Error);
                return false;
            }
            else if (IsOrderChangedByOtherUser(rowOrder, dtOrderlines, isSameUserChanged))
            {
                // The concurrency check runs last, so the database is queried only when everything
                // else is valid. When isSameUserChanged is true, that check never reports a
                // change.
                ShowOrderChangedByOtherUserMsg(this.Text);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Brings dtCustomerFollowUpReasons in line with the multi-select list. With nothing
        /// selected, every row is deleted. Otherwise each selected value is matched against the
        /// non-deleted rows, unmatched values get new rows, and rows whose ReasonID is not selected
        /// are deleted. Example: rows {1,2} and selection {2,3} keep 2, add 3 and delete 1.
        /// </summary>
        private void UpdateCustomerFollowUpReasonData()
        {
            // Rows are collected first and deleted afterwards because deleting an Added row
            // removes it from Rows, which would break the foreach over that collection.
            List<DataRow> listRowsToDelete = new List<DataRow>();
            if (RddlFollowupReasons.SelectedItems.Count == 0)
            {
                if (dtCustomerFollowUpReasons.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtCustomerFollowUpReasons.Rows)
                    {
                        listRowsToDelete.Add(dr);
                    }
                    DeleteTableRows(listRowsToDelete);
                }
            }
            else
            {
                List<int> listAllSelectedValues = new List<int>();
                foreach (RadListDataItem item in RddlFollowupReasons.SelectedItems)
                {
                    bool addedValue = false;
                    foreach (DataRow dr in dtCustomerFollowUpReasons.Rows)
                    {
                        // Rows already marked Deleted are skipped. Reselecting a reason whose row
                        // was deleted earlier therefore adds a new row rather than restoring the
                        // old one.
                        if (dr.RowState == DataRowState.Deleted)
                            continue;
                        int value;
                        // A value that fails to parse leaves 0 in value, so it can only match a
                        // row whose ReasonID is 0.
                        int.TryParse(item.Value?.ToString(), out value);
                        if ((int)dr["ReasonID"] == value)
                        {
                            listAllSelectedValues.Add(value);
                            addedValue = true;
                            break;
                        }
                    }
                    if (addedValue)
                        continue;

                    // The new row gets only ReasonID, and its other columns keep their defaults.
                    // Matching above uses a parsed copy of the value, while the new row and the
                    // list take item.Value directly.
                    DataRow newrow = dtCustomerFollowUpReasons.NewRow();
                    newrow["ReasonID"] = item.Value;
                    listAllSelectedValues.Add((int)item.Value);
                    dtCustomerFollowUpReasons.Rows.Add(newrow);
                }

                // This second pass also sees the rows just added. Their ids are all in
                // listAllSelectedValues, so they are kept.
                foreach (DataRow dr in dtCustomerFollowUpReasons.Rows)
                {
                    if (dr.RowState == DataRowState.Deleted)
                        continue;
                    int recordReasonid;
                    int.TryParse(dr["ReasonID"].ToString(), out recordReasonid);
                    if (listAllSelectedValues.Contains(recordReasonid))
                        continue;
                    listRowsToDelete.Add(dr);
                }
                DeleteTableRows(listRowsToDelete);
            }
        }

        /// <summary>
        /// Deletes the given rows, skipping any already in the Deleted state so each row is deleted
        /// once. Deleting an Added row detaches it from the table, and other rows stay marked
        /// Deleted until changes are accepted.
        /// </summary>
        private void DeleteTableRows(List<DataRow> rows)
        {
            foreach (DataRow row in rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue; //vi skal ikke tjekke rækkerne der skal slettedes
                row.Delete();
            }
        }

        /// <summary>
        /// Exposes the order-line grid to the mdiChild base class.
        /// </summary>
        public override RadGridView RadGrid
        {
            get { return gwOrder; }
        }

        /// <summary>
        /// Static so other forms can show the same message. The dialog is owned by RadMain.Instance
        /// rather than by the calling form.
        /// </summary>
        public static void ShowOrderChangedByOtherUserMsg(string caption)
        {
            RadMessageBox.Show(RadMain.Instance,
               Translations.Translation.GetTranslation("The order has been changed from other user , please re-open the order."),
               caption, MessageBoxButtons.OK, RadMessageIcon.Error);
        }

        /// <summary>
        /// Reports whether the order or any of its lines was saved by someone else since it was
        /// loaded. An order with ID 0 or below has not been saved and always returns false. If the
        /// header's LastEdit string differs from the database and isSameUserChanged is false, the
        /// result is true. Otherwise the lines are checked, which also happens when the order row
        /// is missing from the database.
        /// </summary>
        public static bool IsOrderChangedByOtherUser(DataRow drOrder, DataTable dtOrderlines, bool isSameUserChanged)
        {
            int orderID = Helper.GetInt(drOrder, "ID");

            if (orderID > 0)
            {
                // Only ID and LastEdit are read, since LastEdit is the sole value compared.
                string strSql = string.Format(@"SELECT ID,LastEdit FROM [PBXdata].[dbo].[Orders] WITH (NOLOCK) WHERE ID = {0}", orderID);
                DataTable dtOrders = MDIMain.GetDataTable(strSql);

                DataRow updatedOrder = dtOrders.Rows.Cast<DataRow>()
                                            .FirstOrDefault(f => f.Field<int>("ID") == orderID);
                if (updatedOrder != null
                     && (!updatedOrder["LastEdit"].ToString().IsEquals(drOrder["LastEdit"].ToString()))
                     && !isSameUserChanged)
                {
                    return true;
                }
                return IsOrderLineChangedByOtherUser(orderID, dtOrderlines, isSameUserChanged);
            }

            return false;
        }

        private static bool IsOrderLineChangedByOtherUser(int orderID, DataTable dtOrderlines, bool isSameUserChanged)
        {
            if (orderID > 0)
            {
                string strSql = string.Format(@"SELECT ID,LastEdit FROM [PBXdata].[dbo].[Orderlines] WITH (NOLOCK) WHERE OrderID = {0}", orderID);

                DataTable dtOrdersLines = MDIMain.GetDataTable(strSql);

                foreach (DataRow drOrderline in dtOrderlines.Rows)
                {
                    int orderLineID = 0;
                    string dbLineLastEdit = null;

                    if (drOrderline.RowState == DataRowState.Deleted)
                    {
                        // Lines marked for deletion still count, and their ID and LastEdit are
                        // read from the Original version because their current values cannot be
                        // read.
                        orderLineID = Convert.ToInt32(drOrderline["ID", DataRowVersion.Original]);
                        dbLineLastEdit = drOrderline["LastEdit", DataRowVersion.Original].ToString();
                    }
                    else
                    {
                        orderLineID = Helper.GetInt(drOrderline, "ID");
                        dbLineLastEdit = Helper.GetText(drOrderline, "LastEdit");
                    }

                    if (orderLineID > 0)
                    {
                        DataRow updatedOrderLine = dtOrdersLines.Rows.Cast<DataRow>()
                                                .FirstOrDefault(r => r.Field<int>("ID") == orderLineID);


                        if (updatedOrderLine != null &&
                            (!updatedOrderLine["LastEdit"].ToString().IsEquals(dbLineLastEdit)) && !isSameUserChanged)
                        {
                            return true;
                        }
                    }

                }
            }
            return false;
        }
        /// <summary>
        /// Lets the user pick any file. The dialog title is the header of the grid column holding
        /// the current cell. The chosen path is kept in reportfile and the button shows just the
        /// file name.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.Title = this.gwOrder.Columns[this.gwOrder.CurrentCell.ColumnIndex].HeaderText;
            this.openFileDialog1.ValidateNames = true;
            this.openFileDialog1.FileName = string.Empty;
            this.openFileDialog1.Filter = "All files (*.*)|*.*";
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.reportfile = this.openFileDialog1.FileName;
                this.button1.Text = Path.GetFileName(this.reportfile);
            }
        }

        /// <summary>
        /// async void, so callers cannot await it. Passing a wizard id skips the chooser, because
        /// the || short-circuits before ShowDialog. OnCommand passes null, so the chooser is shown
        /// there.
        /// </summary>
        public async void StartWizard(int? orderwizard)
        {
                //Choose the orderwizard;
                frmChooseOrderType frm = new frmChooseOrderType();
                frm.Owner = RadMain.Instance;
                frm.dtOrderTypes = ds.Tables["OrderWizardHeads"];
                
                if(orderwizard.HasValue || frm.ShowDialog() == DialogResult.OK)
                {
                    if(!orderwizard.HasValue)
                    {
                        orderwizard = frm.selectedvalue;
                    }
                    // The wizard id is looked up in the OrderWizardHeads table through a DataTable
                    // filter, and the first match supplies the wizard's window title.
                    DataRow selectedRow = frm.dtOrderTypes.Select("Id = " + orderwizard.Value)[0];
                    rFrmOrderWizard wizard = new rFrmOrderWizard();
                    wizard.Owner = this;
                    wizard.StartPosition = FormStartPosition.CenterParent;
                    wizard.Text = selectedRow["Name"].ToString();
                    // The wizard receives the parent program id and the chosen wizard id before it
                    // is shown modally.
                    wizard.ParentErpId = this.Program.ID; 
                    wizard.OrderWizardId = (int)orderwizard;
                
                    // After OK, only pages whose table is named Products are read. Rows with a
                    // product become new order lines, and rows without a product but with a
                    // comment become description text.
                    if (wizard.ShowDialog() == DialogResult.OK)
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < wizard.hPages.Count; i++)
                        {
                            foreach (DataRow row in wizard.hPages[i].Rows)
                            {
                                if(wizard.hPages[i].TableName == "Products")
                                {
                                    if (!row.IsNull("Product"))
                                    {
                                        decimal Quantity;
                                        // A quantity that fails to parse becomes 0 and, like any
                                        // quantity of 0 or less, the row is skipped.
                                        decimal.TryParse(row["Quantity"].ToString(), out Quantity);

                                        if(Quantity <= 0) 
                                            continue; // If quantity is = 0 the product line isn't added to the order
                                        
                                        // The selected company is cast to Company here, so a
                                        // company must be chosen before the wizard adds lines.
                                        int companyId = ((Company)rCmbCompany.SelectedItem).Id;
                                        int productId;
                                        int.TryParse(row["Product"].ToString(), out productId);
                                        // Prices are fetched once per row and awaited one after
                                        // another, using the current UTC time. The line's Price
                                        // comes from the wizard row, while the service supplies
                                        // the monthly fee and fallback discounts.
                                        CommonDTO.ResponseDTO<OrderProductPriceDTO> priceResponse = await priceClient.GetProductPrice(Helper.WLOperatorID, companyId, productId, DateTime.UtcNow); 
                                        
                                        DataRow orderline = dtOrderlines.NewRow();
                                        // The product row is found by primary key in dtProducts,
                                        // and its MonthlyFee is used when the price request fails.
                                        DataRow productRow = dtProducts.Rows.Find(row["Product"]);
                                        bool discountPerQuantity = !row.IsNull("IsDiscountPerQuantity") && Convert.ToBoolean(row["IsDiscountPerQuantity"]);
                                        orderline["OrderID"] = rowOrder["Id"];
                                        orderline["ProductID"] = row["Product"];
                                        orderline["Quantity"] = row["Quantity"];
                                        orderline["Description"] = row["Description"];
                                        orderline["Comment"] = row["Comment"];
                                        orderline["Price"] = row["Price"];
                                        if(priceResponse.Success)
                                        {
                                            // A null MonthlyFee from a successful response is
                                            // stored as 0.
                                            orderline["MonthlyFee"] = priceResponse.Data.MonthlyFee ?? 0;
                                        }
                                        else
                                            orderline["MonthlyFee"] = productRow["MonthlyFee"];

                                        // A wizard discount above 0 takes precedence over the
                                        // service discount. A null discount compares as false and
                                        // falls through to the service. With per-quantity
                                        // discounts the amount is multiplied: quantity 3 and
                                        // discount 10 store 30.
                                        if (row.Field<decimal?>("Discount") > 0)
                                        {
                                            decimal discount = Convert.ToDecimal(row["Discount"]);
                                            orderline["Discount"] =  discountPerQuantity ? Quantity * discount : discount;
                                            orderline["IsPercentageDiscount"] = row["IsPercentageDiscount"];
                                        }
                                        else
                                        {
                                            if(priceResponse.Success && priceResponse.Data.Discount != null)
                                            {
                                                decimal? discount = priceResponse.Data.Discount;
                                                orderline["Discount"] = discountPerQuantity ? Quantity * discount : discount;
                                                orderline["IsPercentageDiscount"] = priceResponse.Data.IsPercentageDiscount ?? false;
                                            }
                                        }

                                        // Monthly fee discounts follow the same precedence, wizard
                                        // value first and service value second, but are never
                                        // multiplied by quantity.
                                        if (row.Field<decimal?>("MonthlyFeeDiscount") > 0)
                                        {
                                            orderline["MonthlyFeeDiscount"] = row["MonthlyFeeDiscount"];
                                            orderline["IsPercentageMonthlyFeeDiscount"] = row["IsPercentageMonthlyFeeDiscount"];
                                        }
                                        else
                                        {
                                            if (priceResponse.Success && priceResponse.Data.MonthlyFeeDiscount != null)
                                            {
                                                orderline["MonthlyFeeDiscount"] = priceResponse.Data.MonthlyFeeDiscount;
                                                orderline["IsPercentageMonthlyFeeDiscount"] = priceResponse.Data.IsPercentageMonthlyFeeDiscount ?? false;
                                            }                                              
                                        }
                                        
                                        // New lines go into the form's dtOrderlines table and stay
                                        // unsaved until the order is saved.
                                        dtOrderlines.Rows.Add(orderline);
                                    }
                                    else if (row["Comment"].ToString().Length > 0)
                                    {
                                        sb.AppendLine(row["Description"].ToString() + " : " + row["Comment"].ToString());
                                    }
                                }
                            }
                        }
                            // Totals are recalculated when the table has any rows, including lines
                            // that existed before the wizard ran.
                            if (dtOrderlines.Rows.Count>0)
                            {
                                UpdateTotals(); 
                            }
                        // Comment text is appended to the description, and a line break separator
                        // is added only when the description already has text.
                        if (sb.Length > 0)
                        {
                            if(txtDescription.Text.Length >0)
                                txtDescription.Text += Environment.NewLine + sb.ToString();
                            else
                                txtDescription.Text += sb.ToString();
                        }

                    }
                }
        }

        /// <summary>
        /// Does nothing unless the operator supports Economics. The order must save through OnSave
        /// first, and the success message appears only when model.CreateInEconomics returns true.
        /// Exceptions are shown through Helper.ShowException, and the cursor is reset in finally on
        /// every path.
        /// </summary>
        private async Task CreateInEconomics(OrderModel model)
        {
            try
            {
                if (!Helper.isWLSupportsEconomics)
                    return;
                this.Cursor = Cursors.WaitCursor;

                if (OnSave())
                {

                    string TranslatedName = Translations.Translation.GetTranslation(this.Text);
                    if (await model.CreateInEconomics())
                    {
                        RadMessageBox.Show(Translations.Translation.GetTranslation("Order is created"),
                             TranslatedName,
                             MessageBoxButtons.OK, RadMessageIcon.Info);
                    }

                }
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            finally 
            {
                this.Cursor = Cursors.Default;
            }
            
        }

        /// <summary>
        /// Shows the empty sales person error, using the translated form title as the caption.
        /// </summary>
        private void ShowSalesPersonEmptyMessage()
        {
            RadMessageBox.Show(Translations.Translation.GetTranslation("Sales person cannot be empty"),
                                       Translations.Translation.GetTranslation(this.Text),
                                           MessageBoxButtons.OK, RadMessageIcon.Error);
        }
      


        /// <summary>
        /// Translation runs once per form, guarded by bTranslated, and is skipped if the form is
        /// already closed. The load time since StartTime is reported on every Shown event.
        /// </summary>
        private void frmOrder_Shown(object sender, EventArgs e)
        {
            if (!bTranslated && !IsFormClosed)
            {
                TranslateNow();
                bTranslated = true;
            }

            RadMain.Instance.ShowLoadTime(StartTime);
        }

        /// <summary>
        /// Commands are compared after trimming and lowercasing, so " Wizard " matches. StartWizard
        /// is not awaited: it runs through its dialogs and returns at its first price request.
        /// Unknown commands return false so the caller can handle them.
        /// </summary>
        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            if (command.Command.ToLower().Trim().Equals("wizard"))
            {
                StartWizard(null);
                return true;
            }
            else if (command.Command.ToLower().Trim().Equals("reverse"))
            {
                // The reverse handler is called directly with null sender and arguments.
                btnReverseOrder_Click(null, null);

                return true;
            }
            return false;
        }
    }

 
}
