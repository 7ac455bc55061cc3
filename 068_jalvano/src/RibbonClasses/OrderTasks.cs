/*
 * Handles ribbon commands for a grid of order tasks: OnCommand routes trimmed command strings to
 * actions on the selected row, and OnSelectedRowChanged shows or hides commands based on that row,
 * its order and its company. Starting or finishing goes through StartOrFinishTask, which loads the
 * task and its order lines, then either updates the task row in place or, when finishing, asks
 * OrderTasksGenerator for follow-up task rows and saves them in one table. OnSelectedRowChanged
 * sets bMakeAppointment and resourceid, which MakeAppointment and the confirmation before
 * finishing later read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebOrderModel;
using jalvoTra;
using System.Data;
using Telerik.WinControls;
using jalvoTra.RibbonClasses;
using jalvano.OrderTasksGenerators;

namespace jalvano.RibbonClasses
{
    class OrderTasks : RibbonClass
    {
        /// <summary>
        /// Set by OnSelectedRowChanged when the task's product group task has a resource; controls
        /// the MakeAppointment command and the no-appointment prompt.
        /// </summary>
        bool bMakeAppointment = false;
        /// <summary>
        /// Only overwritten when a ResourceID is found, so a row without one keeps the previous
        /// value.
        /// </summary>
        public int resourceid = 0;
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            var order = new Orders();
            // Matching is case-sensitive, so the invoice command must arrive lowercase.
            var CommandName = command.Command.Trim();
            switch (CommandName)
            {
                case "StartTask":
                    this.StartTask();
                    break;
                case "StartFinishTask":
                    // false means the appointment confirmation may be shown.
                    this.StartFinishTask(false);
                    break;
                case "ShowInformation":
                    this.ShowInformation();
                    break;
                case "ShowOrder":
                    this.ShowOrder();
                    break;
                case "MakeAppointment":
                    this.MakeAppointment();
                    break;
                case "ShowNextStep":
                    this.ShowNextStep();
                    break;
                case "invoice":
                    // Reloads the full order and hands its first Orders row to Orders.OnConfirm
                    // with the command's name and text.
                    var ds = MDIMain.GetOrder(RadProgram.ProgramId, (int)SelectedRow["OrderId"], (int)SelectedRow["Company"], true);
                    DataRow dr = ds.Tables["Orders"].Rows[0];
                    order.OnConfirm(command.Name, command.Command, dr);
                    break;
                default:
                    break;
            }
        }

        public override void OnSelectedRowChanged()
        {
            // Start is offered only while no start time is recorded, finish only while no end time
            // is.
            base.SetCommandVisibility("StartTask", SelectedRow.IsNull("StartTime"));
            base.SetCommandVisibility("StartFinishTask", SelectedRow.IsNull("EndTime"));
            base.SetCommandVisibility("ShowNextStep", true);
            // For tasks without a product group, finishing depends on the Warehouse function and
            // next-step is hidden.
            if (Helper.GetInt(SelectedRow, "ProductGroupId") == 0)
            {
                base.SetCommandVisibility("StartFinishTask", Helper.ValidateEmployeeFunction(EmployeeFunctions.Warehouse));
                base.SetCommandVisibility("ShowNextStep", false);
            }
            //Check if we need to make appoitment.
            DataTable dt = MDIMain.GetDataTable(@"SELECT ProductGroupTasks.ResourceID from ProductGroupTasks with (nolock)
                                   inner join OrderTasks with (nolock) on OrderTasks.ProductGroupTaskId =  ProductGroupTasks.Id  and OrderTasks.Id = @Id
                                    ", "@Id", SelectedRow["Id"]);
            // Reset on every row change so a previous row's flag does not carry over.
            bMakeAppointment = false;
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0].IsNull("ResourceID") == false)
                {
                    bMakeAppointment = true;
                    resourceid = (int)dt.Rows[0]["ResourceID"];
                }
            }
            SetCommandVisibility("MakeAppointment", bMakeAppointment);
            //Invoice
            SetCommandVisibility("Invoice", false);
            var ds = MDIMain.GetOrder(RadProgram.ProgramId, (int)SelectedRow["OrderId"], (int)SelectedRow["Company"], true);
            DataRow drOrder = ds.Tables["Orders"].Rows[0];

            DataRow drCompany = Helper.GetCompany((int)SelectedRow["Company"]);
            // Invoice shows for a company with no Closed date, an order with no invoice date and a
            // user with the RestrictedTestCompany1 function.
            if (Helper.GetNullableDate(drCompany, "Closed") == null)
            {
                if (drOrder.IsNull("Invoicedate"))
                {
                    if (Helper.ValidateEmployeeFunction(EmployeeFunctions.RestrictedTestCompany1))
                    {
                        SetCommandVisibility("invoice", true);
                    }
                }
            }


            // Main administrators also see invoice for confirmed, dated orders even when already
            // invoiced; the else branch clears the local red so it does not stay from a previous
            // row.
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.MainAdministrator) && drOrder.IsNull("OrderConfirmed") == false && drOrder.IsNull("Orderdate") == false)
            {
                SetCommandVisibility("invoice", true);

                //Set color.
                if (drOrder.IsNull("Invoicedate") == false)
                    this.buttons["invoice"].ForeColor = System.Drawing.Color.Red;
                else
                    this.buttons["invoice"].ResetValue(Telerik.WinControls.VisualElement.ForeColorProperty, ValueResetFlags.Local);
            }
        }
        private bool IsStartTimeIsSet()
        {
            return SelectedRow.IsNull("StartTime") == false;
        }



        /// <summary>
        /// After confirmation, saves grid edits and finishes with StopNextSteps true: a task whose
        /// own StopNextSteps flag applies is left unsaved, and when the generator finds no next
        /// tasks nothing is saved either.
        /// </summary>
        private void ShowNextStep()
        {
            var result = RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure ?"), Translations.Translation.GetTranslation("Order task"), System.Windows.Forms.MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question);
            if (result != System.Windows.Forms.DialogResult.Yes)
                return;
            var orderTaskId = (int)SelectedRow["Id"];
            base.SaveChanges();
            //Mark task as finished.
            StartOrFinishTask(orderTaskId, true, true);
            RefreshOrClose();
        }


        private void MakeAppointment()
        {



            // Reads the address of the company that owns the order; with no match the table is
            // empty and Rows[0] throws.
            DataTable dt = MDIMain.GetDataTable("select Id, Name, Street, HouseNumber, PostalCode, DistrictName from companies with (nolock)  where Id = (select Company from  Orders with (nolock) where Id = @order)", "@order", SelectedRow["OrderId"]);

            DataRow drException = dt.Rows[0];
            var frm = new frmMakeAppointment();
            // First non-null of fixnet, Mobile, ADSL and Installation, in that order; for example
            // fixnet null and Mobile set gives the Mobile date.
            frm.coalesceDate = SelectedRow.Field<DateTime?>("fixnet") ?? SelectedRow.Field<DateTime?>("Mobile") ?? SelectedRow.Field<DateTime?>("ADSL") ?? SelectedRow.Field<DateTime?>("Installation");
            frm.orderId = (int)SelectedRow["OrderId"];
            frm.company = (int)dt.Rows[0]["Id"];
            frm.description = SelectedRow["Comment"].ToString();
            frm.companyname = drException["Name"].ToString();
            frm.ResourceId = this.resourceid;
            frm.address = string.Format("{0} {1}, {2} {3}", drException["Street"], drException["HouseNumber"], drException["PostalCode"], drException["DistrictName"]);
            // Modal, owned by the MDI child window.
            frm.Owner = base.RadProgram.MdiChild;
            frm.ShowDialog();

        }

        private void ShowOrder()
        {
            Common.OpenOrder((int)SelectedRow["OrderId"]);
        }

        private void ShowInformation()
        {
            var frm = new frmRadTaskDetail() { OrderId = (int)SelectedRow["OrderId"] };
            frm.Program = Helper.GetTaskProgram();
            RadMain.Instance.OpenForm(frm.Program, frm);
        }

        /// <summary>
        /// Finishes the selected task; a task never started is first started and then finished, the
        /// second call only if the first returned true. silent skips the appointment confirmation.
        /// </summary>
        public void StartFinishTask(bool silent)
        {
            if (silent == false)
            {
                if (AreyousurewithoutAppointment(false) == false)
                    return;
            }


            var orderTaskId = (int)SelectedRow["Id"];
            // Start state is read before SaveChanges and decides between the one-call and two-call
            // path.
            bool bIsStartTimeIsSet = IsStartTimeIsSet();

            base.SaveChanges();
            if (bIsStartTimeIsSet == true)
            {
                //Mark task as finished.
                StartOrFinishTask(orderTaskId, true, false);
            }
            else
            {
                //Start task and mark it as finished.
                if (StartOrFinishTask(orderTaskId, false, false) == true)
                {
                    StartOrFinishTask(orderTaskId, true, false);
                }
            }
            RefreshOrClose();
        }

        private void StartTask()
        {
            // An already started task is only refreshed; otherwise edits are saved and the task
            // gets user, start time and status 3.
            if (IsStartTimeIsSet() == true)
            {
                RefreshOrClose();
            }
            else
            {
                var orderTaskId = (int)SelectedRow["Id"];
                base.SaveChanges();
                StartOrFinishTask(orderTaskId, false, false);
                RefreshOrClose();
            }
        }

        /// <summary>
        /// Reloads the task by id and the selected row's order lines, changes the task table and
        /// saves it. Returns false when the task already has status 4, or when StopNextSteps is
        /// asked for on a task whose own flag applies; otherwise true, even when nothing was saved.
        /// </summary>
        public bool StartOrFinishTask(int id, bool endTask, bool StopNextSteps)
        {
            // With no selected row or a null OrderId, 0 is passed as the order id.
            int currentOrderId = (SelectedRow != null && !SelectedRow.IsNull("OrderId")) ? (int)SelectedRow["OrderId"] : 0;

            // Two tables with filters separated by '|'; the array lists parameter names first,
            // then their values in the same order.
            DataSet ds = MDIMain.GetDataset("OrderTasks,Id = @Id|OrderLines,OrderId = @OrderId", new object[] { "@Id", "@OrderId", id, currentOrderId });


            DataTable dt = ds.Tables["OrderTasks"];
            DataRow dr = dt.Rows[0];


            if (!dr.IsNull("TaskstatusID") && (int)dr["TaskstatusID"] == 4)
            {
                //Already completed.
                return false;
            }

            bool bOK = true;
            bool onlyOneProductInOrderedLine = ds.Tables["OrderLines"].Rows.Count == 1;


            // The task's own StopNextSteps flag is handled in place only when the order has more
            // than one order line; for example flag set with 3 lines gives true, with 1 line
            // false.
            bool bEverlastCurrentTask = (!dr.IsNull("StopNextSteps") && (bool)dr["StopNextSteps"] && !onlyOneProductInOrderedLine);
            if (bEverlastCurrentTask)
            {
                if (StopNextSteps)
                {
                    //Exit no new tasks.
                    return false;
                }

                // Finishing in place records the user, fills a missing start time, sets the end
                // time and status 4, and generates no follow-up tasks.
                if (endTask)
                {
                    dr["EmployeeID"] = Helper.loginResult.UserLogin.ID;
                    if (dr.IsNull("Starttime"))
                        dr["Starttime"] = DateTime.Now;
                    dr["EndTime"] = DateTime.Now;
                    dr["TaskstatusID"] = 4; //All steps are finished.
                }
                else
                {
                    dr["EmployeeID"] = Helper.loginResult.UserLogin.ID;
                    dr["Starttime"] = DateTime.Now;
                    dr["TaskstatusID"] = 3;
                }
            }
            else if (endTask)
            {
                // GetNextTasks replaces dt with all tasks of the order, so the save writes those
                // rows plus the generated ones.
                List<DataRow> newRows = GetNextTasks(id, StopNextSteps, ref dt, dr);
                dt = FillGeneratedOrderTaskToOrderTasksDataTable(newRows, dt, dr);
                // A null list skips the save; an empty list still saves dt.
                bOK = (newRows != null); //Only save when rows are found.

                //if we should progress with more next steps but found no more - exit.
                if (StopNextSteps && (newRows == null || newRows.Count == 0))
                {
                    return true;
                }
            }
            else
            {
                // Starting records the user, start time and status 3.
                dr["EmployeeID"] = Helper.loginResult.UserLogin.ID;
                dr["Starttime"] = DateTime.Now;
                dr["TaskstatusID"] = 3;
            }

            if (bOK)
            {
                MDIMain.SaveDataTable(dt);
            }

            return true;
        }
        /// <summary>
        /// Stamps each generated row with the selected task's order and company and appends it; a
        /// null list returns the table unchanged. Rows.Add throws for a row that already belongs to
        /// another DataTable.
        /// </summary>
        public static DataTable FillGeneratedOrderTaskToOrderTasksDataTable(List<DataRow> newrows, DataTable dtOrderTasks, DataRow selectedOrderTask)
        {
            if (newrows == null)
                return dtOrderTasks;

            foreach (DataRow dr in newrows)
            {
                dr["OrderId"] = (int)selectedOrderTask["OrderId"];
                dr["Company"] = (int)selectedOrderTask["Company"];
                dtOrderTasks.Rows.Add(dr);
            }
            return dtOrderTasks;
        }
        /// <summary>
        /// Loads every task of the order into dt through ref, selects the order lines whose product
        /// group has a ProductGroupTasks entry for the logged-in system's WL operator, reads the
        /// order type, then asks OrderTasksGenerator for the tasks that follow task id.
        /// </summary>
        private List<DataRow> GetNextTasks(int id, bool StopNextSteps, ref DataTable dt, DataRow row)
        {
            dt = MDIMain.GetDataTable("select * from ordertasks with (nolock)  where OrderId = @OrderId", "@OrderId", row["OrderId"]);


            var strGetNextSteps = "select * from OrderLines with(nolock) where orderId = @OrderId";

            strGetNextSteps += " and ProductId in (Select Id from Products with(nolock)  Where ProductGroupID in";

            strGetNextSteps += " (Select ProductGroupId from ProductGroupTasks with(nolock) Where WlOperatorId = @WlOperatorId))";

            var dtOrderLines = MDIMain.GetDataTable(strGetNextSteps, "@OrderId", "@WlOperatorId", row["OrderId"], Helper.loginResult.System.WLOperatorId);
            // ISNULL turns a missing order type into 0 before the int cast.
            var orderTypeId = MDIMain.ExecuteScalar("SELECT ISNULL(OrderTypeId,0) FROM Orders WITH (NOLOCK) WHERE ID = @OrderId", "@OrderId", (int)row["OrderId"]);
            OrderTasksGenerator orderTasksGenerator = new OrderTasksGenerator(new OrderTasksParameters(dtOrderLines, (int)orderTypeId, null));
            List<DataRow> newrows = orderTasksGenerator.GetNextOrderTasks(StopNextSteps, dtOrderLines, dt, id, false);

            return newrows;
        }
        /// <summary>
        /// When the row needs an appointment and none exists for this order and resourceid, asks
        /// the user and returns that answer without the general question. Otherwise asks "Are you
        /// sure ?" only when askAreYouSure is true, else returns true.
        /// </summary>
        private bool AreyousurewithoutAppointment(bool askAreYouSure)
        {
            if (this.bMakeAppointment == true)
            {
                var dataAppointment = MDIMain.GetDataTable(@"select a.Id from Appointments a with (nolock) 
                                              inner join AppointmentsResources r on r.AppointmentID = a.Id and r.ResourceID = @resource
                                              where a.Orderid = @orderid ", "@resource", "@orderid", resourceid, (int)SelectedRow["OrderId"]);
                if (dataAppointment.Rows.Count == 0)
                {
                    // Button2 is the default, so pressing Enter answers No and keeps the task
                    // open.
                    if (RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure to close the task without making an appointment ?"), this.RadProgram.MdiChild.Text, System.Windows.Forms.MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                    {
                        return false;
                    }
                    return true;
                }
            }
            if (askAreYouSure)
            {
                var result = RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure ?"), Translations.Translation.GetTranslation("Order task"), System.Windows.Forms.MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question);

                return result == System.Windows.Forms.DialogResult.Yes;

            }
            return true;
        }
    }
}
