/*
 * Validates edits in the order grid and saves an order form, then updates the data that depends on
 * the order. OnSave runs the whole path: permission and follow-up checks, UpdateData, queuing of
 * order tasks for changed dates, saving the data set, follow-up rows, order tasks, and commission
 * recalculation. It then handles delivery notes, appointments for changed dates, read-only
 * refreshes and, for contracts, the contract create or update. All of these methods share the
 * form's ds, rowOrder, dtOrderTasks and grid state. HandleOrderTask runs before SaveDataSet, so it
 * compares each date column with the row's Original version as it was before this save.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.Enumerations;

using jalvoTra;
using elbeLix;
using jalvoTra.Properties;

using Authentication;
using System.Security.Principal;
using System.Linq.Expressions;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using Telerik.WinControls.Primitives;
using Butterfly.Contracts;
using CommonDTO;
using SharedEnum = Butterfly.Contracts.Enums;
using System.ServiceModel;
using CustomerContracts.Model;
using System.ServiceModel.Configuration;
using Company = elbeLix.Company;
using Warehouse.Contracts.DTO;
using Microsoft.Extensions.Logging;
using static jalvoTra.AsyncHelper;
using jalvoTra.Helpers;


namespace jalvano
{
    public partial class RFrmOrder : jalvoTra.mdiChild
    {
        private void gwOrder_CellValidating(object sender, Telerik.WinControls.UI.CellValidatingEventArgs e)
        {
            // Setting e.Cancel rejects the edited value. Rows with a negative index are not data
            // rows and are skipped.
            if (e.RowIndex < 0) return;
            string fieldName = gwOrder.Columns[e.ColumnIndex].FieldName;
            if (fieldName == "Quantity")
            {
                object input = e.Value;
                try
                {

                    // Only a null Quantity is rejected; any other value passes. An exception
                    // raised while showing the message is logged at debug level and not rethrown.
                    if (input == null)
                    {

                        RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot be empty!"), Translations.Translation.GetTranslation(Text), MessageBoxButtons.OK, RadMessageIcon.Error);
                        e.Cancel = true;

                        
                    }
                }
                catch (Exception ex)
                {
                    jalvoTra.Logger.Log.Debug(ex, ex.Message);
                }
            }


            // The discount and its percentage flag sit in two cells. The cell being edited gives
            // its new value through e.Value, and the other value is read from the current row.
            // Example: entering 150 in Discount while isPercentageDiscount is On cancels the edit,
            // but the same 150 with the flag off is accepted as an amount.
            if (fieldName == "Discount" || fieldName == "isPercentageDiscount")
            {
                decimal discountValue = 0;
                bool isPercentage = false;

                if (fieldName == "Discount" && e.Value != null && !string.IsNullOrWhiteSpace(e.Value.ToString()))
                {
                    discountValue = (decimal)e.Value;
                    if (!string.IsNullOrWhiteSpace(gwOrder.CurrentRow.Cells["isPercentageDiscount"].Value?.ToString()))
                    {
                        // The flag cell can hold a ToggleState from the checkbox editor or a bool
                        // from the bound data, so both types are converted.
                        if (gwOrder.CurrentRow.Cells["isPercentageDiscount"].Value.GetType() == typeof(ToggleState))
                        {
                            isPercentage = (ToggleState)gwOrder.CurrentRow.Cells["isPercentageDiscount"].Value == ToggleState.On;
                        }
                        else
                        {
                            isPercentage = (bool)gwOrder.CurrentRow.Cells["isPercentageDiscount"].Value;
                        }
                    }
                    
                }
                else if (fieldName == "isPercentageDiscount" && e.Value != null && !string.IsNullOrWhiteSpace(e.Value.ToString()))
                {
                    if (!string.IsNullOrWhiteSpace(gwOrder.CurrentRow.Cells["Discount"].Value?.ToString()))
                    {
                        discountValue = (decimal)gwOrder.CurrentRow.Cells["Discount"].Value;
                        if (e.Value.GetType() == typeof(ToggleState))
                        {
                            isPercentage = (ToggleState)e.Value == ToggleState.On;
                        }
                        else
                        {
                            isPercentage = (bool)e.Value;
                        }
                           
                    }
                }
                else return;

                if (isPercentage && discountValue > 100)
                {
                    // Rabattprocent saknar meningar
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Discount may not exceed 100%!"), Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                    e.Cancel = true;
                }
            }

            // Applies the same 100 percent limit to the monthly fee discount and its percentage
            // flag. Whichever cell is edited supplies the new value, and the other is read from
            // the current row.
            if (fieldName == "MonthlyFeeDiscount" || fieldName == "isPercentageMonthlyFeeDiscount")
            {
                decimal discountValue = 0;
                bool isPercentage = false;

                if (fieldName == "MonthlyFeeDiscount" && e.Value != null && !string.IsNullOrWhiteSpace(e.Value.ToString()))
                {
                    discountValue = (decimal)e.Value;
                    if (!string.IsNullOrWhiteSpace(gwOrder.CurrentRow.Cells["isPercentageMonthlyFeeDiscount"].Value.ToString()))
                    {
                        if (gwOrder.CurrentRow.Cells["isPercentageMonthlyFeeDiscount"].Value.GetType() == typeof(ToggleState))
                        {
                            isPercentage = (ToggleState)gwOrder.CurrentRow.Cells["isPercentageMonthlyFeeDiscount"].Value == ToggleState.On;
                        }
                        else
                        {
                            isPercentage = (bool)gwOrder.CurrentRow.Cells["isPercentageMonthlyFeeDiscount"].Value;
                        }
                    }
                }
                else if (fieldName == "isPercentageMonthlyFeeDiscount" && e.Value != null && !string.IsNullOrWhiteSpace(e.Value.ToString()))
                {
                    if (!string.IsNullOrWhiteSpace(gwOrder.CurrentRow.Cells["MonthlyFeeDiscount"].Value.ToString()))
                    {
                        discountValue = (decimal)gwOrder.CurrentRow.Cells["MonthlyFeeDiscount"].Value;
                        if (e.Value.GetType() == typeof(ToggleState))
                        {
                            isPercentage = (ToggleState)e.Value == ToggleState.On;
                        }
                        else
                        {
                            isPercentage = (bool)e.Value;
                        }
                    }
                }
                else return;
                if (isPercentage && discountValue > 100)
                {
                    // Rabattprocent saknar meningar
                    RadMessageBox.Show(Translations.Translation.GetTranslation("MonthlyFeeDiscount may not exceed 100%!"), Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                    e.Cancel = true;
                }
            }

        }

        private void SetCaption()
        {
            // An Id of -1 marks an order that has not been saved yet. Example: saved order 42 with
            // an order type gives "Order : 42, " followed by the translated type name.
            if ((int)rowOrder["Id"] == -1)
            {
                Text = Translations.Translation.GetTranslation("New Order");
            }
            else
            {
                Text = String.Format("{0} : {1}", Translations.Translation.GetTranslation("Order"), rowOrder["ID"]);
            }

            
            
            if (!rowOrder.IsNull("OrderTypeId"))
            {
                // The type name comes from the first OrderTypes row whose Id matches the order's
                // OrderTypeId.
                this.Text = $"{this.Text}, {Translations.Translation.GetTranslation(ds.Tables["OrderTypes"].Select("Id = " + rowOrder["OrderTypeId"].ToString())[0]["Name"].ToString())}";
            }

        }

        
        public override void OnPrintPreview()
        {
            // Print preview does the same thing as printing.
            OnPrint();
        }
        public override void OnPrint()
        {
            if (RadMain.Instance != null)
            {
                // The "offer" command is sent only while the main window instance exists.
                RadProgram.OnCommand("offer");
            }
        }
        public override bool OnSave()
        {
            // OnSave returns true only after every step succeeds. A failed permission or
            // validation check, a read-only order, UpdateData returning false, a contract error or
            // an exception all return false. An exception is shown through Helper.ShowException.
            if (isContract && useContracts && !tokenManager.ValidateEmployeeAccessToFunction(10155))
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("You do not have permission to save contracts"), Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return false;
            }

            bool accessToSavingPrivateSalesmanOrders = tokenManager.ValidateEmployeeAccessToFunction(11098);
            
            // This check runs only when follow-up is enabled and the user has access to function
            // 11098. When the company has no orders with an order date or confirmation, both a
            // probability other than -1 and an expected accept date must be set.
            if (CustomerFollowupEnabled && accessToSavingPrivateSalesmanOrders)
            {
                int? companyId = ((Company)rCmbCompany.SelectedItem).Id;
                var existingOrders = MDIMain.GetDataTable("SELECT COUNT(Id) FROM [PBXData].[dbo].[Orders] (NOLOCK)  WHERE Company = @CompanyId AND (Orderdate is not null OR OrderConfirmed is not null)", "@CompanyId", companyId);
                if (existingOrders.Rows.Count > 0)
                {
                    int.TryParse(existingOrders.Rows[0][0].ToString(), out int count);
                    bool isProbabilitySelected = TxtFollowupProbability.SelectedValue != null && (int)TxtFollowupProbability.SelectedValue != -1 ? true : false;
                    bool hasAcceptDate = DtpFollowupExpectedAcceptDate.NullableValue != null  ? true : false;
                    if (count == 0 && (!isProbabilitySelected || !hasAcceptDate))
                    {
                        // countmwill be 0 if it is a new customer
                        RadMessageBox.Show(this, Translations.Translation.GetTranslation("Excepted accept date and probability is required"), Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        return false;
                    }
                }
                
            }
            if (selectedCompanyRow != null)
            {
               
                // A non-empty result from ValidateCompanyRow is translated, shown, and blocks the
                // save.
                string validationResult = ValidateCompanyRow(selectedCompanyRow);
                if (!string.IsNullOrWhiteSpace(validationResult))
                {
                    RadMessageBox.Show(this, Translations.Translation.GetTranslation(validationResult), Translations.Translation.GetTranslation("Too many characters"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return false;
                }
            }
            try
            {
                // A read-only order can be saved only when isInvoicedOverride is set.
                if (isReadOnly)
                {
                    if (!isInvoicedOverride)
                        return false;
                }

                if (!UpdateData()) return false;


                HandleOrderTask();
                // SaveDataSet returns a data set, and that result replaces ds.
                ds = MDIMain.SaveDataSet(Program.ID, ds);

                if (CustomerFollowupEnabled)
                {
                    // A new follow-up row is added only when the table is empty and the prepared
                    // row has a Probability. It is linked to the order Id after the order has been
                    // saved.
                    if(dtCustomerFollowup.Rows.Count <= 0 && Helper.GetNullableInt(rowCustormerFollowup, "Probability").HasValue)
                    {
                        rowCustormerFollowup["OrderId"] = rowOrder["Id"];
                        dtCustomerFollowup.Rows.Add(rowCustormerFollowup);
                    }

                    if (dtCustomerFollowup.Rows.Count > 0)
                    {
                        dtCustomerFollowup = MDIMain.SaveDataTable(dtCustomerFollowup);
                        // The reasons are linked to the ID of the first saved follow-up row, which
                        // exists only after that table is saved. Deleted rows are skipped because
                        // reading their fields throws.
                        foreach (DataRow row in dtCustomerFollowUpReasons.Rows)
                        {
                            if (row.RowState == DataRowState.Deleted) continue;
                            row["OrderId"] = rowOrder["Id"];
                            row["CustomerFollowUpID"] = dtCustomerFollowup.Rows[0]["ID"];
                        }
                        dtCustomerFollowUpReasons = MDIMain.SaveDataTable(dtCustomerFollowUpReasons);
                    }
                }
              
                // After BindData, every order task gets the order Id, which is needed for a new
                // order whose Id comes from the save.
                BindData();
                foreach (DataRow row in dtOrderTasks.Rows) row["OrderId"] = rowOrder["Id"];
                MDIMain.SaveDataTable(dtOrderTasks);

                // The order lines are replaced with the result of the commission stored procedure
                // for this order, then passed to FixQuantityValues and FixNegativCommision. The
                // order tasks were already saved, so clearing dtOrderTasks only drops the local
                // rows.
                if (dtOrderlines.Rows.Count > 0)
                {
                    string orderid = dtOrderlines.Rows[0]["OrderID"].ToString();
                    dtOrderTasks.Clear();
                    ds.Tables["Orderlines"].Clear();

                    ds.Tables["Orderlines"].Merge(MDIMain.GetDataTable("EXEC [dbo].[Commision_CalculateOrder] @OrderID = @OrderID", "@OrderID", orderid));
                    FixQuantityValues(ds.Tables["Orderlines"]);
                    FixNegativCommision();
                }

                // A delivery note is created (with false) only when wares has items. An
                // OfferStatus of "1" deletes the delivery notes.
                if (wares.Any())
                    CreateNewDeliveryNote(false);

                if (rowOrder["OfferStatus"].ToString() == "1")
                {
                    DeleteDeliveryNotes();
                }

                // An appointment is created only for a date that differs from its old value. These
                // are nullable comparisons, so setting, clearing or changing a date all count as a
                // change.
                frmMakeAppointment frm = new frmMakeAppointment();
                var adsl = rowOrder.Field<DateTime?>("Adsl");
                var portingDate = rowOrder.Field<DateTime?>("PortingDate");
                var installation = rowOrder.Field<DateTime?>("Installation");
                var mobilePorting = rowOrder.Field<DateTime?>("MobilePorting");

                if (oldAdsl != adsl)
                {
                    frm.CreateAppointmentForPortingDate(rowOrder, (Company)rCmbCompany.SelectedItem, EnumResources.Adsl);
                }
                if (oldInstallation != installation)
                {
                    frm.CreateAppointmentForPortingDate(rowOrder, (Company)rCmbCompany.SelectedItem, EnumResources.Installation);
                }
                if (oldMobilePorting != mobilePorting)
                {
                    frm.CreateAppointmentForPortingDate(rowOrder, (Company)rCmbCompany.SelectedItem, EnumResources.MobilePorting);
                }
                if (oldPortingDate != portingDate)
                {
                    frm.CreateAppointmentForPortingDate(rowOrder, (Company)rCmbCompany.SelectedItem, EnumResources.PortingDate);
                }
               

                // Refreshes the read-only states and the caption from the saved data.
                SetSalesComboEnabledStatus();
                SetQuantityReadOnly();
                SetFinancialRowsReadOnly();
                SetCaption();
                if (isContract && useContracts)
                {
                    bool add = false;

                    // Contract validation runs after the order data has already been saved, so
                    // returning false here leaves those saves in place.
                    if (!ValidateContract())
                    {
                        return false;
                    }

                    CommonDTO.ResponseDTO<Contract> response;

                    if (contractData == null)
                    {
                        // RunSync waits for the async contract call. A null contractData means no
                        // contract exists yet, so one is created and add is set.
                        response = RunSync(() => CreateContract());
                        add = true;
                    }
                    else
                    {
                        response = RunSync(() => UpdateContract());
                    }

                    if (!response.Success)
                    {
                        // The errors are shown with the ID of the first Orders row.
                        int orderId = ds.Tables["Orders"].Rows[0].Field<int>("ID");
                        ShowErrors(response.Errors, orderId);
                        return false;
                    }

                    contractData = response.Data;

                    // For a newly created contract, its agreement number is put in front of the
                    // description, and UpdateData copies it back into the row. The Orders table is
                    // then saved again.
                    if (add)
                    {
                        txtDescription.Text = contractData.AgreementNumber + Environment.NewLine + txtDescription.Text;
                        UpdateData();
                        MDIMain.SaveDataTable(ds.Tables["Orders"]);
                    }

                    BindContractData();
                    SetContractFieldsReadOnly();
                    // Refreshes every open window for program 1362 after a contract change.
                    RadMain.Instance.RefreshAllWindowsByProgramId(1362, ipoRefreshReason.Manual);
                }


                if (RadMain.Instance != null)
                {
                    // Refreshes every open window for program 1234 whenever the save gets this
                    // far.
                    RadMain.Instance.RefreshAllWindowsByProgramId(1234, ipoRefreshReason.Manual);
                }

                LoadWares();

                isSameUserChanged = true;


                // Clearing HasChanges marks the form as saved.
                HasChanges = false;
                return true;
            }
            catch (Exception e)
            {
                Helper.ShowException(e);
                
            }

            return false;
        }

        private void FixNegativCommision()
        {
            // Flytta de 60% från Coslemann om det finns negativ Coslemann commission 
            foreach (DataRow row in ds.Tables["Orderlines"].Rows)
            {
                // Rows with a null DBCoSalesman are left unchanged. When the salesman commission
                // is already negative, nothing moves: for example, DBSalesman -10 with
                // DBCoSalesman -100 stays as it is.
                var salesMannCom = Convert.ToDouble(row["DBSalesman"]);
                var cosalesmanCom = row["DBCoSalesman"];
                if (cosalesmanCom != DBNull.Value)
                {

                    var coSalsMAn = Convert.ToDouble(cosalesmanCom);
                    // When the co-salesman commission is negative and the salesman's is not, the
                    // negative amount is split 60/40. For example, -100 adds -60 to DBSalesman and
                    // leaves DBCoSalesman at -40.
                    if (coSalsMAn < 0 && salesMannCom >= 0)
                    { 
                        double SalesVal = coSalsMAn * 0.6;
                        double co_salsVal = coSalsMAn * 0.4;
                        row["DBCoSalesman"] = co_salsVal;
                        row["DBSalesman"] = salesMannCom + SalesVal;
                    }
                }
            }
            // Orderlines is saved whether or not any row changed.
            MDIMain.SaveDataTable(ds.Tables["Orderlines"]);
        }

        private void SetFinancialRowsReadOnly()
        {
            // Financial rows are locked only after the order has an OrderConfirmed date.
            if (dtOrders.Rows[0] == null )
                return;

            var orderConfirmed = dtOrders.Rows[0].Field<DateTime?>("OrderConfirmed");
            if(!orderConfirmed.HasValue)
                return;

            foreach (GridViewRowInfo row in gwOrder.Rows)
            {
                // Rows whose ProductID is not an int are skipped.
                int? productId = row.Cells["ProductID"].Value as int?;
                if (!productId.HasValue)
                    continue;

                // Every cell of a row whose product is in FinancialProducts becomes read-only.
                // Nothing here sets any cell back to editable.
                if(FinancialProducts.Contains(productId.Value))
                {
                    foreach (GridViewCellInfo cell in row.Cells)
                    {
                        cell.ReadOnly = true;
                    }
                }
            }
        }

        private void SetQuantityReadOnly()
        {
            foreach (GridViewRowInfo row in gwOrder.Rows)
            {
                // Grid rows with no bound data row are skipped.
                if (row.DataBoundItem == null)
                {
                    continue;
                }

                DataRow dataRow = ((DataRowView)row.DataBoundItem).Row;

                if (dataRow == null) 
                    continue;
                
                // Quantity is locked once DeliveryNotePrinted is greater than zero, and this
                // method never unlocks it.
                if (Helper.GetInt(dataRow, "DeliveryNotePrinted") > 0)
                {
                    row.Cells["Quantity"].ReadOnly = true;
                }

            }
        }

        /// <summary>
        /// Fixar ett obekräftat Opstartpaket med ORder Tasks
        /// </summary>
        private void HandleOrderTask()
        {
            // Contract orders get no porting tasks. Otherwise tasks are created only when an order
            // line has ProductID 110. In that case the step 999 tasks for the logged-in operator
            // are loaded, and each one is routed to a date column.
            if (isContract)
                return; 

            bool orderstartpacketExist = IsOpstartPakkeExist();
            if (!orderstartpacketExist)
            {
                return;
            }
            string sql = "select pgt.ID ,pgt.ProductGroupID ,pgt.[Description], pg.Name  from productgrouptasks as pgt with (nolock)  ";
            sql += " left join Productgroups as pg on pg.id = pgt.productgroupid where pgt.step = 999 and pgt.WLOperatorId = @WLOperatorId";

            var dt = MDIMain.GetDataTable(sql, "@WLOperatorId", Helper.loginResult.System.WLOperatorId);

            foreach (DataRow row in dt.Rows)
            {
                int ProductGroupTaskId = int.Parse(row["ID"].ToString());
                int ProductGroupId = int.Parse(row["ProductGroupID"].ToString());
                string Comment = row["Description"].ToString();
                string productgroupName = row["Name"].ToString().ToLower();

                // The group name is lowercased before matching. For example, "ADSL 24" contains
                // "adsl" and uses the ADSL column. A name with "mobilportering" uses
                // MobilePorting, "installation" uses Installation, and any other name uses
                // PortingDate.
                if (productgroupName.Contains("adsl"))
                {
                    HandleOrderTask("ADSL", ProductGroupId, ProductGroupTaskId, Comment);
                }
                else if (productgroupName.Contains("mobilportering"))
                {
                    HandleOrderTask("MobilePorting", ProductGroupId, ProductGroupTaskId, Comment);
                }
                else if (productgroupName.Contains("installation") || productgroupName.Contains("installation"))
                {
                    HandleOrderTask("Installation", ProductGroupId, ProductGroupTaskId, Comment);
                }
                else
                {
                    HandleOrderTask("PortingDate", ProductGroupId, ProductGroupTaskId, Comment);
                }
            }
        }

        private bool IsOpstartPakkeExist()
        {
            // Deleted lines are skipped, and the method returns true at the first remaining line
            // with ProductID 110.
            foreach (DataRow dr in ds.Tables["Orderlines"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                if (int.Parse(dr["ProductID"].ToString()) == 110)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Skapar ett OrderTask för portering
        ///  
        /// </summary>
        private void HandleOrderTask(string portingdatecolumn, int productgroupid, int productgrouptaskid, string comment)
        {

            // An order with no date in this column gets no task.
            if (rowOrder.IsNull(portingdatecolumn))
                return;

            var date = (DateTime)rowOrder[portingdatecolumn];
            // The task's action date is 14 days before the porting date, but never earlier than
            // now. Example: a porting date 20 days ahead gives an action date 6 days ahead, and a
            // porting date 5 days ahead gives now.
            var qdate = date.AddDays(-14);
            if (qdate < DateTime.Now)
                qdate = DateTime.Now;

            object phr = DBNull.Value;
            // A newly added row has no Original version, so phr stays DBNull and the date counts
            // as changed. Otherwise a task is touched only when the calendar day differs, and
            // changes to the time alone are ignored.
            if (rowOrder.HasVersion(DataRowVersion.Original))
            {
                phr = rowOrder[portingdatecolumn, DataRowVersion.Original];
            }
            if (phr == DBNull.Value || !IsSameDate((DateTime)phr, (DateTime)rowOrder[portingdatecolumn]))
            {
                // Existing tasks are found by order Id and the porting type mapped from the column
                // name.
                var existingrow = MDIMain.GetDataTable(@"Select * from OrderTasks with (nolock) Where OrderId = @order and PortingType = @porting", "@order", "@porting", rowOrder["Id"], GetPortingType(portingdatecolumn));

                if (existingrow.Rows.Count > 0)
                {
                    // A TaskstatusID of 4 is reported as closed, and the task is not updated.
                    if ((int)existingrow.Rows[0]["TaskstatusID"] == 4)
                    {
                        RadMessageBox.Show("Porting task is already closed : " + Translations.Translation.GetTranslation(comment), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Info);
                        return;
                    }
                    // The row that is imported gets the new ActionDate. It is the last one whose
                    // columns 3 and 4 match the group and the task, and it falls back to row 0.
                    int matchindex = 0;
                    for (int a = 0; a < existingrow.Rows.Count; a++)
                    {

                        // Equals on the boxed ItemArray values matches only when the stored values
                        // are ints equal to the given IDs.
                        bool sameindex = existingrow.Rows[a].ItemArray[4].Equals(productgrouptaskid) && existingrow.Rows[a].ItemArray[3].Equals(productgroupid);


                        if (sameindex)
                        {
                            matchindex = a;
                        }
                    }
                    existingrow.Rows[matchindex]["ActionDate"] = qdate;
                    // ImportRow copies the selected row, with its new ActionDate, into
                    // dtOrderTasks, which OnSave saves later.
                    dtOrderTasks.ImportRow(existingrow.Rows[matchindex]);
                }
                else
                {

                    // A new task starts with TaskstatusID 1, DepartmentID 2, StopNextSteps set and
                    // an empty comment.
                    DataRow Orderrow = dtOrderTasks.NewRow();

                    Orderrow["Company"] = rowOrder["Company"];
                    Orderrow["OrderId"] = rowOrder["Id"];
                    Orderrow["ProductGroupId"] = productgroupid;
                    Orderrow["ProductGroupTaskId"] = productgrouptaskid;

                    Orderrow["ActionDate"] = qdate;
                    Orderrow["Comment"] = "";
                    Orderrow["TaskstatusID"] = 1;
                    Orderrow["DepartmentID"] = 2;
                    Orderrow["StopNextSteps"] = true;
                    Orderrow["PortingType"] = GetPortingType(portingdatecolumn);

                    dtOrderTasks.Rows.Add(Orderrow);
                }
            }
        }

        private bool IsSameDate(DateTime dateTime1, DateTime dateTime2) 
        { 
            // Only the calendar date is compared, so 10:00 and 18:00 on the same day count as the
            // same date.
            return dateTime1.Day == dateTime2.Day && 
                dateTime1.Year == dateTime2.Year && 
                dateTime1.Month == dateTime2.Month;
        }

        private int GetPortingType(string portingdatecolumn)
        {
            // Maps a column name to a porting type from 1 to 4. The name is trimmed but matched
            // case-sensitively, and any unknown name gives 1, the same as PortingDate. The same
            // value is used both to store and to look up tasks, so the two must stay in step.
            switch (portingdatecolumn.Trim())
            {
                case "PortingDate": return 1;
                case "MobilePorting": return 2;
                case "ADSL": return 3;
                case "Installation": return 4;
                default:
                    return 1;

            }
        }
    }
}
