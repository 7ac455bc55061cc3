/*
 * Handles the order form's field events: it keeps linked fields in sync, filters keystrokes,
 * refreshes product data and drives delivery notes through the warehouse API client. The contract
 * months box and the contract end-date picker update each other through two handlers. The shared
 * changingEndDate flag stops each programmatic write from triggering the other handler again, and
 * contractLoaded keeps both idle until a contract is shown. Scanning dialogs fill the shared wares
 * list and set ShouldCreateDeliveryNote. CreateNewDeliveryNote then turns those wares, and
 * optionally the order's non-unique products, into one delivery note and clears wares after it
 * succeeds.
 */
using jalvoTra;
using elbeLix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using CustomerContracts.Model;
using CustomerContracts.Services;
using WPFDialogs.Interfaces;
using WPFDialogs.Images;
using Warehouse.Contracts.DTO;
using LocationDTO = Warehouse.Contracts.DTO.LocationDTO;
using ApiClients.WarehouseAPI;
using CommonDTO;

namespace jalvano
{
    public partial class RFrmOrder : mdiChild
    {
        /// <summary>
        /// Returns, for each listed product ID, the value of the named flag column on the product's
        /// group. Only products whose group belongs to the given operator appear in the dictionary.
        /// Any other listed ID is simply absent rather than mapped to false.
        /// </summary>
        Dictionary<int, bool> GetFlagsForListOfProducts(int operatorid, List<int> products, string flagcolumnname)
        {
            var listOfFlags = new Dictionary<int, bool>();

            // Wraps the column name in brackets and doubles any closing bracket, so "a]b" becomes
            // "[a]]b]" and a null name becomes "[]".
            var safeColumnName = "[" + (flagcolumnname ?? string.Empty).Replace("]", "]]") + "]";

            // The inner select narrows Products to the listed IDs before the join, and the join
            // condition on WLOperatorID drops products whose group belongs to another operator.
            var query = " SELECT p.Id, Productgroups." + safeColumnName + 
                        " FROM (SELECT ID, ProductGroupId FROM Products WITH (NOLOCK) WHERE Products.ID IN (" + string.Join(",", products) + ")) as p" +
                        " JOIN ProductGroups WITH (NOLOCK) on p.ProductGroupId = ProductGroups.ID AND ProductGroups.WLOperatorID = @operatorid";

            var tbl = MDIMain.GetDataTable(query, "@operatorid", operatorid);

            foreach(var row in tbl.AsEnumerable())
            {
                var id = row.Field<int>("ID");
                // The flag is read back by the unbracketed name, which is how the result column is
                // labelled.
                var flag = Helper.GetBool(row, flagcolumnname);
                listOfFlags.Add(id, flag);
            }
            return listOfFlags;
        }

        private void btnRefreshCost_Click(object sender, EventArgs e)
        {
            refreshInitialCost();
        }

        private void txtSavings_TextChanged(object sender, EventArgs e)
        {
            calculateBreakEven();
        }

        /// <summary>
        /// Break-even is the initial cost divided by the savings, so a cost of 1200 and savings of
        /// 100 give 12. It runs whenever either box changes.
        /// </summary>
        private void calculateBreakEven()
        {
            var savings = 0m;
            // An empty or non-numeric savings box counts as zero, as does the initial cost box.
            if (txtSavings.Text != string.Empty) decimal.TryParse(txtSavings.Text, out savings);
            var initialCost = 0m;
            decimal.TryParse(txtInitialCost.Text, out initialCost);
            // Zero or negative savings show 0 instead of dividing, which also avoids a division by
            // zero.
            if (savings > decimal.Zero)
            {
                var breakEven = initialCost / savings;
                txtBreakEven.Text = breakEven.ToString();
            }
            else
                txtBreakEven.Text = 0.ToString();
        }

        private void txtInitialCost_TextChanged(object sender, EventArgs e)
        {
            calculateBreakEven();
        }

        #region Invoice Company
        private void radButtonClearInvoiceCompany_Click(object sender, EventArgs e)
        {
            radInvoiceCompany.SelectedValue = null;
        }
        #endregion Invoice Company

        // clear date control when pressing backspace or delete
        #region Delete date if idiot
        private void radDateTimePicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Backspace or Delete empties the picker instead of editing one date part. Marking the
            // key handled keeps the picker from processing it as well.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                var dateControl = sender as RadDateTimePicker;
                if (dateControl != null)
                {
                    dateControl.SetToNullValue();
                    e.Handled = true;
                }
            }
            else if(e.KeyCode == Keys.S && e.Control == true)
            {
                // Ctrl+S is swallowed here so the picker does not act on it.
                e.Handled = true;
            }
        }

        //remove backspace sound
        private void radDateTimePicker_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The matching KeyPress for these keys is also marked handled; handling KeyDown alone
            // would still let the character reach the control.
            if (Convert.ToInt32(e.KeyChar) == 8)
                e.Handled = true;
            else if(Convert.ToInt32(e.KeyChar) == 19)
            {
                e.Handled = true;
            }
        }
        #endregion Delete date if idiot
        private void txtDeliveryContact_TextChanged(object sender, EventArgs e)
        {

        }

        #region Contract changes 
        /// <summary>
        /// Sets the end date to the start date plus the typed number of months. Text that is not a
        /// whole number, or zero months, leaves the end date unchanged, as does any change made
        /// while changingEndDate is set.
        /// </summary>
        private void radContractBinding_TextChanged(object sender, EventArgs e)
        {
            if (!contractLoaded)
                return;
            if (changingEndDate)
                return;
            int months;
            if (!int.TryParse(radContractBinding.Text, out months))
                return;
            if (months == 0)
                return;

            DateTime newEndDate = radContractStartDate.Value.AddMonths(months);
            // The flag stops radContractEndDate_ValueChanging, which runs when the value is
            // assigned, from writing the months back into this box.
            changingEndDate = true;
            radContractEndDate.Value = newEndDate;
            changingEndDate = false;
        }
        private void radContractBinding_TextChanging(object sender, Telerik.WinControls.TextChangingEventArgs e)
        {
            if (!contractLoaded)
                return;
            if (changingEndDate)
                return;
            int months;
            if (!int.TryParse(radContractBinding.Text, out months))
                return;
            e.Cancel = true;
        }

        /// <summary>
        /// Derives the binding months from the incoming end date before the picker commits it. The
        /// day is moved forward by one so that a term ending the day before an anniversary counts
        /// whole months. For example, a start of 1 January and an end of 31 December of the same
        /// year become 1 January of the next year, giving 1 - 1 + 12 * 1 = 12. Days beyond that
        /// shift are ignored.
        /// </summary>
        private void radContractEndDate_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (!contractLoaded)
                return;
            if (changingEndDate)
                return;

            DateTime? inputDate = e.NewValue as DateTime?;
            if (inputDate == null)
                return;
            inputDate = inputDate.Value.AddDays(1);
            DateTime startDate = radContractStartDate.Value;

            int months = ((DateTime)inputDate).Month - startDate.Month + 12 * (((DateTime)inputDate).Year - startDate.Year);

            // Setting the flag makes radContractBinding_TextChanged return early, so the end date
            // is not recomputed from the months just written.
            changingEndDate = true;
            radContractBinding.Text = months.ToString();
            changingEndDate = false;
        }

        private void radContractEndDate_ValueChanged(object sender, EventArgs e)
        {
            // The picker's minimum date stands for "no date" here and is turned into a null value.
            // The next three handlers apply the same rule to the extension, cancellation and
            // expiry dates.
            if (radContractEndDate.Value == radContractEndDate.MinDate)
            {
                radContractEndDate.SetToNullValue();
            }
        }

        private void radContractExtensionDate_ValueChanged(object sender, EventArgs e)
        {
            if (radContractExtensionDate.Value == radContractExtensionDate.MinDate)
            {
                radContractExtensionDate.SetToNullValue();
            }
        }
        private void radContractCancellationDate_ValueChanged(object sender, EventArgs e)
        {
            if (radContractCancellationDate.Value == radContractCancellationDate.MinDate)
            {
                radContractCancellationDate.SetToNullValue();
            }
        }
        private void radContractExpiredDate_ValueChanged(object sender, EventArgs e)
        {
            if (radContractExpiredDate.Value == radContractExpiredDate.MinDate)
            {
                radContractExpiredDate.SetToNullValue();
            }
        }

        /// <summary>
        /// Copies the chosen partner's financing rate into the rate box. Clearing the selection
        /// leaves the last rate in place.
        /// </summary>
        private void radDropFinancingPartner_ValueChanged(object sender, EventArgs e)
        {
            if (radDropFinancingPartner.SelectedValue != null)
            {
                var financingPartner = radDropFinancingPartner.SelectedItem.DataBoundItem as FinancingPartner;

                this.radTextBoxFinancingRate.Text = financingPartner.FinacingRate.ToString();
            }
        }

        #endregion Contract changes

        // to immediately see the sum total when adding a product
        private void gwOrder_UserAddedRow(object sender, GridViewRowEventArgs e)
        {
            UpdateTotals();
        }

        /// <summary>
        /// Reloads the product list for the order grid. In contract mode it first reloads the
        /// company's support data: contract products and all contracts. If that fails, it shows the
        /// errors against the current order ID and stops. The button stays disabled while the
        /// awaits run, and the finally block re-enables it on every path.
        /// </summary>
        private async void radBtnRefreshProducts_Click(object sender, EventArgs e)
        {
            try
            {
                radBtnRefreshProducts.Enabled = false;
                var companyId = (rCmbCompany.SelectedItem as Company).Id;

                if (isContract && useContracts)
                {
                    var response = await customerContractsService.GetSupportData(companyId);
                    if (!response.Success)
                    {
                        radBtnRefreshProducts.Enabled = true;
                        int orderID = ds.Tables["Orders"].Rows[0].Field<int>("ID");
                        ShowErrors(response.Errors, orderID);
                        return;
                    }
                    supportData = response.Data;
                    contractProducts = supportData.Products.Select(x => new Product(x)).ToList();
                    companyContracts = supportData.AllContracts;
                }

                var productsDS = MDIMain.GetOrder(this.Program.ID, this.SelectedRowId, Helper.company.Id, true);
                if (productsDS != null)
                {
                    // For a logged-in company of 7 the filter reads "Obsolete = 0 AND
                    // (SoldByCompany = 7 OR SoldByCompany IS NULL)", which keeps products either
                    // sold by that company or not tied to any company.
                    string productFilter = "Obsolete = 0";

                    productFilter += " AND (SoldByCompany = " + Helper.loginResult.UserLogin.Company.ToString() + " OR SoldByCompany IS NULL)";

                    dtProducts = productsDS.Tables["Products"];
                    Helper.MakeCombo(gwOrder, dtProducts, "ProductID", "ID", "Name", productFilter, null);
                }
            }
            finally
            {
                radBtnRefreshProducts.Enabled = true;
            }
        }

        #region Operating Expenditure
        /// <summary>
        /// An empty box is set to "0" before parsing, then the value is rewritten with two decimals
        /// and group separators, such as 1234.5 becoming "1,234.50" under an English culture.
        /// Totals are recomputed afterwards.
        /// </summary>
        private void radContractOperatingExpenditure_ValueChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(radContractOperatingExpenditure.Text))
            {
                radContractOperatingExpenditure.Text = "0";
            }
            radContractOperatingExpenditure.Text = string.Format("{0:N2}", decimal.Parse(radContractOperatingExpenditure.Text));

            UpdateTotals();
        }
        #endregion Operating Expenditure

        /// <summary>
        /// The contract tab is shown only when the box is checked and contracts are in use.
        /// Checking it clears the leasing box, so the two are never both checked from here. The
        /// salesperson is reset to the company's default whenever the box changes.
        /// </summary>
        private void chkContract_CheckStateChanged(object sender, EventArgs e)
        {
            radPageContractView.Item.Visibility = chkContract.Checked && useContracts ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            if (chkContract.Checked)
            {
                chkLeasing.Checked = false;
            }

            if (!dtCompany.Rows[0].IsNull("SalesPersonID"))
                rCmbSalesMan.SelectedValue = dtCompany.Rows[0].Field<int>("SalesPersonID");

            int orderId = ds.Tables["Orders"].Rows[0].Field<int>("ID");
            isContract = chkContract.Checked;

            // Contract details load only when the order is a contract and contracts are enabled,
            // matching the tab visibility rule above.
            if(isContract && useContracts) 
            { 
                LoadContractDetails();
            }
        }

        private void radTextBoxFinancingRate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // allows only control characters and digits
            // see: http://msdn.microsoft.com/en-us/library/system.windows.forms.control.keypress(v=vs.100).aspx
            if (char.IsControl(e.KeyChar)) return;
            if (char.IsDigit(e.KeyChar)) return;

            // allows a single decimal separator
            if (e.KeyChar == '.' && !radTextBoxFinancingRate.Text.Contains('.')) return;

            // block all other characters
            e.Handled = true;
        }

        /// <summary>
        /// A new separator and "View History" item are added each time the grid's menu opens. The
        /// menu is built per opening, so the item is attached to the menu being shown.
        /// </summary>
        private void gwOrder_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            RadMenuItem viewFullHistoryItem = new RadMenuItem();
            viewFullHistoryItem.Text = Translations.Translation.GetTranslation("View History");
            viewFullHistoryItem.Click += new EventHandler(ViewHistory_Click);
            
            RadMenuSeparatorItem separator = new RadMenuSeparatorItem();
            e.ContextMenu.Items.Add(separator);
            e.ContextMenu.Items.Add(viewFullHistoryItem);
        }

        /// <summary>
        /// Opens the history of the current grid row, keyed by that row's Id cell in the OrderLines
        /// history.
        /// </summary>
        private void ViewHistory_Click(object sender, EventArgs e)
        {
            int unitID = (int)gwOrder.CurrentRow.Cells["Id"].Value;
            dialogHandler.ShowHistoryDialog(unitID, "OrderLines", "OrderLines History", DialogImage.Ipo);        
        }


        /// <summary>
        /// Lets the box be emptied but cancels any edit whose new text is not a whole number.
        /// </summary>
        private void txtFollowupBinding_TextChanging(object sender, Telerik.WinControls.TextChangingEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewValue))
                return;
            int months;
            if (!int.TryParse(e.NewValue, out months))
                e.Cancel = true;
        }

        /// <summary>
        /// After the dialog closes, ShouldCreateDeliveryNote is only ever set to true here, never
        /// back to false, so an earlier successful scan stays pending.
        /// </summary>
        public void ScanProductByEAN()
        {
            frmScanEAN frmScanUniqueId = new frmScanEAN(dtOrderlines, int.Parse(rowOrder["Id"].ToString()));
            frmScanUniqueId.ShowDialog();
            if(frmScanUniqueId.addedWares)
                ShouldCreateDeliveryNote = frmScanUniqueId.addedWares;
        }

        public void ScanUniqueIds()
        {
            frmScanUniqueIds frmScanUniqueId = new frmScanUniqueIds(dtOrderlines, int.Parse(rowOrder["Id"].ToString()), wares);
            frmScanUniqueId.ShowDialog();
            if (frmScanUniqueId.addedWares)
                ShouldCreateDeliveryNote = frmScanUniqueId.addedWares;
        }

        /// <summary>
        /// Builds and posts one delivery note for the current order, and does nothing unless a scan
        /// added wares. The location comes from the first scanned ware, or from the location combo
        /// when no wares were scanned. Each ware becomes one detail line. Each distinct product
        /// becomes one delivery line.
        /// </summary>
        public async void CreateNewDeliveryNote(bool addNounique)
        {
            if (!ShouldCreateDeliveryNote)
                return;

            var deliveryNoteDTO = new DeliveryNoteDTO();
            deliveryNoteDTO.OrderId = int.Parse(rowOrder["Id"].ToString());
            deliveryNoteDTO.WLOperatorId = Helper.WLOperatorID;
            deliveryNoteDTO.GeneratedTalderexOrder = true;
            if (wares.Count > 0)
                deliveryNoteDTO.LocationId = wares.First().LocationID;
            else
                deliveryNoteDTO.LocationId = int.Parse(radLocationsCombo1.SelectedValue.ToString());
            deliveryNoteDTO.Details = new List<DeliveryDetailDTO>();
            deliveryNoteDTO.Lines = new List<DeliveryLineDTO>();

            foreach (var ware in wares)
            {
                var deliveryDetailDTO = new DeliveryDetailDTO();
                deliveryDetailDTO.ProductId = ware.ProductID;
                deliveryDetailDTO.OrderProductId = ware.ProductID;
                deliveryDetailDTO.UniqueId = ware.UniqueID;
                // The order line is the first order line whose ProductID matches the ware, so a
                // product appearing on several order lines is always booked against the first.
                deliveryDetailDTO.OrderLineId = int.Parse(dtOrderlines.Select($"ProductID = {ware.ProductID}").First()["Id"].ToString());;
                deliveryNoteDTO.Details.Add(deliveryDetailDTO);

                var deliveryLineDTO = new DeliveryLineDTO();
                deliveryLineDTO.ProductID = ware.ProductID;
                deliveryLineDTO.OrderProductId = ware.ProductID;
                deliveryLineDTO.OrderLineId = int.Parse(dtOrderlines.Select($"ProductID = {ware.ProductID}").First()["Id"].ToString());;
                // Quantity is the count of scanned wares for the product, and only the product's
                // first ware adds a line, so a product scanned three times yields one line of quantity 3.
                deliveryLineDTO.Quantity = wares.Where(x => x.ProductID == ware.ProductID).Count();
                if (!deliveryNoteDTO.Lines.Any(x => x.ProductID == ware.ProductID))
                    deliveryNoteDTO.Lines.Add(deliveryLineDTO);
            }

            // When requested, lines are also added for order lines whose product is in the
            // operator's non-unique warehouse products, using the full ordered quantity. If that
            // lookup fails, the whole note is abandoned before anything is posted.
            if (addNounique)
            {
                var wareHoueseProducts = await warehouseClient.GetAllNoUniqueProducts(Helper.WLOperatorID);
                if (!wareHoueseProducts.Success || wareHoueseProducts.Data == null)
                {
                    RadMessageBox.Show(wareHoueseProducts.Message, Translations.Translation.GetTranslation("Error"), MessageBoxButtons.OK, RadMessageIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
                // The join keeps the order line itself, once for each matching warehouse product.
                var orderProducts = ds.Tables["OrderLines"].AsEnumerable().Join(wareHoueseProducts.Data,
                                        (orderLine => orderLine.Field<int>("ProductID")),
                                        (product => product.Id),
                                        ((orderLine, product) => orderLine));
                foreach (var item in orderProducts)
                {
                    var deliveryLineDTO = new DeliveryLineDTO();
                    deliveryLineDTO.ProductID = item.Field<int>("ProductID");
                    deliveryLineDTO.OrderProductId = item.Field<int>("ProductID");
                    deliveryLineDTO.OrderLineId = item.Field<int>("ID");
                    // Quantity is whole; any fractional part is dropped.
                    deliveryLineDTO.Quantity = (int)item.Field<decimal>("Quantity");
                    deliveryNoteDTO.Lines.Add(deliveryLineDTO);
                }
            }


            var createResponse = await warehouseClient.CreateDeliveryNote(Helper.WLOperatorID, deliveryNoteDTO);
            if (!createResponse.Success)
            {
                RadMessageBox.Show(createResponse.Message, Translations.Translation.GetTranslation("Error"), MessageBoxButtons.OK, RadMessageIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // Wares are cleared only after the create call succeeds, so a failed call keeps them
            // for another try.
            wares.Clear();

        }

        /// <summary>
        /// Deletes the order's delivery notes. A first error with code 15 returns without a
        /// message; any other failure shows the service message.
        /// </summary>
        public async void DeleteDeliveryNotes()
        {
            var response = await warehouseClient.DeleteDelivertNotes(Helper.WLOperatorID, int.Parse(rowOrder["Id"].ToString()));

            if (response.Errors?.FirstOrDefault()?.ErrorCode == 15)
                return;

            if (!response.Success)
            {
                RadMessageBox.Show(response.Message, Translations.Translation.GetTranslation("Error"), MessageBoxButtons.OK, RadMessageIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Stores the selected location's ID. An empty or non-location selection keeps the
        /// previously stored ID.
        /// </summary>
        private void radLocationsCombo1_SelectedIndexChanged_1(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            RadDropDownList comboBox = sender as RadDropDownList;
            LocationDTO item = comboBox.SelectedItem?.DataBoundItem as LocationDTO;

            if (item != null) loctaiondId = item.Id;
        }

        /// <summary>
        /// Only digits and control keys such as Backspace are let through; every other character is
        /// blocked.
        /// </summary>
        private void radIndexingTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Disposes the designer components only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
