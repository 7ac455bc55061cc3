/*
 * Static helpers that open task, lead and order windows in the main MDI window by id, or start a
 * new order after the user picks an order type. When called from another thread, each opener
 * re-posts itself to the UI thread with BeginInvoke. It then checks with a SQL query that the
 * record belongs to the logged-in operator's WLOperatorId, and shows a translated not-found
 * message if it does not. Setup should run before OpenTask so the registry and program handlers
 * are resolved from the container. A single DurationConverter is created lazily and shared.
 */
using jalvoTra.Helpers;
using jalvoTra;
using elbeLix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using WebOrderModel;
using Application = System.Windows.Forms.Application;
using Autofac;
using jalvoTra.Interfaces;

namespace jalvano
{
    class Common
    {
        private static IOpenProgramHandler programHandler;
        private static DependencyInjection.IRegistryHandler registryHandler;
        /// <summary>
        /// Resolves each handler only while its field is still null, so repeat calls keep the
        /// existing instances and change nothing.
        /// </summary>
        public static void Setup()
        {
            if (registryHandler == null)
            {
                registryHandler = jalvoTra.IOC.diContainer.Resolve<DependencyInjection.IRegistryHandler>();
            }
            if (programHandler == null)
            {
                programHandler = jalvoTra.IOC.diContainer.Resolve<IOpenProgramHandler>();
            }
        }
        static DurationConverter durationConverter;
        /// <summary>
        /// Creates the converter on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static DurationConverter GetConverter()
        {
            if (durationConverter == null)
                durationConverter = new DurationConverter();
            return durationConverter;
        }

        /// <summary>
        /// Returns at once for ids of zero or below. The method is async void, so callers cannot
        /// await it.
        /// </summary>
        public static async void OpenTask(int taskid)
        {
            if (taskid <= 0)
                return;

            Form mdi = RadMain.Instance;
            if (mdi.InvokeRequired)
            {
                // Off the UI thread, this re-queues the same call on the main form's thread and
                // returns; that second call then takes the else branch and does the work.
                mdi.BeginInvoke(new Action<int>(OpenTask), new object[] { taskid });
            }
            else
            {

                // With no registry handler, or a value that does not parse as a bool, the classic
                // form below is used; only a parsed true switches to the handler's task detail
                // view.
                string useNewTaskValue = registryHandler?.GetValue("UseNewTasks", "false") ?? "false";
                if (bool.TryParse(useNewTaskValue, out bool useNewTask) && useNewTask)
                {
                    await programHandler.OpenTaskDetail(taskid);
                    return;
                }
                MyjalvoTraSystem program = Helper.GetProgram("frmradtaskdetail");

                // The join on companies limits the match to tasks whose company belongs to the
                // current operator, so a task id from another operator returns no row and leads to
                // the not-found message.
                DataTable dt = MDIMain.GetDataTable("select t.company from tasks t with (nolock) " +
                    " inner join companies c with (nolock) on c.Id = t.company and c.WlOperatorId = @WLOperatorID" +
                    " where t.Id = @TaskID", "@WLOperatorID", Helper.loginResult.System.WLOperatorId, "@TaskID", taskid);

                if (dt.Rows.Count > 0)
                {
                    // The task's company id is passed on before the form is created and opened.
                    Helper.CheckCompanyExist((int)dt.Rows[0]["company"]);

                    frmRadTaskDetail frmTaskDetails = new frmRadTaskDetail();
                    frmTaskDetails.SelectedRowId = taskid;
                    frmTaskDetails.Program = program;
                    RadMain.Instance.OpenForm(program, frmTaskDetails);

                    // The new form is brought forward explicitly only when the main window is
                    // minimized.
                    if (RadMain.Instance.WindowState == FormWindowState.Minimized)
                    {
                        Helper.MakeActiveWindow(frmTaskDetails);
                    }
                }
                else
                {
                    // Skipped while a message box is already visible, so repeated calls do not
                    // stack error dialogs.
                    if (!RadMessageBox.Instance.Visible)
                        RadMessageBox.Show(Translations.Translation.GetTranslation("Task not found"), Translations.Translation.GetTranslation("Task") + $": {taskid}", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }

        }

        /// <summary>
        /// Opens the leads program filtered by the lead id rather than a detail form, after
        /// checking that the lead belongs to the current operator.
        /// </summary>
        public static void OpenLead(int leadid)
        {
            if (leadid <= 0)
                return;

            Form mdi = RadMain.Instance;
            if (mdi.InvokeRequired)
            {
                mdi.BeginInvoke(new Action<int>(OpenLead), new object[] { leadid });
            }
            else
            {
                // Leads carry WlOperatorId directly, so no join is needed to restrict the match to
                // the current operator.
                string leadsql = "select ID from Leads with (nolock) where WlOperatorId = @WLOperatorID " +
                    "AND ID = @LeadID";

                DataTable dt = MDIMain.GetDataTable(leadsql, "@WLOperatorID", Helper.loginResult.System.WLOperatorId, "@LeadID", leadid);

                if (dt.Rows.Count > 0)
                {
                    MyjalvoTraSystem leadProgram = Helper.GetProgramByID(250);

                    // This must be checked before OpenProgram below, because after that call the
                    // program is open in any case and the check could no longer tell whether it
                    // was open beforehand.
                    bool lead_is_already_open = (from f in RadMain.Instance.hOpenPrograms
                                                 where f.program.ID == leadProgram.ID
                                                 select f).FirstOrDefault() != null;

                    // Opens or switches to the leads program and sets the lead id as the search
                    // text; for example, lead 42 searches for "42".
                    RadMain.Instance.OpenProgram(leadProgram.MenuName);
                    RadMain.Instance.SearchText = leadid.ToString();
                    Rad3Program rad3program = RadMain.Instance.Currentprogram;
                    rad3program.Search = leadid.ToString();

                    // Shows the ID column, if the grid has one, so the searched id is visible,
                    // then refreshes the child form to apply the search.
                    Action action = () =>
                    {
                        if (rad3program != null && rad3program.MdiChild != null)
                        {
                            if (rad3program.MdiChild.RadGrid != null)
                            {
                                if (rad3program.MdiChild.RadGrid.Columns.Contains("ID"))
                                {
                                    rad3program.MdiChild.RadGrid.Columns["ID"].IsVisible = true;
                                }
                            }
                            rad3program.MdiChild.OnRefresh();
                        }
                    };
                    // A program that was already open runs the action now; a newly opened one
                    // keeps it in OnRadTableEditLoaded so it can run later instead.
                    if (lead_is_already_open)
                    {
                        action();
                    }
                    else
                    {
                        rad3program.OnRadTableEditLoaded = action;
                    }
                }
                else if (!RadMessageBox.Instance.Visible)
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Lead not found"), Translations.Translation.GetTranslation("Lead") + $": {leadid}", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        /// <summary>
        /// Follows the same flow as the classic path of OpenTask, but for orders: an
        /// operator-scoped lookup, then an RFrmOrder opened on the found id.
        /// </summary>
        public static void OpenOrder(int orderid)
        {
            if (orderid <= 0)
                return;

            Form mdi = RadMain.Instance;
            if (mdi.InvokeRequired)
            {
                mdi.BeginInvoke(new Action<int>(OpenOrder), new object[] { orderid });
            }
            else
            {
                MyjalvoTraSystem program = Helper.GetProgram("rfrmorder");

                DataTable dt = MDIMain.GetDataTable("select o.company from orders o with (nolock) " +
                    " inner join companies c with (nolock) on c.Id = o.company and c.WlOperatorId = @WLOperatorID" +
                    " where o.Id = @OrderID", "@WLOperatorID", Helper.loginResult.System.WLOperatorId, "@OrderID", orderid);

                if (dt.Rows.Count > 0)
                {
                    Helper.CheckCompanyExist((int)dt.Rows[0]["company"]);

                    mdiChild frmOrder = new RFrmOrder();
                    frmOrder.SelectedRowId = orderid;
                    frmOrder.Program = program;

                    if (RadMain.Instance == null)
                    {
                        frmOrder.MdiParent = mdi;
                        frmOrder.Show();
                    }
                    else
                    {
                        RadMain.Instance.OpenForm(program, frmOrder);
                    }

                    if (RadMain.Instance.WindowState == FormWindowState.Minimized)
                    {
                        Helper.MakeActiveWindow(frmOrder);
                    }
                }
                else
                {
                    if (!RadMessageBox.Instance.Visible)
                        RadMessageBox.Show(Translations.Translation.GetTranslation("Order not found"), Translations.Translation.GetTranslation("Order") + $": {orderid}", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }

        }

        /// <summary>
        /// Has no id check; the list of contract ids is handed unchanged to the new order form.
        /// </summary>
        public static void OpenNewOrder(List<int> redeemContracts)
        {
            Form mdi = RadMain.Instance;
            if (mdi.InvokeRequired)
            {
                mdi.BeginInvoke(new Action<List<int>>(OpenNewOrder), new object[] { redeemContracts });
            }
            else
            {
                // The current operator's order types, sorted by name, fill the choice dialog.
                DataTable dt = MDIMain.GetDataTable("SELECT * FROM [OrderTypes] WITH (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", "@WLOperatorID", Helper.loginResult.System.WLOperatorId);

                frmChooseOrderType chooseOrderType = new frmChooseOrderType
                {
                    Owner = RadMain.Instance,
                    dtOrderTypes = dt
                };
                // Any result other than OK, such as closing the dialog, ends the method without
                // opening an order.
                if (chooseOrderType.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                MyjalvoTraSystem program = Helper.GetProgram("rfrmorder");

                // The order form is built from the contracts and the order type that the dialog
                // stored in selectedvalue.
                mdiChild frmOrder = new RFrmOrder(redeemContracts, chooseOrderType.selectedvalue);
                frmOrder.Program = program;
                if (RadMain.Instance == null)
                {
                    frmOrder.MdiParent = mdi;
                    frmOrder.Show();
                }
                else
                {
                    RadMain.Instance.OpenForm(program, frmOrder);
                }

                if (RadMain.Instance.WindowState == FormWindowState.Minimized)
                {
                    Helper.MakeActiveWindow(frmOrder);
                }
            }
        }
    }
}
