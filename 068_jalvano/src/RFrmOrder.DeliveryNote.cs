/*
 * Handles order actions on the order form. Reversing an order builds a new unsaved order from the
 * selected lines with negated amounts. CreateDeliveryNote checks the user's rights, lets them pick
 * a warehouse delivery note, adds its quantities to each order line's DeliveryNotePrinted counter
 * and saves, then marks the note printed, prints it and inserts warehouse order data on a
 * background thread. PopulateListsOfProductIdWithEditFlags fills per-product flag lists, and
 * SetColumnFieldsEditProperty reads them to lock or unlock grid columns for the clicked line.
 * Smaller handlers cover leasing, copying salesman email addresses, the delete guard, closing and
 * choosing an order type.
 */
using ApiClients.WarehouseAPI;
using Caliburn.Micro;
using CommonDTO;
using DocumentHelper;
using Economic.ThirdPartyModels;
using jalvoTra;
using jalvoTra.DocumentGenerator;
using elbeLix;
using jalvano.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.Localization;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.Enums;
using static jalvoTra.StringExtentions;
namespace jalvano
{
    public partial class RFrmOrder : jalvoTra.mdiChild
	{
        /// <summary>
        /// Builds a reversing order from the current one and opens it in a new RFrmOrder; nothing
        /// is saved here. The salesman and co-salesman values are read from ds before UpdateData
        /// runs, and they are written onto the new order row further down.
        /// </summary>
        private void btnReverseOrder_Click(object sender, EventArgs e)
        {
            var numberOfsalesmanCol = getSalesmanidFromOrder(ds, "Salesman");
            var numberOfCoSalesmanCol = getSalesmanidFromOrder(ds, "CoSalesman");
            

            UpdateData();
            
            // Two copies are kept. newReverseOrder carries the user's line selection, and
            // singleUndoReverse keeps only the schema of ds and is refilled to become the new
            // order.
            var singleUndoReverse = ds.Copy();
            var newReverseOrder = ds.Copy();
            newReverseOrder.Tables.Add(dtProducts.Copy());
            if (newReverseOrder != null) newReverseOrder = SelectOrderLines(newReverseOrder);
            // A null result from SelectOrderLines ends the handler without opening anything.
            if (newReverseOrder == null) return;
            singleUndoReverse.Tables.Add(dtProducts.Copy());
            // Both tables are emptied so that only the rebuilt order row and the selected lines
            // end up in the new dataset.
            singleUndoReverse.Tables["OrderLines"].Clear();
            singleUndoReverse.Tables["Orders"].Clear();
            DataRow newRow = singleUndoReverse.Tables["Orders"].NewRow();
            newRow.ItemArray = ds.Tables["Orders"].Rows[0].ItemArray;
            newRow["CreditOrderReferenceID"] = DBNull.Value;
            if (CreditOrderReferenceID != null)
                newRow["CreditOrderReferenceID"] = CreditOrderReferenceID.Value;
            // The order gets ID -1, and each line below gets OrderId -1, so the lines point to the
            // new row and not to the original order.
            newRow["ID"] = -1;
            // Order, confirmation and invoice dates and the created and edited stamps are cleared,
            // and the status is set to 1.
            newRow["Orderdate"] = DBNull.Value;
            newRow["OrderConfirmed"] = DBNull.Value;
            newRow["Invoicedate"] = DBNull.Value;
            newRow["OrderStatus"] = 1;
            newRow["SalesMan"] = numberOfsalesmanCol;
            newRow["CoSalesman"] = numberOfCoSalesmanCol;
            newRow["Created"] = DBNull.Value;
            newRow["CreatedUser"] = DBNull.Value;
            newRow["Lastedit"] = DBNull.Value;
            newRow["LastEditUser"] = DBNull.Value;
            singleUndoReverse.Tables["Orders"].Rows.Add(newRow);
            foreach (DataRow dr in newReverseOrder.Tables["OrderLines"].Rows)
            {
                DataRow newOrderLinesRow = singleUndoReverse.Tables["OrderLines"].NewRow();
                newOrderLinesRow.ItemArray = dr.ItemArray;
                newOrderLinesRow["OrderId"] = -1;
                // Quantity is negated, so 5 becomes -5; the cast expects a non-null decimal.
                newOrderLinesRow["Quantity"] = (decimal)newOrderLinesRow["Quantity"] * -1;
                // Only amount discounts are negated, meaning isPercentageDiscount is false or
                // empty: a discount of 20 becomes -20, while a 10 percent discount stays 10. An
                // empty Discount is left as it is.
                if (!string.IsNullOrEmpty(newOrderLinesRow["Discount"].ToString()))
                {
                    if (!string.IsNullOrEmpty(newOrderLinesRow["isPercentageDiscount"].ToString()))
                    {
                        if (!(bool)newOrderLinesRow["isPercentageDiscount"])
                        {
                            newOrderLinesRow["Discount"] = (decimal)newOrderLinesRow["Discount"] * -1;
                        }
                    }
                    else
                    {
                        newOrderLinesRow["Discount"] = (decimal)newOrderLinesRow["Discount"] * -1;
                    }
                }
                // A filled DeliveryNotePrinted counter is negated as well, so 3 becomes -3.
                if (!string.IsNullOrEmpty(newOrderLinesRow["DeliveryNotePrinted"].ToString()))
                    newOrderLinesRow["DeliveryNotePrinted"] = (int)newOrderLinesRow["DeliveryNotePrinted"] * (-1);
                singleUndoReverse.Tables["OrderLines"].Rows.Add(newOrderLinesRow);
            }

            // The wait cursor covers building the form, and finally restores it even if opening
            // throws.
            try
            {
                Cursor = Cursors.WaitCursor;
                // The new form receives the built dataset with the wizard off and the same
                // Program.
                RFrmOrder newForm = new RFrmOrder() { ds = singleUndoReverse, EnableWizard = false, Program = this.Program };
                // The form opens through the main window when one exists; otherwise it is shown as
                // a standalone window.
                if (RadMain.Instance != null)
                {
                    RadMain.Instance.OpenForm(Program, newForm, null, null, null);
                }
                else
                {
                    newForm.Show();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Runs these steps in order: guard checks, fetch and choose a note, check and raise the
        /// line counters, save, mark the note printed, then print and insert warehouse data. Any
        /// failed check returns before anything is changed.
        /// </summary>
        public void CreateDeliveryNote()
        {
            // The flow refuses to run while the form has unsaved edits, before any service or
            // database call.
            if (HasChanges)
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("Remember to save the changes"),
                    Translations.Translation.GetTranslation(Text), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            if (rCmbSalesMan.SelectedItem == null)
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("Please choose a Salesman"),
                    Translations.Translation.GetTranslation(Text), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            // Without the print permission the message shows the numeric function code after the
            // translated text.
            if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.PRIVATE_PRINT_DELIVERY_NOTE))
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("UserCantPrintLabels") + ((int)EmployeeFunctions.PRIVATE_PRINT_DELIVERY_NOTE).ToString(),
                    Translations.Translation.GetTranslation(Text), MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }
            var operatorid = Helper.loginResult.System.WLOperatorId;

            // A document row with RecId 4 must exist for the operator; with no row there is no
            // report to print.
            if (!IsPrintJobAvailable(4, operatorid))
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("No delivery report defined"), Translations.Translation.GetTranslation(Text), MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            var curOrderId = Helper.GetInt(rowOrder, "ID");
            // Blocks until the notes arrive; Task.Run runs the async call on the thread pool, so
            // its continuations do not need the blocked UI thread.
            var deliveryNotes = Task.Run(async () => await GetDeliveryNotes(curOrderId)).GetAwaiter().GetResult();
            // True for every operator except 1. It gates both the product-translation check and
            // the warehouse insert after printing.
            var isRoskildeEmployee = operatorid != 1;
            DeliveryNoteDTO selectedNote = null;
            var note = new frmDeliveryNote() { deliveryNotes = deliveryNotes };
            if (note.ShowDialog() != DialogResult.OK)
                return;

            // Picks the chosen note by SelectedID; the result is null when no note matches.
            selectedNote = deliveryNotes.Where(x => x.Id == note.SelectedID).FirstOrDefault();
            if (selectedNote == null)
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("No Delivery Note is selected"), Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            var orderlineIdsToInsert = new List<string>();
            var deliveredQuantities = new List<string>();

            // Notes already marked printed are refused before any counter is touched.
            if (selectedNote.Printed)
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("DeliveryNotePrintedErrror"), Translations.Translation.GetTranslation("DeliveryNotePrinted"), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }


            if (isRoskildeEmployee)
            {
                // Check if there is an entry in link table for all prodIDs in OrderLines related to the delivery note
                var prodIDs = selectedNote.Lines.Select(x => x.OrderProductId.ToString()).Distinct().ToArray();
                // The product IDs are quoted and joined, so 12 and 40 become '12','40'. Every ID
                // without a translation row for this operator is listed, joined by " - ", and the
                // flow stops.
                if (prodIDs.Any())
                {
                    var prodIDsString = string.Join(",", prodIDs.Select(p => "'" + p + "'"));

                    var queryProdIDs = $@"SELECT ProductTranslation as ProductId 
                        FROM vProductIDTranslation 
                        WHERE WLOperatorID = {operatorid} 
                        AND ProductTranslation IN ({prodIDsString})";
                    var dt = MDIMain.GetDataTable(queryProdIDs);

                    var foundProdIDs = dt.AsEnumerable().Select(p => p["ProductID"].ToString()).ToArray();

                    var missingIDs = prodIDs.Except(foundProdIDs).ToArray();

                    if (missingIDs.Any())
                    {
                        var missingStr = string.Format("{0}:\r\n\r\n{1}", Translations.Translation.GetTranslation("No id-translations found for products"), string.Join(" - ", missingIDs));
                        RadMessageBox.Show(this, missingStr, Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                        return;
                    }
                }
            }

            // Loads the current database rows for every order line of this order whose product is
            // on the note, which can include lines that are not on the note.
            var dtOrderLines = GetOrderLines(selectedNote);
            var printedBefore = new Dictionary<DataRow, object>();

            foreach (var line in selectedNote.Lines)
            {
                // First throws when a note line's OrderLineId is not among the fetched rows.
                DataRow row = dtOrderLines.Rows.Cast<DataRow>().Where(x => x.Field<int>("ID") == line.OrderLineId).First();



                // The limit comes from the fetched row, but the counter is read from and written
                // to the form's own dtOrderlines row, so OnSave stores it.
                var newDataRow = GetOrderLineDataRow(Helper.GetInt(row, "ID"));
                var quantity = Helper.GetDecimal(row, "Quantity");
                // For distribution notes the stored quantity is negated before the check, so a
                // line of -4 gives a limit of 4.
                quantity = selectedNote.Type == DeliveryNoteType.Distribution 
                        ? quantity * -1 : quantity;

                var currentlyPrinted = Helper.GetInt(newDataRow, "DeliveryNotePrinted");
                var printing = line.Quantity;
                var newPrinted = currentlyPrinted + printing;
                
                // Example: quantity 10, already printed 7, this note delivers 4, so 11 is more
                // than 10 and the note is refused, with the counters of earlier lines put back.
                // The int cast truncates, so 9.5 allows at most 9.
                if ((int)quantity < newPrinted)
                {
                    RadMessageBox.Show(this, Translations.Translation.GetTranslation("DeliveryNoteWaresExceedOrderError"), Translations.Translation.GetTranslation("DeliveryNotePrinted"), MessageBoxButtons.OK, RadMessageIcon.Info);
                    foreach (var p in printedBefore) p.Key["DeliveryNotePrinted"] = p.Value;
                    return;
                }
                
                // Counters are only written to the in-memory order lines; nothing reaches the
                // database until OnSave below, and an early return on a later line puts back the
                // counters of earlier lines.
                if (!printedBefore.ContainsKey(newDataRow)) printedBefore[newDataRow] = newDataRow["DeliveryNotePrinted"];
                newDataRow["DeliveryNotePrinted"] = newPrinted;

                // The two lists grow in step, so position n in each refers to the same order line.
                if (isRoskildeEmployee)
                {
                    orderlineIdsToInsert.Add(newDataRow["ID"].ToString());
                    deliveredQuantities.Add(printing.ToString());
                }
            }


            // Printing and the warehouse insert below run only when the save succeeds.
            bool failed = !OnSave();
            // When the save fails, every counter changed above gets its old value back and nothing
            // is printed or sent.
            if (failed)
            {
                foreach (var p in printedBefore) p.Key["DeliveryNotePrinted"] = p.Value;
                return;
            }

            // If save is successful, update Delivery Note as printed
            if (!failed) SetDeliveryNoteAsPrinted(selectedNote.Id);


            // Printing and the warehouse insert run on a separate thread. SetDeliveryNoteAsPrinted
            // above is not awaited, so this starts whatever the service returns.
            Thread thr = new Thread(() =>
            {
                try
                {
                    // The cursor helpers post to the UI thread with BeginInvoke, because this code
                    // runs off it.
                    ShowWaitCursor();

                    DeliveryNoteGenerator generator = new DeliveryNoteGenerator();

                    // The generated file is opened with the application Windows associates with
                    // its type.
                    var csdFile = generator.PrintInternal(selectedNote, dtOrderLines, DocumentFormatExt.Mix, selectedNote.Type);
                    System.Diagnostics.Process.Start(csdFile);


                    if (orderlineIdsToInsert.Any())
                    {
                        var concatOrderlineids = string.Join(",", orderlineIdsToInsert);
                        var concatDeliveredQuantities = string.Join(",", deliveredQuantities);

                        var queryInsertOrderlines = $@"EXEC PBXData.dbo.InsertWLOrderData {operatorid}, {rowOrder["Id"]}, '{concatOrderlineids}', '{concatDeliveredQuantities}', @Username, {(selectedNote.Type == DeliveryNoteType.Distribution ? "1" : "0" )}";
                        MDIMain.ExecuteNonQuery(queryInsertOrderlines, "@Username", Helper.Username);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from printing or the insert are shown to the user, and finally
                    // restores the cursor in every case.
                    Helper.ShowException(ex);
                }
                finally
                {
                    ShowDefaultCursor();
                }
            });

            // The apartment state has to be set before Start; it cannot be changed once the thread
            // runs.
            thr.SetApartmentState(ApartmentState.STA);
            thr.Start();
        }

        /// <summary>
        /// Called without await; a failed response is only logged, and the order counters saved
        /// before stay as they are.
        /// </summary>
        private async void SetDeliveryNoteAsPrinted(int deliverNoteId)
        {
            CommonDTO.ResponseDTO<bool> res = await warehouseClient.SetPackageSlipAsPrinted(deliverNoteId);
            if (!res.Success)
                Logger.Log.Error("Couldn't set packageslip to printed in {programName} for delivery note {deliverNoteId}", Program.MenuName, deliverNoteId);            
        }

        /// <summary>
        /// True when at least one document row matches both the record ID and the operator.
        /// </summary>
        private bool IsPrintJobAvailable(int recordId, int wlOperatorId)
        {
            var sql = "SELECT RecId FROM jalvoTraDocuments WITH (nolock) WHERE RecId = " + recordId + " AND WLOperatorID = " + wlOperatorId;
            return MDIMain.GetDataTable(sql).Rows.Count > 0;
        }

        private DataTable GetOrderLines(DeliveryNoteDTO deliveryNote)
        {
            List<int> productIds = deliveryNote.Lines.Select(x => x.OrderProductId).Distinct().ToList();
            // Product IDs are distinct and joined unquoted into the IN list.
            string query = $@"select ID, ProductID, Quantity, DeliveryNotePrinted, Description, Comment, Lastedit from OrderLines with (nolock) where OrderID = {deliveryNote.OrderId} AND ProductID in ({string.Join(",", productIds)}) ";
            var datatable = jalvoTra.MDIMain.GetDataTable(query);
            return datatable;
        }

        // Fetch relevant datarow
        private DataRow GetOrderLineDataRow(int orderLineID)
        {
            // Returns the first in-memory order line whose ID matches, or null.
            string filter = $" ID = {orderLineID} ";
            return dtOrderlines.Select(filter).FirstOrDefault();
        }

        /// <summary>
        /// Makes dropdown editors show 25 items. DeliveryNotePrinted cannot be edited without the
        /// matching permission. On a contract with a valid order date, only Comment,
        /// DeliveryNotePrinted and Sort stay editable.
        /// </summary>
        private void gwOrder_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            var dropDownEditor = this.gwOrder.ActiveEditor as RadDropDownListEditor;
            if (dropDownEditor != null)
            {
                var editorElement2 = dropDownEditor.EditorElement as RadDropDownListEditorElement;
                editorElement2.DefaultItemsCountInDropDown = 25;
            }

            // This also clears Cancel for every other column, so the contract rule below can only
            // add refusals.
            e.Cancel = !Helper.ValidateEmployeeFunction(EmployeeFunctions.EDIT_DELIVERYNOTES_ON_CONFIRMED_ORDERS)
                    && StringExtentions.IsEquals(e.Column.FieldName, "DeliveryNotePrinted");


            // The contract rule applies only when the order date text parses as a date.
            var dateValid = false;
            if (DateTime.TryParse(txtOrderDate.Text, out DateTime orderDate))
            {
                dateValid = true;
            }

            if (isContract && useContracts && dateValid)
            {
                List<String> columnWhiteList = new List<string>() { "Comment", "DeliveryNotePrinted", "Sort" };
                if (!columnWhiteList.Contains(e.Column.FieldName))
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("You cannot edit a contract that have been confirmed!"), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    e.Cancel = true;
                }
            }

        }

        private void gwOrder_CellClick(object sender, GridViewCellEventArgs e)
        {
            // Column editability is worked out again for the clicked row's product.
            SetColumnFieldsEditProperty(e.Row.Cells["ProductID"].Value);
        }

        /// <summary>
        /// Needs a salesman and all delivery notes printed; then it sets the status box to Invoiced
        /// before CreateInEconomics runs.
        /// </summary>
        private async void radButtonCreateInEconomics_Click(object sender, EventArgs e)
        {
            if (rCmbSalesMan.SelectedItem == null)
            {
                ShowSalesPersonEmptyMessage();
                return;
            }

            DataRow rowOrder = dtOrders.Rows[0];

            var model = new OrderModel((int)rowOrder["Id"], Translations.Translation.GetTranslation(this.Text));
            
            if (!model.CheckAllDeliveryNotesPrinted((int)rowOrder["Id"]))
                return;

            cmbStatus.SelectedValue = (int)OrderStatus.Invoiced;
            await CreateInEconomics(model);
        }

        private void radButtonClearDepartment_Click(object sender, EventArgs e)
        {
            rddlDepartments.SelectedValue = null;
        }
        /// <summary>
        /// Each flag list is fetched only while it is empty, so later calls reuse it. The list of
        /// products that allow decimal quantities is fetched again on every call.
        /// </summary>
        private async void PopulateListsOfProductIdWithEditFlags(int operatorid)
        {
            if (ProductIdsWithEditPriceFlag.Count == 0)
            {
                ProductIdsWithEditPriceFlag = await new DataRetrival().GetListOfProductIdsWithFlagAsync(operatorid, "AllowPriceEdit");
            }
            if (ProductIdsWithEditMonthlyFeeFlag.Count == 0)
            {
                ProductIdsWithEditMonthlyFeeFlag = await new DataRetrival().GetListOfProductIdsWithFlagAsync(operatorid, "AllowMonthlyFeeEdit");
            }
            if (ProductIdsWithDenyDiscountOnPriceFlag.Count == 0)
            {
                ProductIdsWithDenyDiscountOnPriceFlag = await new DataRetrival().GetListOfProductIdsWithFlagAsync(operatorid, "DenyDiscountOnPrice");
            }
            if (ProductIdsWithDenyDiscountOnMonthlyFeeFlag.Count == 0)
            {
                ProductIdsWithDenyDiscountOnMonthlyFeeFlag = await new DataRetrival().GetListOfProductIdsWithFlagAsync(operatorid, "DenyDiscountOnMonthlyFee");
            }
            if (StockItemProductIdsWithIsCreateFinancialsFlag.Count == 0)
            {
                StockItemProductIdsWithIsCreateFinancialsFlag = await new DataRetrival().GetListOfStockItemProductIdWithCreateFinancialFlagAsync(operatorid);
            }
            ProductIdsWithAllowQuantityDecimal = await new DataRetrival().GetListOfProductsThatAllowDecimalsAsync(operatorid);
        }
        /// <summary>
        /// Ignores DBNull. A product missing from a flag list gets the default pair from Find, with
        /// Value false, so it allows no price or monthly-fee edit and no discount ban.
        /// </summary>
        private void SetColumnFieldsEditProperty(Object productid)
        {
            if (productid != DBNull.Value)
            {
                if (productid != null)
                {
                    bool allowEditQuantity = false;
                    var selectedOperator = Helper.loginResult.System.WLOperatorId;
                    if (selectedOperator == 1)
                    {
                        // For operator 1 only product 43 opens price and monthly fee here; the
                        // flag-based assignments further down set both columns again.
                        allowEditQuantity = !string.IsNullOrEmpty(productid.ToString()) && ((int)productid == 43);
                        this.gwOrder.Columns["Price"].ReadOnly = !allowEditQuantity;
                        this.gwOrder.Columns["MonthlyFee"].ReadOnly = !allowEditQuantity;
                    }
                }
                bool allowEditPrice = false;
                bool denyDiscountPrice = false;
                bool allowEditMonthlyFee = false;
                bool denyDiscountMonthlyFee = false;
                bool isEditDescription = false;


                if (productid != null && !String.IsNullOrWhiteSpace(productid.ToString()))
                {
                    allowEditPrice = ProductIdsWithEditPriceFlag.Find(x => x.Key == (int)productid).Value;
                    allowEditMonthlyFee = ProductIdsWithEditMonthlyFeeFlag.Find(x => x.Key == (int)productid).Value;
                    denyDiscountPrice = ProductIdsWithDenyDiscountOnPriceFlag.Find(x => x.Key == (int)productid).Value;
                    // A product counts as found in this list when Find returns a non-zero key, and
                    // it then makes Description read-only.
                    KeyValuePair<int, bool> item = StockItemProductIdsWithIsCreateFinancialsFlag.Find(x => x.Key == (int)productid);
                    if (item.Key != 0)
                    {
                        isEditDescription = true;
                    }
                    denyDiscountMonthlyFee = ProductIdsWithDenyDiscountOnMonthlyFeeFlag.Find(x => x.Key == (int)productid).Value;
                    var dtOrder = dtOrders.Rows[0];
                    if (dtOrder != null)
                    {
                        // A confirmed leasing order locks prices and discounts and makes ProductID
                        // and Quantity read-only; this method only ever sets those two to true.
                        if (Helper.GetBool(dtOrder, "Leasing") && dtOrder.Field<DateTime?>("OrderConfirmed") != null)
                        {
                            allowEditPrice = false;
                            allowEditMonthlyFee = false;
                            denyDiscountMonthlyFee = true;
                            denyDiscountPrice = true;
                            this.gwOrder.Columns["ProductID"].ReadOnly = true;
                            this.gwOrder.Columns["Quantity"].ReadOnly = true;
                        }
                    }
                }
                this.gwOrder.Columns["Price"].ReadOnly = !allowEditPrice;
                this.gwOrder.Columns["MonthlyFee"].ReadOnly = !allowEditMonthlyFee;
                this.gwOrder.Columns["Discount"].ReadOnly = denyDiscountPrice;
                this.gwOrder.Columns["isPercentageDiscount"].ReadOnly = denyDiscountPrice;
                this.gwOrder.Columns["MonthlyFeeDiscount"].ReadOnly = denyDiscountMonthlyFee;
                this.gwOrder.Columns["isPercentageMonthlyFeeDiscount"].ReadOnly = denyDiscountMonthlyFee;
                this.gwOrder.Columns["Description"].ReadOnly = isEditDescription;
            }
        }

        /// <summary>
        /// BeginInvoke posts the change to the UI thread, and DoEvents lets the new cursor show at
        /// once.
        /// </summary>
        private void ShowWaitCursor()
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                RadMain.Instance.Cursor = Cursors.WaitCursor;
                System.Windows.Forms.Application.DoEvents();
            }));

        }

        private void ShowDefaultCursor()
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                RadMain.Instance.Cursor = Cursors.Default;
                System.Windows.Forms.Application.DoEvents();
            }));
        }

        private void radPagePageView1_SelectedPageChanged(object sender, EventArgs e)
        {

        }

        private void rddlLeasingDuration_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Leasing and contract exclude each other. When exactly one leasing duration exists, it is
        /// selected automatically; unchecking clears it.
        /// </summary>
        private void chkLeasing_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkLeasing.Checked)
            {
                chkContract.Checked = false;
                rddlLeasingDuration.Enabled = true;
                if (dtLeasingDuration.Rows.Count == 1)
                    rddlLeasingDuration.SelectedValue = (int)dtLeasingDuration.Rows[0]["Period"];
            }
            else
            {
                rddlLeasingDuration.Enabled = false;
                rddlLeasingDuration.SelectedValue = DBNull.Value;
            }
        }
        private void rddlLeasingDuration_SelectedValueChanged(object sender, EventArgs e)
        {
            // Totals are recomputed only once order data is loaded.
            if (dtOrders != null)
                UpdateTotals();
        }
        /// <summary>
        /// Copies the salesman's email only when the selected value is an int and the lookup gives
        /// a non-blank address.
        /// </summary>
        private void rbCopySalesmanMail_Click(Object sender, EventArgs e)
        {
            if (this.rCmbSalesMan.SelectedValue != null)
            {
                string email = "";
                if (this.rCmbSalesMan.SelectedValue.GetType() == typeof(int))
                {
                    email = this.getEmployeeEmail((int)this.rCmbSalesMan.SelectedValue);
                }
                if (!String.IsNullOrWhiteSpace(email))
                {
                    Clipboard.SetText(email);
                }
            }
        }
        private void rbCopyCoSalesmanMail_Click(Object sender, EventArgs e)
        {
            if (this.cmbCoSalesman.SelectedValue != null)
            {
                string email = "";
                if (this.cmbCoSalesman.SelectedValue.GetType() == typeof(int))
                {
                    email = this.getEmployeeEmail((int)this.cmbCoSalesman.SelectedValue);
                }
                if (!String.IsNullOrWhiteSpace(email))
                {
                    Clipboard.SetText(email);
                }
            }
        }

		private string getEmployeeEmail(int ID)
		{
			// Uses EmailAddress and falls back to Login, treating empty strings as missing. It
			// returns null unless exactly one employee row comes back.
			DataTable dt = MDIMain.GetDataTable(String.Format("SELECT ISNULL(CASE WHEN EmailAddress = '' THEN NULL ELSE EmailAddress END, CASE WHEN Login = '' THEN NULL ELSE Login END) AS Email FROM Employees (NOLOCK) WHERE ID = {0}", ID));
			if (dt != null)
			{
				if (dt.Rows.Count == 1)
				{
					return dt.Rows[0]["Email"].ToString();
				}
			}
			return null;
		}

		public override void OnFormClosed()
		{
			// The flag is set by drag-drop, so the Orders windows are refreshed on close only
			// after a drop.
			if (this.refreshMainWindow)
			{
				RadMain.Instance.RefreshAllWindowsBySQLName("Orders");
			}
		}

		public override void mdiChild_DragDrop(object sender, DragEventArgs e)
		{
			this.refreshMainWindow = true;
			base.mdiChild_DragDrop(sender, e);
		}

		private void gwOrder_UserDeletingRow(object sender, GridViewRowCancelEventArgs e)
		{
			// Deletion is cancelled as soon as any selected row has a positive
			// DeliveryNotePrinted. Empty or negative counters, such as on reversal lines, allow
			// it.
			foreach (Telerik.WinControls.UI.GridViewRowInfo row in e.Rows)
			{
                if (row.Cells["DeliveryNotePrinted"].Value.ToString() != "")
                {
                    if (Convert.ToInt32(row.Cells["DeliveryNotePrinted"].Value) > 0)
                    {
                        RadMessageBox.Show(Translations.Translation.GetTranslation("You cannot delete lines that have delivery notes printed!"), RadMain.Instance.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        e.Cancel = true;
                        break;
                    }
                }
			}
		}

        private void linkLabelChangeCompany_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (rCmbCompany.SelectedItem != null)
            {
                // Switches the session to the company chosen in the combo; nothing happens with no
                // selection.
                var selectedCompanyId = ((elbeLix.Company)rCmbCompany.SelectedItem).Id;
                Helper.ChangeCompany(selectedCompanyId);
            }
        }

        /// <summary>
        /// Shows the order-type chooser for the operator's types, sorted by name. On OK the choice
        /// goes into the static _orderTypeId and true is returned; any other result returns false.
        /// </summary>
        public static bool IsOrderWizardResultOK()
        {
            var dt = MDIMain.GetDataTable("SELECT * FROM [OrderTypes] WITH (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);
            var chooseForm = new frmChooseOrderType()
            {
                Owner = RadMain.Instance,
                dtOrderTypes = dt
            };

            if (chooseForm.ShowDialog() == DialogResult.OK)
            {
                _orderTypeId = chooseForm.selectedvalue;
                return true;
            }

            else
                return false;
        }
    }
}
