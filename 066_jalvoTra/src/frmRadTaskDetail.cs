using BackendService.WCF.DataService.Contracts;
using Communicator.Services.DTO;
using DependencyInjection;
using IdentityService.DTO;
using elbeLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.WinControls.UI;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Message = System.Windows.Forms.Message;
using Autofac;
using System.Threading.Tasks;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using WebOrderModel;
using Newtonsoft.Json;
using jalvoTra.Classes;
using jalvoTra.Emails;
using jalvoTra.TFS_API;
using ApiClients.TFSSyncAPI;
using DocumentHelper.DevEx;
using jalvoTra.Properties;
using jalvoTra.ReleaseNotes;
using jalvoTra.TextBoxLayoutSerializer;
using Microsoft.Extensions.Configuration;
using ApiClients.ReleaseNotesAPI;
using Newtonsoft.Json.Linq;
using Console = System.Console;
using WebOrderModel.WCFServiceClasses;
using BackendService.WCF.Client;
using Serilog;

namespace jalvoTra
{
    /// <summary>
    /// Represent the UI of the task. A task has a description and can be followed up by a list of comment entries. 
    /// </summary>
    public partial class frmRadTaskDetail : mdiChild, ISupportLayoutSerialize
    {
        DataSet ds;
        DataTable dtTaskAccessLogs;
        TaskDetailLayout taskDetailLayout;
        readonly DependencyInjection.IRegistryHandler registryHandler;
        readonly ITaskWebAPI taskService;
        readonly ITFSTaskService tfsTaskService;
        readonly ITFSProjectService projectService;
        private readonly string description;
        private List<string> operatoremailadresses;
        /// <summary>
        /// Defines the order from where the task is created
        /// </summary>
        public int OrderId;
        static DataTable dtTaskSetups;
        private bool isDataThreadFinished = false;
        /// <summary>
        /// In some cases, it could be useful to open a task without changing to the task company if the logged in user has access to multiple task areas.
        /// </summary>
        public bool ChangeCompany = true;
        int? tfsId = null;
        Font descriptionDefaultFont = null;
        public frmRadTaskDetail()
        {
            InitializeComponent();
            Load += frmTaskDetail_Load;
            if (IsDesignMode)
            {
                FrmRadTaskDetailInit();
            }
            registryHandler = IOC.diContainer.Resolve<IRegistryHandler>();
            tfsTaskService = IOC.diContainer.Resolve<ITFSTaskService>();
            projectService = IOC.diContainer.Resolve<ITFSProjectService>();
            taskService = new TaskWebAPI(Debugger.IsAttached);
        }

        public frmRadTaskDetail(string description, Font descriptionDefaultFont = null):this()
        {
            this.description = description;
            this.descriptionDefaultFont = descriptionDefaultFont;
            HasChanges = true;
        }
        private void FrmRadTaskDetailInit()
        {
            this.AutoRefreshParentOnClose = false;
            btnTFS.Click += BtnTFS_Click;
            btnReleaseNote.Click += BtnReleaseNotes_Click;
            radGridView1.DefaultValuesNeeded += radGridView1_DefaultValuesNeeded;
            uAddDepartmentDefaultText1.btnInsertText1.Click += btnInsertText1_Click;
            ThemeResolutionService.ApplicationThemeChanged += ThemeResolutionService_ApplicationThemeChanged;
        }
        /// <summary>
        /// Clear the reminder date, which also clears the content in the sql server.
        /// </summary>
        public void ClearReminder()
        {
            chkRemainder.Checked = false;
            dtpDate.NullableValue = null;
            dtpTime.NullableValue = null;
            var taskTable = ds.Tables["Tasks"];
            if (taskTable.Rows.Count > 0)
            {
                taskTable.Rows[0]["ReminderDate"] = DBNull.Value;
            }
        }
        private async void BtnTFS_Click(object sender, EventArgs e)
        {
            // A task already linked to TFS opens its work item in the browser instead of creating
            // another one.
            if (tfsId.HasValue)
            {
                Process.Start("https://tfs.example/DefaultCollection/zalmenix%20-%20root/_workitems/edit/" + tfsId.Value.ToString());
                return;
            }
            // The task is saved first, so the TFS dialog gets a real task Id. The new TFS Id is
            // then stored in TFSTaskID and saved again.
            UpdateData();
            SaveData();
            BindData(false);
            HasChanges = false;
            FrmTFSTask frmTFS = new(SelectedRowId, tfsTaskService, projectService);
            var dialogresult = frmTFS.ShowDialog();
            if (dialogresult == DialogResult.OK)
            {
                int result = frmTFS.NewTaskID;
                HasChanges = false;
                await EnableTFSWebClick(result);
                SelectedRow["TFSTaskID"] = result;
                SaveData();
                BindData(false);
            }
        }

        private async Task CheckTaskInTFS()
        {
            try
            {
                isTFSTask = await tfsTaskService.CheckTaskIdIfLinkedToTFSbyWL(SelectedRowId, Helper.WLOperatorID);
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_TFSSync))
            {
                if (SelectedRowId == -1)
                {
                    EnableTFSApi();
                }
                else if (!isTFSTask)
                {
                    EnableTFSApi();
                }
                else if (!IsDisposed)
                {
                    await EnableTFSWebClick();
                }


            }
            }
            catch (Exception) when (!Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_TFSSync))
            {
            }
        }

        private void EnableTFSApi()
        {
            btnTFS.Visible = true;
        }

        private void EnableReleaseNotes()
        {
            if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_ReleaseNotes_Edit)) return;
            btnReleaseNote.Visible = true;
        }

        private async Task EnableTFSWebClick(int? tfsTaskID = null)
        {
            if (!tfsTaskID.HasValue)
            {
                 tfsTaskID = await tfsTaskService.GetTFSIdByTaskId(SelectedRowId, Helper.WLOperatorID);
            }

                btnTFS.Visible = true;
                btnTFS.Enabled = true;
                btnTFS.Text = $"TFS-ID: {tfsTaskID}";
                tfsId = tfsTaskID;
        }

        private void BtnReleaseNotes_Click(object sender, EventArgs e)
        {
            UpdateData();
            SaveData();
            BindData(false);
            HasChanges = false;
            // A release note needs at least one comment. An empty task first gets one through the
            // editor.
            if (ds.Tables["TaskItems"].Rows.Count == 0)
            {
                AddNewMailOrReply(true, null, null);
            }

            IReleaseNotesClient client = IOC.diContainer.Resolve<IReleaseNotesClient>();
            FrmReleaseNoteTask tsk = new(SelectedRowId, ds.Tables["TaskItems"].Rows, client);
            var result = tsk.ShowDialog();
            if (result == DialogResult.OK)
            {
                DataTable dt = radGridView1.DataSource as DataTable;
                DataRow rw = dt?.NewRow();
                // The text is Danish and is saved as it is. Other code may search for it, so keep
                // it the same.
                rw["Comment"] =
                    "Release note er blevet tilføjet til version: " + tsk.ReleaseNote.ProgramVersion + " " + Environment.NewLine +
                    tsk.ReleaseNote.Description;
                rw["Created"] = DateTime.Now;
                dt.Rows.Add(rw);
                radGridView1.BindingContext[radGridView1.DataSource, radGridView1.DataMember].EndCurrentEdit();
                SaveData();
                BindData(false);
                HasChanges = false;
            }
        }

        private void ThemeResolutionService_ApplicationThemeChanged(object sender, ThemeChangedEventArgs args)
        {
            if(radGridView1.TableElement!=null)radGridView1.TableElement.AlternatingRowColor =System.Drawing.ColorTranslator.FromHtml(ThemeColor(args.ThemeName));
        }

        private string ThemeColor(string ThemeName)
        {
            // Unknown theme names fall back to the Default colour.
            string result = "#F1F1F1";
            switch (ThemeName)
            {
                case "Default":
                    result = "#F1F1F1";
                    break;
                case "Aqua":
                    result = "#dfc7c7";
                    break;
                case "Breeze":
                    result = "#d9d9d9";
                    break;
                case "Desert":
                    result = "#f6f6ed";
                    break;
                case "HighContrastBlack":
                    result = "#616161";
                    break;
                case "Office2007Black":
                    result = "#e3e5eb";
                    break;
                case "Office2007Silver":
                    result = "#F1F1F1";
                    break;
                case "Office2010Black":
                    result = "#e1e1e1";
                    break;
                case "Office2010Blue":
                    result = "#f4ebce";
                    break;
                case "Office2010Silver":
                    result = "#e2e6ea";
                    break;
                case "Office2013Dark":
                    result = "#d7e6f1";
                    break;
                case "Office2013Light":
                    result = "#dedede";
                    break;
                case "TelerikMetro":
                    result = "#e6e6e6";
                    break;
                case "TelerikMetroBlue":
                    result = "#e6e6e6";
                    break;
                case "VisualStudio2012Dark":
                    result = "#3f3f46";
                    break;
                case "VisualStudio2012Light":
                    result = "#e6e6e6";
                    break;
                case "Windows7":
                    result = "#e6e6e6";
                    break;
                case "Windows8":
                    result = "#e6e6e6";
                    break;
                default:
                    break;
            }
            return result;
        }

        private void radGridView1_DefaultValuesNeeded(object sender, GridViewRowEventArgs e)
        {
            e.Row.Cells["Created"].Value = DateTime.Now;
        }

        public int CompanyId { get; set; }

        async void frmTaskDetail_Load(object sender, EventArgs e)
        {
            try
            {
                // Name and note stay disabled while data loads, so nothing is typed into a form
                // that will be overwritten. finally turns them back on even if loading fails.
                EnableControls(false);
                defaultcompany = Helper.company.Id;
                dtpDate.Value = DateTime.Now;
                dtpTime.Value = DateTime.Now;
                // Event handlers are attached only after the data has loaded, so the first bind
                // does not mark the form as changed.
                await StartDataThread();
                if (!IsDesignMode)
                {
                    FrmRadTaskDetailInit();
                    MdiChildLoad();
                }

                txtDescription.TextChanged += txtDescription_TextChanged;

                radGridView1.OnWebCellClicked += radGridView1_OnWebCellClicked;
                radGridView1.OnKeyDownClicked += radGridView1_OnKeyDownClicked;
                radGridView1.HyperlinkClicked += radGridView1_HyperlinkClicked;
                radGridView1.EnableAlternatingRowColor = true;
                ThemeResolutionService_ApplicationThemeChanged(null,
                    new ThemeChangedEventArgs(ThemeResolutionService.ApplicationThemeName));
                SupportFilesDrop = true;
                ActiveControl = txtName as Control;
                // These static lists belong to the edit box, so leftovers from a previously opened
                // task are cleared.
                frmEditBox.taskInformationDetails?.Clear();
                frmEditBox.parentComments?.Clear();

                if (SelectedRowId > 0)
                {
                    UpdateTaskAccessLogs(SelectedRowId, Helper.loginResult.UserLogin.ID);
                }
            }
            catch (Exception exception)
            {
                Logger.Log.Error(exception, "Error in frmTaskDetail_Load");
            }
            finally
            {
                EnableControls(true);
            }
        }

        private void UpdateTaskAccessLogs(int taskId, int employeeId)
        {
            var dr = dtTaskAccessLogs.NewRow();
            dr["TaskId"] = taskId;
            dr["TaskSource"] = this.Program.MenuName;
            dr["AccessTime"] = DateTime.Now;
            dr["UserId"] = employeeId;
            dtTaskAccessLogs.Rows.Add(dr);
            dtTaskAccessLogs = MDIMain.SaveDataTable(dtTaskAccessLogs, this.Program.ID);
        }

        private void btnInsertText1_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(uAddDepartmentDefaultText1.SelectedDefaultText))
                {
                    return;
                }

                // An editor that holds only formatting counts as empty, so the template replaces
                // it instead of being added after it.
                string currentDescription = string.IsNullOrWhiteSpace(txtDescription.GetPlainText()) ? "" : txtDescription.HtmlValue;

                var descriptionHasValue = !string.IsNullOrWhiteSpace(currentDescription);
                var newContent = string.Empty;
                currentDescription += "<br/>";
                if (descriptionHasValue)
                {
                    // Yes replaces the description, No adds the template after a line break, and
                    // Cancel keeps the current text.
                    var dialogResult = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Overide existing taskdescription?"), Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question, MessageBoxDefaultButton.Button2);

                    if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        newContent = uAddDepartmentDefaultText1.SelectedDefaultText;
                    }
                    else if (dialogResult == System.Windows.Forms.DialogResult.No)
                    {
                        newContent = $"{currentDescription}{uAddDepartmentDefaultText1.SelectedDefaultText}";
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    newContent = uAddDepartmentDefaultText1.SelectedDefaultText;
                }
                // Placeholders are filled with values from the current login and company when the
                // template is inserted.
                newContent = newContent.ReplaceTagsToContent("<%PROGRAM_VERSION%>", RadMain.GetRunningVersionStr());
                newContent = newContent.ReplaceTagsToContent("<%WINDOWS_VERSION%>", Helper.GetWindowsBuild());
                newContent = newContent.ReplaceTagsToContent("<%WHITELABEL_NAME%>", Helper.loginResult.System.Name);
                newContent = newContent.ReplaceTagsToContent("<%WHITELABEL_ID%>", Helper.loginResult.System.Id.ToString());
                newContent = newContent.ReplaceTagsToContent("<%EMPLOYEE_EMAIL%>", Helper.loginResult.UserLogin.EmailAddress);
                newContent = newContent.ReplaceTagsToContent("<%EMPLOYEE_ID%>", Helper.loginResult.UserLogin.ID.ToString());

                string companyname = Helper.GetCompanyName(Helper.CurrentCompany);

                newContent = newContent.ReplaceTagsToContent("<%COMPANY_NAME%>", companyname);
                newContent = newContent.ReplaceTagsToContent("<%COMPANY_ID%>", Helper.CurrentCompany.ToString());

                txtDescription.SetValue(newContent);

                if (string.IsNullOrWhiteSpace(currentDescription))
                {
                    txtDescription.ScrollToStart();
                    txtDescription.InsertLineBreak();
                }
            }
            catch
            {
                // nothing to do here
            }
        }

        private void radGridView1_HyperlinkClicked(int rowIndex)
        {
            var taskItemsId = (int)radGridView1.Rows[rowIndex].Cells["Id"].Value;
            // The grid may hold a shortened comment. Clicking a link loads the full text from the
            // database. The Id comes from an integer column.
            var loadedValues = MDIMain.GetDataTable($"select Comment from  [TaskItems] with(nolock) where id = {taskItemsId}");
            if (loadedValues.Rows.Count > 0)
            {
                radGridView1.Rows[rowIndex].Cells["Comment"].Value = loadedValues.Rows[0]["Comment"].ToString();
            }
        }

        async Task StartDataThread()
        {
            await Task.Run(() =>
            {
                try
                {
                    // When the form is opened from an order, the task Id and company come from
                    // that order. Without a linked task, Id -1 loads empty tables and a new task
                    // is created.
                    if (OrderId > 0)
                    {
                        DataTable dtTemp = MDIMain.GetDataTable("select TaskId, Company from Orders with (nolock) Where Id = " + OrderId);
                        SelectedRowId = -1;
                        if (dtTemp.Rows.Count > 0)
                        {
                            defaultcompany = (int)dtTemp.Rows[0]["Company"];
                            if (!dtTemp.Rows[0].IsNull("TaskId")) { SelectedRowId = (int)dtTemp.Rows[0]["TaskId"]; }
                        }
                    }

                    string SQL_Task_Items = @"SELECT TaskStatus.Name RequestTaskStatus, Tinfo.EmailFrom EmailFrom, Titem.[ID],Titem.[TaskID], Titem.[Comment],
                                        Titem.[MailNo],Titem.[SentTo],Titem.[EmailTo],Titem.[RequestTaskId], Titem.CommentText, Titem.[Created],Titem.[CreatedUser],Titem.[Lastedit],Titem.[LasteditUser] from TaskItems Titem with (nolock) 
                                        left join TaskItemEmailInformation Tinfo on Tinfo.TaskItemID = Titem.ID
                                        left join Tasks on Tasks.Id =  Titem.RequestTaskId  
                                        left join TaskStatus on TaskStatus.Id = Tasks.StatusID where TaskId=@Id";

                    string SQL_Tasks = @"SELECT t.* , Cast ((SELECT count(*) FROM TaskFollowers WITH (NOLOCK) WHERE TaskId = t.Id and EmployeeId = @EmployeeID 
                                   )  as bit) FollowTask  FROM Tasks t WITH (NOLOCK) WHERE Id = @Id";

                    List<string> SQL_TablesNames = new List<string>() { "Tasks", "TaskItems", "TaskFollowers" };

                    List<string> SQL_Commands = new List<string>() { SQL_Tasks, SQL_Task_Items, "SELECT * FROM TaskFollowers WITH (NOLOCK) WHERE TaskId=@Id " };
                    // This is cached in a static field for the whole process, so changes to a
                    // user's task setup are only seen after a restart. The query returns a row as
                    // long as the operator has at least one task group.
                    dtTaskSetups ??= MDIMain.GetDataTable(@"select 
                                                          isnull(y.TaskGroupID, isnull( g.ID,0)) DefaultTaskGroupId,
                                                          isnull(Y.ID,0) AS ID,Y.EmployeeID,Y.TaskGroupID,Y.NoTaskEmail,Y.SenderForTask,Y.AutoCloseOnSave
                                                          from  (SELECT TOP 1 ID FROM [PBXdata].[dbo].[TaskGroups] WITH(NOLOCK) WHERE [WLOperatorID] = @WLOperatorID ORDER BY ID ASC) G 
                                                          left join [PBXdata].[dbo].TaskSetups Y WITH(NOLOCK)  ON Y.EmployeeId = @EmployeeID", "@EmployeeID", "@WLOperatorID", Helper.loginResult.UserLogin.ID, Helper.loginResult.System.WLOperatorId); // Gets the default task setup if nothing exists for the user

                    ds = MDIMain.GetDataset(SQL_TablesNames.ToArray(),
                        SQL_Commands.ToArray(),
                        new object[] {
                            "@Id",
                            "@EmployeeID",
                            "@loginusercompany",
                            SelectedRowId,
                            Helper.loginResult.UserLogin.ID,
                            Helper.loginResult.UserLogin.Company
                        }
                    );
                    // The condition 1=2 returns no rows, only the table shape, so access log rows
                    // can be added later.
                    dtTaskAccessLogs = MDIMain.GetDataTable("SELECT * FROM TaskAccessLogs WHERE 1=2");
                }
                catch (Exception exception)
                {
                    int taskId = SelectedRowId;
                    int login = Helper.loginResult.UserLogin.ID;
                    int company = Helper.loginResult.UserLogin.Company;
                    Logger.Log.Error(exception, "An error occured while getting the dataset for the task with id {taskId} by employee {employeeId} from company {companyId}", taskId, login, company);
                    throw;
                }
            });

            try
            {
                // Process data after DataSetFetched is done.
                await AfterDataFetched();
            }
            catch (Exception exception)
            {
                int taskId = SelectedRowId;
                int employeeId = Helper.loginResult.UserLogin.ID;
                int companyId = Helper.loginResult.UserLogin.Company;
                Logger.Log.Error(exception,"An error occured while processing the dataset for the task with id {taskId} by employee {employeeId} from company {companyId}", 
                    taskId, 
                    employeeId, 
                    companyId);
                throw;
            }
        }

        // This method processes dataset that is supposed to be filled in StartDataThread method.
        private async Task AfterDataFetched()
        {
            // isDataThreadFinished is set before the closed-form check, so OnSave and the expand
            // toggle work even if loading stops early below.
            SetExpandCommentsButtonStatus();
            isDataThreadFinished = true;

            if (IsFormClosed)
            {
                return;
            }

            HasChanges = false;

            if (ChangeCompany && RadMain.Instance.AutoChangeCompany)
                ChangeCurrentCompany();
            if (!Helper.IsControlValid(this)) return;
            if (RadProgram.IsDisposed)
            {
                return;
            }
                    
            if (!Helper.IsControlValid(labelCompanyName))
            {
                return;
            }

            labelCompanyName.Text = GetCompanyName();

            if (ds.Tables["Tasks"].Rows.Count == 0)
            {
                radButtonReplyTask.Visible = false;
            }

            // A new task row starts with IsNew true. The same default is checked at the end to
            // decide whether to add the request link comment.
            ds.Tables["Tasks"].Columns["IsNew"].DefaultValue = true;
            // These relations join tasks to their comments and followers by task Id. They are
            // added only once, after loading, because the dataset is created fresh each time.
            ds.Relations.Add(ds.Tables["Tasks"].Columns["Id"], ds.Tables["TaskItems"].Columns["TaskID"]);
            ds.Relations.Add(ds.Tables["Tasks"].Columns["Id"], ds.Tables["TaskFollowers"].Columns["TaskId"]);

            if (ds.Tables["Tasks"].Rows.Count == 0)
            {
                UpdateData();
            }
            else
            {
                originalEmployeeId = (int)ds.Tables["Tasks"].Rows[0]["EmployeeId"];
            }

            BindData(true);
            cmbCompany_SelectedIndexChanged(null, null);
            radGridView1.Columns["Comment"].DisableHTMLRendering = false;
            Helper.HideDefaultColumns(radGridView1.MasterTemplate, "TaskId", "RequestTaskId", "Id", "MailNo");
            SetColumns("TaskItems", "RequestTaskId", "RequestTaskStatus");
            SetColumns("TaskItems", "EmailFrom", "EmailFrom");
            MakeReadonly(radGridView1.MasterTemplate, "sentTo");

            if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_isUserAdmin))
            {
                radGridView1.AllowDeleteRow = false;
            }
            operatoremailadresses = GetOperatoremailadresses();
            radGridView1.CellDoubleClick += radGridView1_CellDoubleClick;
            radGridView1.CellBeginEdit += radGridView1_CellBeginEdit;
            radGridView1.CellFormatting += radGridView1_CellFormatting;
            TranslateNow();
            commentColumnSize();
            callFocusOn();
            txtName.Select();
            HasChanges = false;
            if (!string.IsNullOrWhiteSpace(description))
            {
                HandleHtmlInDescription(description);
                HasChanges = true;
            }

            // Hiding and showing the MDI child again forces a redraw once loading has finished.
            RadProgram.MdiChild.Visible = false;
            RadProgram.MdiChild.Visible = true;
            await CheckTaskInTFS();
            EnableReleaseNotes();
            RadMain.Instance.ShowLoadTime();
            // A task opened as a request from another task gets a comment that links back to it.
            if (originalTaskId != null && originalTaskId > 0 && (bool) ds.Tables["Tasks"].Columns["IsNew"].DefaultValue)
            {
                AddLinkTaskItemForRequestTask();
            }
        }

        private void MakeReadonly(GridViewTemplate RadGridView1, params string[] colnames)
        {
            foreach (string colname in colnames)
            {
                if (RadGridView1.Columns.Contains(colname))
                {
                    RadGridView1.Columns[colname].ReadOnly = true;
                }
            }
        }

        private void SetColumns(string table, string tableColumn, string sqlColumn)
        {
            // The command column is shown only if at least one comment has a value for it.
            // Otherwise it is hidden.
            if (ds.Tables[table].Rows.Cast<DataRow>().Where(r => !r.IsNull(tableColumn)).Count() == 0)
            {
                radGridView1.MasterTemplate.Columns[sqlColumn].IsVisible = false;
            }
            else
            {
                GridViewCommandColumn myColumn = new GridViewCommandColumn();
                Helper.ReplaceColumnWithThis(radGridView1.MasterTemplate, sqlColumn, myColumn);
                myColumn.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            }
        }
        /// <summary>
        /// Sets the expand toggle button to expand automatically in case it was toggled last time.
        /// </summary>
        private void SetExpandCommentsButtonStatus()
        {
            bool result;

            if (bool.TryParse(registryHandler.GetValue($"{Helper.loginResult.System.WLOperatorId}ExpandComments"),
                    out result) && result)
            {
                btnExpandComments.ToggleState = ToggleState.On;
            }
        }
        private void AddLinkTaskItemForRequestTask()
        {
            DataTable dt = radGridView1.DataSource as DataTable;
            DataRow rw = dt?.NewRow();
            var isOldCommentAndNotAdmin = IsOldCommentAndNotAdmin(rw);
            rw["Comment"] = "Forespørgsel til task " + originalTaskId;
            rw["RequestTaskId"] = originalTaskId;
            rw["Created"] = DateTime.Now;
            HasChanges = true;
            dt.Rows.Add(rw);
            radGridView1.BindingContext[radGridView1.DataSource, radGridView1.DataMember].EndCurrentEdit();
            bool NoReturnFromThis = false;

            if (!NoReturnFromThis)
            {
                radGridView1.BestFitColumns(BestFitColumnMode.DisplayedCells);
                BeginInvoke(new MethodInvoker(commentColumnSize));
            }
            ManagmentNewTaskMenu();
        }

        private string GetCompanyName()
        {
            if (ds.Tables["Tasks"].Rows.Count > 0)
            {
                return Helper.GetCompanyName((int)ds.Tables["Tasks"].Rows[0]["Company"]);
            }
            return string.Empty;
        }

        private void ChangeCurrentCompany()
        {
            if (ds.Tables["Tasks"].Rows.Count > 0)
            {
                Helper.ChangeCompany((int)ds.Tables["Tasks"].Rows[0]["Company"]);
            }
        }

        private void radGridView1_OnWebCellClicked(int obj)
        {
            radGridView1_CellDoubleClick(obj, null);
        }

        private void radGridView1_OnKeyDownClicked(KeyEventArgs obj)
        {
            mdiChild_KeyDown(null, obj);
        }

        private void radGridView1_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                var row = GetGridRowFromIndex(e.RowIndex);
                string emailFrom = row["EmailFrom"].ToString();
                if (!string.IsNullOrWhiteSpace(emailFrom) && e.Column.Name == "EmailFrom")
                {
                    GridCommandCellElement myCell = e.CellElement as GridCommandCellElement;
                    if (myCell != null)
                    {
                        myCell.CommandButton.Image = Resources.Reply_email_icon;
                        myCell.CommandButton.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                        myCell.CommandButton.DisplayStyle = DisplayStyle.Image;
                        myCell.CommandButton.ToolTipText = emailFrom;
                    }
                }
                if(IsOldCommentAndNotAdmin(row))
                {
                    e.CellElement.ForeColor = Color.Gray;
                }
            }
        }

        private void radGridView1_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            // Editing directly in the cell is always cancelled, and comment edits go through the
            // editor dialog instead.
            e.Cancel = true;
            radGridView1_CellDoubleClick(null, null);
        }

        private void callFocusOn()
        {
            txtName.Focus();
        }

        private void commentColumnSize()
        {
            // The comment column is held at half the grid width so the other columns stay visible.
            radGridView1.Columns["Comment"].MaxWidth = radGridView1.Width / 2;
            radGridView1.Columns["Comment"].Width = radGridView1.Width / 2;
        }

        private DataRow GetGridRowFromIndex(int rowIndex)
        {
            if (rowIndex >= 0)
            {
                var rowview = (DataRowView)radGridView1.Rows[rowIndex].DataBoundItem;
                if (rowview != null)
                {
                    return rowview.Row;
                }
            }
            return null;
        }
        public override void OnNew()
        {
            btnAddNewMail.PerformClick();
        }
        public override void OnRibbonComboValueChanged(string column, string newValue)
        {
            if (column.ToLower() == "company")
            {
                cmbCompany_SelectedIndexChanged(null, null);
            }
        }
        private void SetTaskDetails(object sender, bool isNewText, string commentFromParentTaskItem = null)
        {
            if (radGridView1.CurrentRow == null)
            {
                return;
            }

            DataRow currentrow = ((DataRowView)radGridView1.CurrentRow.DataBoundItem).Row;
            bool readonly_ = IsOldCommentAndNotAdmin(currentrow) && !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_CanEditTaskDescription);
            string oldcomment = string.Empty;
            bool emailSend = false;
            if (currentrow != null && !currentrow.IsNull("Comment"))
            {
                oldcomment = currentrow["Comment"].ToString();
                emailSend = !currentrow.IsNull("MailNo");
            }
            // A comment exactly 40000 characters long skips opening the editor once. That length
            // looks like a stored text limit. After one skip, CheckOnce lets later double-clicks
            // through.
            if (CheckOnce && oldcomment.Length == 40000)
            {
                CheckOnce = false;
                return;
            }
            string sentfrom = null;
            string sendTo = string.Empty;
            // The sender address is chosen in order: the employee's own task sender, then the
            // task's EmailSentTo, then the system-wide TaskSenderEmail.
            string sentto = ds.Tables["Tasks"].Rows[0]["EmailSentTo"].ToString();
            if (!string.IsNullOrWhiteSpace(Helper.loginResult.UserLogin.GetTaskSenderEmail()))
            {
                sentto = Helper.loginResult.UserLogin.GetTaskSenderEmail();
            }

            if (string.IsNullOrWhiteSpace(sentto))
            {
                sentto = Helper.loginResult.System.ipnordicSystemData.Rows[0]["TaskSenderEmail"].ToString();
            }

            if (SelectedRowId > 0)
            {
                sentfrom = "Opgave:" + SelectedRowId + " " + txtName.Text;
                DataRow companyRow = Helper.GetCompany((int)SelectedRow["Company"]);
                if (!companyRow.IsNull("Email")) sendTo = companyRow["Email"].ToString();
            }
            DataTable tasks = ds.Tables["Tasks"];
            if (tasks.Rows.Count > 0 && !tasks.Rows[0].IsNull("EmailFrom"))
            {
                sendTo = tasks.Rows[0]["EmailFrom"].ToString();
            }
            // The most recent EmailTo, ordered by Lastedit, overrides the task's original sender
            // as the reply target.
            DataRow newEmailToRow = ds.Tables["TaskItems"].Select("EmailTo <> ''", "Lastedit").LastOrDefault();
            if (newEmailToRow != null && !newEmailToRow.IsNull("EmailTo"))
            {
                sendTo = newEmailToRow["EmailTo"].ToString();
            }

            if (currentrow != null)
            {
                DataTable dtParentTask = MDIMain.GetDataTable($@"SELECT Tinfo.ParentTaskItemID, Titem.Comment FROM TaskItems Titem
                                                   JOIN TaskItemEmailInformation Tinfo ON Titem.ID = Tinfo.ParentTaskItemID  
                                                   WHERE Tinfo.TaskItemID = {(int)currentrow["ID"]}");

                // A reply linked in this session but not yet saved is found in
                // frmEditBox.taskInformationDetails by comment text. A saved link from the
                // database below overrides it.
                var parentTaskItemIDFromList = frmEditBox.taskInformationDetails.Where(x => x.Item1 == currentrow["Comment"].ToString()).Select(x => x.Item2).FirstOrDefault();
                if(!string.IsNullOrWhiteSpace(parentTaskItemIDFromList))
                {
                    sendTo = ds.Tables["TaskItems"].AsEnumerable().Where(x => x.Field<int>("ID").ToString() == parentTaskItemIDFromList).Select(x => x.Field<string>("EmailFrom")).SingleOrDefault();
                }

                if (dtParentTask.Rows.Count > 0)
                {
                    commentFromParentTaskItem = dtParentTask.AsEnumerable().Select(x => x.Field<string>("Comment")).SingleOrDefault();
                    var parentTaskItemID = dtParentTask.AsEnumerable().Select(x => x.Field<int>("ParentTaskItemID")).SingleOrDefault();
                    sendTo = ds.Tables["TaskItems"].AsEnumerable().Where(x => x.Field<int>("ID") == parentTaskItemID).Select(x => x.Field<string>("EmailFrom")).SingleOrDefault();
                }
            }

            string replyformemail = null;
            string taskemailfrom = tasks.Rows[0]["EmailFrom"].ToString();
            if (!(string.IsNullOrWhiteSpace(taskemailfrom)) && !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_ReplyEmailAccounting))
            {
                replyformemail = tasks.Rows[0]["Description"].ToString();
                sendTo = taskemailfrom;
            }
            bool newrowAdded = false;
            // A read-only comment still opens, but only for viewing. Nothing is written back.
            if (readonly_)
            {
                if (currentrow != null)
                {
                    frmEditBox.EditText((int)this.SelectedRow["Company"], sentfrom, ref sendTo, sentto, Translations.Translation.GetTranslation("Comment"), readonly_, ref oldcomment, isNewText, null, null, commentFromParentTaskItem, ref newrowAdded, SelectedRowId, "Tasks");
                }
            }
            else
            {
                bool changed = frmEditBox.EditText((int)this.SelectedRow["Company"], sentfrom, ref sendTo, sentto, Translations.Translation.GetTranslation("Comment"), readonly_, ref oldcomment, isNewText, replyformemail, null, commentFromParentTaskItem, ref newrowAdded, SelectedRowId, "Tasks");
                if (changed)
                {
                    DataGridView detailview = sender as DataGridView;
                    radGridView1.CurrentRow.Cells["Comment"].Value = oldcomment;
                    radGridView1.CurrentRow.Cells["CommentText"].Value = DocumentConverter.ConvertHtmlToPlainText(oldcomment);
                    HasChanges = true;
                    radGridView1.BindingContext[radGridView1.DataSource, radGridView1.DataMember].EndCurrentEdit();

                    // A sent email is saved at once, and the form may close because
                    // CanAutoCloseForm is set.
                    if (newrowAdded)
                    {
                        radGridView1.CurrentRow.Cells["EmailTo"].Value = sendTo;
                        CanAutoCloseForm = true;
                        OnSave();
                    }
                }
            }
        }

        #region Eventhandlers
        private void radGridView1_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            SetTaskDetails(sender, false);
        }

        private void cmbCompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAddFromEmailToCompany.Visible = false;
            if (RadProgram.GetRadItemDataRow("EmployeeID") != null &&
                txtFromEmail.Visible &&
                txtFromEmail.Text.Length > 0 &&
                (int)this.SelectedRow["Company"] != (int)RadProgram.GetRadItemDataRow("EmployeeID")["Company"])
            {
                DataTable dt = MDIMain.GetDataTable("Select dbo.GetCompanyFromEmail2(@email,@operator) ", "@email", "@operator", txtFromEmail.Text, Helper.loginResult.System.WLOperatorId);
                if (dt.Rows[0].IsNull(0))
                {
                    btnAddFromEmailToCompany.Visible = true;
                }
            }
        }
        private void btnAddFromEmailToCompany_Click(object sender, EventArgs e)
        {
            DataTable dt = MDIMain.GetDataTable("Select * from CompanyEmails Where Email = @email and Company = @company", "@email", "@company", txtFromEmail.Text, this.SelectedRow["Company"]);
            if (dt.Rows.Count == 0)
            {
                DataRow r = dt.NewRow();
                r["Company"] = (int)this.SelectedRow["Company"];
                r["Email"] = txtFromEmail.Text;
                dt.Rows.Add(r);
                MDIMain.SaveDataTable(dt);
                btnAddFromEmailToCompany.Visible = false;
            }
        }
        #endregion


        public override void OnFormClosed()
        {
            ThemeResolutionService.ApplicationThemeChanged -= ThemeResolutionService_ApplicationThemeChanged;
            if (SelectedRow != null) // Use this to check for opening task form
            {
                if (!SelectedRow.IsNull("EmployeeID") && (int)SelectedRow["EmployeeID"] == Helper.loginResult.UserLogin.ID)// Check if task is assigned to logged in user
                {
                    if (ds != null)
                    {
                        // The IsNew flag is cleared only when the assignee closes the form and the
                        // task row exists in the database. Added rows have no Id there yet.
                        foreach (DataRow dr in ds.Tables["Tasks"].Rows)
                        {
                            if (dr.RowState != DataRowState.Added
                                && !dr.IsNull("IsNew") && (bool)dr["IsNew"])
                            {
                                listofViewedTask.Add((int)dr["Id"]);
                            }
                        }
                    }
                }
            }
            foreach (var taskID in listofViewedTask)
            {
                // Ids come from integer columns, so joining them into the SQL is limited to
                // numbers.
                MDIMain.ExecuteNonQuery("update Tasks set IsNew = 0 Where Id = " + taskID);
            }
            if (listofViewedTask.Count > 0 || refreshMainWindow)
            {
                if (RadMain.Instance != null)
                {
                    RadMain.Instance.RefreshAllWindowsBySQLName("Tasks");
                }
            }
            if (newTask != null)
                newTask.Click -= newTask_Click;
        }
        bool IsOldCommentAndNotAdmin(DataRow row)
        {
            // A comment counts as read-only for the current user only if it is saved and
            // unchanged, the user is not an admin, and it was neither written by this user nor
            // sent from the operator's task address.
            return row != null &&
                row.RowState == DataRowState.Unchanged &&
                !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_isUserAdmin) &&
                !row["CreatedUser"].ToString().Equals(Helper.loginResult.UserLogin.Login) &&
                !IsUserAllowedToSaveCommentAndSendMailAsOperator(row["CreatedUser"].ToString());
        }
        private bool IsUserAllowedToSaveCommentAndSendMailAsOperator(string createdUser)
        {
            if (operatoremailadresses.Contains(createdUser))
            {
                return true;
            }
            return false;
        }
        private List<string> GetOperatoremailadresses()
        {
            var operatoremailadresses = new List<string>()
            {
                Helper.loginResult.System.ipnordicSystemData.Rows[0]["TaskSenderEmail"].ToString()
            };
            return operatoremailadresses;
        }
        public override string PositionKey
        {
            get
            {
                return "Task";
            }
        }

        public override void OnPrint()
        {
            DataRow row = ds.Tables["Tasks"].Rows.Count > 0 ? ds.Tables["Tasks"].Rows[0] : null;
            if (row != null)
            {
                var printName = "Task Print - " + txtName.Text;
                PrintTasks((int)row["Company"], new int[] { (int)row["Id"] }, printName);
            }
            else
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("Please save the task first"), Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
        }
        public static void PrintTasks(int company, int[] taskIds, string name = null) {
            string title = Translations.Translation.GetTranslation("Task Print");
            if(string.IsNullOrWhiteSpace(name))
            {
                name = title;
            }
            // Print job 6 makes the task document. The mail form opens only if files were
            // produced.
            List<string> fileList = Helper.GenerateErpDocFromTemplateAndShowPrintOptions(6, title, taskIds,false);
            if (fileList.Count > 0)
            {
                Helper.ShowSendMailForm(new PrintJobParameters
                {
                    Title = title,
                    PrintJob = 6,
                    ProgramName = "Tasks",
                    FileType = EnumPrintFileType.PDF,
                    RecordIds = taskIds,
                    From = "noreply@mail.example",
                    To = Helper.loginResult.UserLogin.Login,
                    Subject = name,
                    AttachmentFilePaths = fileList,
                    Company = company,
                    SignaturType = SignatureType.Default,
                    RowLogin = null,
                    addSignatureToBody = false,
                    addSignatureToHtmlBody = false
                });
            }
        }

        #region Binding
        private void BindData(bool AutoResize = true)
        {
            // The dataset must contain a Tasks row; a new task gets one from UpdateData before
            // this call. Binding sets SelectedRowId from it, and a new unsaved row keeps its
            // temporary Id.
            System.Data.DataRow Row = ds.Tables["Tasks"].Rows[0];
            SelectedRow = Row;
            SelectedRowId = (int)ds.Tables["Tasks"].Rows[0]["Id"];
            txtName.Text = Row["Name"].ToString();
            txtNote.Text = Row["Note"].ToString();
            sentto = GetLoginOrName();
            txtFromEmail.Text = Row["EmailFrom"].ToString();
            txtFromEmail.Visible = !string.IsNullOrEmpty(txtFromEmail.Text);
            if (!Row.IsNull("ReminderDateEnabled"))
                chkRemainder.Checked = (bool)Row["ReminderDateEnabled"];
            else
                chkRemainder.Checked = false;
            if (!Row.IsNull("ReminderDate"))
            {
                dtpDate.Value = (DateTime)Row["ReminderDate"];
                dtpTime.Value = (DateTime)Row["ReminderDate"];
            }
            chkRemainder_CheckedChanged(null, null);

            // The sort is set only once, so a sort the user chose in the grid is not reset when
            // data is bound again.
            if (string.IsNullOrEmpty(ds.Tables["TaskItems"].DefaultView.Sort))
            {
                ds.Tables["TaskItems"].DefaultView.Sort = "Created desc";
            }
            radGridView1.SetDataSource(ds.Tables["TaskItems"], "Comment");

            if (AutoResize) Helper.AutoResizeGrid(radGridView1.MasterTemplate);
            Helper.HideColumnsAndFieldChooser(radGridView1.MasterTemplate, "CommentText");

            foreach (var row in radGridView1.Rows)
            {
                row.MaxHeight = 200;
            }
            // Comments added later get the current task Id as their default, including an unsaved
            // task's temporary Id, which is replaced when the dataset is saved.
            ds.Tables["TaskItems"].Columns["TaskID"].DefaultValue = Row["ID"];
            if (Row.RowState == DataRowState.Added)
            {
                Text = Translations.Translation.GetTranslation("New Task");
                uAddDepartmentDefaultText1.Visible = true;
                uAddDepartmentDefaultText1.LoadData();
            }
            else
            {
                Text = Translations.Translation.GetTranslation("Task") + " : " + Row["Id"];
                uAddDepartmentDefaultText1.Visible = false;

                // Users who are neither admin nor creator, and lack the edit function, get the
                // whole form as read-only for tasks that already exist.
                if (!IsUserAdminOrOwner(Row) && !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_CanEditTaskDescription))
                {
                    ReadOnly = true;
                }

                radTextCreatedUser.Text = Row["CreatedUser"].ToString();

                if (!Row.IsNull("Created"))
                {
                    radTextCreatedTime.Text =
                        ((DateTime)Row["Created"]).ToShortDateString() + " " +
                        ((DateTime)Row["Created"]).ToShortTimeString();
                }
            }

            HandleHtmlInDescription(Row["Description"].ToString());

            if (OrderId > 0)
            {
                Text = Translations.Translation.GetTranslation("Information Order") + " " + OrderId;
                if (string.IsNullOrEmpty(txtName.Text)) txtName.Text = Text;
            }
            EnableControls(true);
        }

        private bool IsUserAdminOrOwner(DataRow row)
        {
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_isUserAdmin))
            {
                return true;
            }
            if (!row.IsNull("CreatedUser") && row["CreatedUser"].ToString().ToLower().Trim().Equals(Helper.loginResult.UserLogin.Login.ToLower().Trim()))
            {
                return true;
            }

            return false;
        }

        private void HandleHtmlInDescription(
            string description)
        {
            if (!Helper.IsHtml(description))
            {
                description = description.Replace(Environment.NewLine, "<br/>");
            }

            // Descriptions from incoming email are always read-only, so the original message is
            // kept.
            if (ReadOnly || !ds.Tables["Tasks"].Rows[0].IsNull("EmailFrom"))
            {
                txtDescription.BarManagerVisible = false;
                txtDescription.ReadOnly = true;
            }

            this.txtDescription.SetValue(description);

            HtmlEditorLayoutManager.LoadHtmlEditorLayout(taskDetailLayout?.DescriptionTB, txtDescription);
            if (SelectedRow != null && SelectedRow.RowState == DataRowState.Added && string.IsNullOrWhiteSpace(txtDescription.Text))
            {
                txtDescription.Text = string.Empty;
            }

            // The default font is applied only once, to the first non-empty description. It is
            // then cleared so later binds keep the user's formatting.
            if(descriptionDefaultFont != null && !string.IsNullOrWhiteSpace(txtDescription.Text)) {
                this.txtDescription.ChangeFontText(descriptionDefaultFont);
                descriptionDefaultFont = null;
            }
        }

        private void txtDescription_TextChanged()
        {
            HasChanges = true;
        }

        private string GetLoginOrName()
        {
            DataRow dataRow = null;
            if (RadProgram != null)
            {
                dataRow = RadProgram.GetRadItemDataRow("EmployeeID");
            }
            if (dataRow != null)
            {
                string login = dataRow.Field<string>("Login");
                if (string.IsNullOrEmpty(login))
                {
                    return dataRow.Field<string>("Name");
                }
                else
                {
                    return login;
                }
            }
            else
            {
                return sentto;
            }
        }

        public override void OnCompanyChanged()
        {
            base.OnCompanyChanged();
        }

        #endregion


        #region Saving

        private void SaveData()
        {
            // Every save marks the task as new again, so the assignee sees it as unread until they
            // open it. OnFormClosed clears the flag in the database only when the assignee closes
            // the form.
            ds.Tables["Tasks"].Rows[0]["IsNew"] = true;
            // The "assigned" comment is added only for a task that already exists and is not
            // assigned to the current user. HandleAssignedTasks also checks that the assignee
            // really changed since the task was loaded.
            if(ds.Tables["Tasks"].Rows[0].RowState != DataRowState.Added && !IsSameUser())
            {
                int taskId = Convert.ToInt32(ds.Tables["Tasks"].Rows[0]["Id"]);
                int employeeId = 0;
                if (!ds.Tables["Tasks"].Rows[0].IsNull("EmployeeId"))
                {
                    employeeId = Convert.ToInt32(ds.Tables["Tasks"].Rows[0]["EmployeeId"]);
                }
                if(employeeId > 0)
                {
                    HandleAssignedTasks(ds, taskId, employeeId, originalEmployeeId, GetLoginOrName());
                }
            }
            refreshMainWindow = true;
            // The returned dataset replaces ds. The steps below read the new task Id and the
            // TaskItems IDs from it, so they must stay after this line.
            ds = MDIMain.SaveDataSet(Program.ID, ds);
            if(frmEditBox.taskInformationDetails.Any())
            {
                foreach (var (comment, taskItemID, typeOfInformation) in frmEditBox.taskInformationDetails)
                {
                    // The new comment row is found by comparing its full comment text. If two
                    // comments have the same text, the first ID wins. An ID of 0 means no match,
                    // and no email link is written.
                    int newTaskItemID = ds.Tables["TaskItems"].AsEnumerable().Where(x => x.Field<string>("Comment") == comment).Select(x => x.Field<int>("ID")).FirstOrDefault();
                    if (newTaskItemID > 0)
                    {
                        MDIMain.ExecuteNonQuery($"INSERT INTO [PBXdata].[dbo].[TaskItemEmailInformation] VALUES(@newTaskItemID, NULL, @parentTaskItemID)", "@newTaskItemID", "@parentTaskItemID", newTaskItemID, taskItemID);
                    }
                }
                frmEditBox.taskInformationDetails.Clear();
            }
            if (OrderId > 0)
            {
                MDIMain.ExecuteNonQuery("update orders set TaskId = @task where Id = @order", "@task", "@order", ds.Tables["Tasks"].Rows[0]["Id"], OrderId);
            }
            // This is set when the task was opened as a request from another task. A "request
            // sent" item is written to the original task once, and then the field is reset so a
            // second save does not write it again.
            if (originalTaskId != null)
            {
                DataTable sendrequestTable = ds.Tables["TaskItems"].Clone();
                DataRow newRow = sendrequestTable.NewRow();
                newRow["TaskID"] = originalTaskId.Value; // Task to update
                newRow["SentTo"] = GetLoginOrName();
                newRow["Comment"] = "Forespørgsel sendt. Task " + ds.Tables["Tasks"].Rows[0]["Id"]?.ToString();
                newRow["RequestTaskId"] = ds.Tables["Tasks"].Rows[0]["Id"];
                sendrequestTable.Rows.Add(newRow);
                MDIMain.SaveDataTable(sendrequestTable);
                originalTaskId = null;
            }
            HasChanges = false;

            // Only used for task specifically from TFS
            if (isTFSTask)
            {
                SaveTFS();
            }
        }

        private async void SaveTFS()
        {
            await tfsTaskService.SyncTFS(SelectedRowId, Helper.WLOperatorID);
        }

        public override bool OnSave()
        {

            try
            {
                // Saving is skipped until the dataset has loaded. Returning true stops the caller
                // from treating this as a failed save.
                if (!isDataThreadFinished)
                {
                    return true;
                }
                if (!Helper.IsControlValid(this))
                {
                    return true;
                }

                if (string.IsNullOrWhiteSpace(this.txtName.Text))
                {
                    MessageBox.Show(Translations.Translation.GetTranslation("Tasks cannot be saved when the subject is empty"), RadMain.Instance.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (!CheckIfDropdownsFilled())
                {
                    return false;
                }

                if (ds != null && ds.Tables.Contains("Tasks"))
                {
                    if (!Helper.loginResult.UserLogin.ReadOnlyAccess)
                    {
                        UpdateData();
                        // UpdateData has already written the form fields into ds, so the copy
                        // keeps them. SaveData then works on the copy and replaces ds with what
                        // MDIMain.SaveDataSet returns. If saving fails, the exception goes to
                        // Helper.ShowException and OnSave returns false.
                        ds = ds.Copy();
                        bool tmpCanAutoCloseForm = CanAutoCloseForm;
                        // When the task is assigned to the logged-in user, the AutoCloseOnSave
                        // setting decides whether the form closes; when it is null or has no row,
                        // the form closes. For other users, CanAutoCloseForm alone decides.
                        if (IsSameUser() && !(bool)GetTaskSetupValue("AutoCloseOnSave", true))
                        {
                            tmpCanAutoCloseForm = false;
                        }

                        SaveData();

                        if (tmpCanAutoCloseForm)
                        {
                            this.Close();
                        }
                        else
                        {
                            // This runs after the save so a task that has just been linked is seen
                            // as linked, and the next SaveData syncs it through SaveTFS. It blocks
                            // the UI thread until the service answers.
                            isTFSTask = AsyncHelper.RunSync(() => tfsTaskService.CheckTaskIdIfLinkedToTFSbyWL(SelectedRowId, Helper.WLOperatorID));
                            BindData(false);
                            HasChanges = false;
                        }
                        return true;
                    }
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            return false;
        }

        private bool CheckIfDropdownsFilled()
        {
            foreach (RadDropDownListElement dropdown in RadProgram.comboDropDownList)
            {
                MyjalvoTraCombo obj = (MyjalvoTraCombo)dropdown.Tag;
                RadDropDownListElement element = RadProgram.GetRadItem(obj.ColumnName.ToString()) as RadDropDownListElement;
                if (string.IsNullOrWhiteSpace(element.Text))
                {
                    MessageBox.Show("Tasks cannot be saved when " + obj.ToString().ToLower() + Translations.Translation.GetTranslation(" is empty"), RadMain.Instance.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }
        private object GetTaskSetupValue(string col, object defaultValue)
        {
            if (dtTaskSetups.Rows.Count > 0)
            {
                if (!dtTaskSetups.Rows[0].IsNull(col))
                {
                    return dtTaskSetups.Rows[0][col];
                }
            }
            return defaultValue;
        }
        private bool IsSameUser()
        {
            if (ds.Tables["Tasks"].Rows[0].IsNull("EmployeeID"))
            {
                return false;
            }
            return (int)ds.Tables["Tasks"].Rows[0]["EmployeeID"] == Helper.loginResult.UserLogin.ID;
        }
        private void UpdateData()
        {
            DataTable tasktable = ds.Tables["Tasks"];
            DataRow Currentrow;
            if (tasktable.Rows.Count > 0)
            {
                Currentrow = tasktable.Rows[0];
            }
            else
            {
                Currentrow = tasktable.NewRow();
                Currentrow["PriorityID"] = (int)TaskPriorities.Normal;
                Currentrow["TaskGroupID"] = dtTaskSetups.Rows[0]["DefaultTaskGroupId"];
                Currentrow["StatusID"] = (int)TaskStatusNames.Untouched;
                Currentrow["EmployeeID"] = Helper.loginResult.UserLogin.ID;
                if (CompanyId > 0)
                {
                    Currentrow["Company"] = CompanyId;
                }
                else
                {
                    Currentrow["Company"] = defaultcompany;
                }
            }
            if (OrderId > 0)
            {
                Currentrow["StatusID"] = (int)TaskStatusNames.InProgress;
            }
            Currentrow["Name"] = txtName.Text;
            Currentrow["Note"] = txtNote.Text.Trim();

            // A read-only description is not written back, so a saved HTML description from an
            // incoming email is not replaced by the editor's rendering. A new row always takes the
            // editor content.
            if (!txtDescription.ReadOnly || ds.Tables["Tasks"].Rows[0].RowState == DataRowState.Added)
            {
                Currentrow["Description"] = txtDescription.HtmlValue;
                Currentrow["DescriptionText"] = txtDescription.GetPlainText();
            }
            if (chkRemainder.Checked)
            {
                // Date and time come from two pickers. Seconds are set to 0, so 10 Apr 13:04:37 is
                // stored as 13:04:00.
                Currentrow["ReminderDate"] = new DateTime(dtpDate.Value.Year, dtpDate.Value.Month, dtpDate.Value.Day, dtpTime.Value.Hour, dtpTime.Value.Minute, 0);
                Currentrow["ReminderDateEnabled"] = true;
            }
            else
            {
                Currentrow["ReminderDateEnabled"] = false;
            }
            radGridView1.EndEdit();
            // The rows are copied into an array first because row.Delete() changes the collection
            // during the loop. Comments with empty text are removed before saving.
            foreach (DataRow row in ds.Tables["TaskItems"].Rows.Cast<DataRow>().ToArray())
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (row.IsNull("Comment") || string.IsNullOrEmpty(row["Comment"].ToString()))
                {
                    row.Delete();
                    continue;
                }
                else if (row.RowState == DataRowState.Added)
                {
                    // The sentto field is the login shown when the form was bound. Added rows are
                    // stamped only when the selected employee has changed since then.
                    if (!sentto.Equals(GetLoginOrName()))
                    {
                        row["sentTo"] = GetLoginOrName();
                    }
                }
            }

            // A new task row is still detached here. It is added to the table, and the creator
            // becomes a follower. For an existing task, the assigned employee is added as a
            // follower. AddtoFollowers ignores duplicates.
            if (Currentrow.RowState == DataRowState.Detached)
            {
                tasktable.Rows.Add(Currentrow);
                AddtoFollowers(Helper.loginResult.UserLogin.ID);
            }
            else
            {
                int loginid = (int)ds.Tables["Tasks"].Rows[0]["EmployeeId"];
                AddtoFollowers(loginid);
            }
        }

        public static void HandleAssignedTasks(DataSet ds, int taskId, int employeeId, int originalEmployeeId, string login)
        {
            List<DataRow> taskItems = ds.Tables["TaskItems"].Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList();
            // Nothing is added if a new comment for this task is already pending, because that
            // comment records the change. Otherwise an "assigned" item is added only when the
            // employee differs from the one loaded from the database.
            if (!taskItems.Where(row => row.Field<int>("TaskID") == taskId && row.RowState == DataRowState.Added).Any())
            {
                if (employeeId != originalEmployeeId)
                {
                    DataRow dr = ds.Tables["TaskItems"].NewRow();
                    dr["TaskID"] = taskId;
                    dr["Comment"] = "The task is assigned";
                    dr["sentTo"] = login;
                    ds.Tables["TaskItems"].Rows.Add(dr);
                }
            }
        }

        private void chkRemainder_CheckedChanged(object sender, EventArgs e)
        {
            dtpTime.Enabled = chkRemainder.Checked;
            dtpDate.Enabled = chkRemainder.Checked;
            if (chkRemainder.Checked)
            {
                // A reminder date in the past is moved to now when the box is checked or when data
                // is bound. This stops a reminder from being saved already overdue.
                DateTime Selected = new DateTime(dtpDate.Value.Year, dtpDate.Value.Month, dtpDate.Value.Day, dtpTime.Value.Hour, dtpTime.Value.Minute, dtpTime.Value.Second);
                if (Selected.Subtract(DateTime.Now).TotalSeconds < 0)
                {
                    dtpDate.Value = DateTime.Now;
                    dtpTime.Value = DateTime.Now;
                }
            }
        }

        private void btnFollow_Click(object sender, EventArgs e)
        {
            AddtoFollowers(Helper.loginResult.UserLogin.ID);
            try
            {
                // Only the followers table is saved here, not the whole dataset. AcceptChanges
                // stops the same follower row from being inserted again on the next full save.
                object identity = MDIMain.SaveDataTable(ds.Tables["TaskFollowers"]);
                ds.Tables["TaskFollowers"].AcceptChanges();
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
        }

        private void AddtoFollowers(int loginid)
        {
            DataRow NewRow;
            foreach (DataRow row in ds.Tables["TaskFollowers"].Rows)
            {
                if ((int)row["EmployeeID"] == loginid)
                {
                    return;
                }
            }
            NewRow = ds.Tables["TaskFollowers"].NewRow();
            NewRow["TaskId"] = ds.Tables["Tasks"].Rows[0]["Id"];
            NewRow["EmployeeID"] = loginid;
            ds.Tables["TaskFollowers"].Rows.Add(NewRow);
        }

        #endregion
        public DataTable TaskItems
        {
            get
            {
                return radGridView1.DataSource as DataTable;
            }
        }
        readonly List<int> listofViewedTask = new List<int>();
        int defaultcompany = 0;
        public int? originalTaskId = null;
        int originalEmployeeId = -1;
        bool CheckOnce = true;
        string sentto = string.Empty;
        bool ReadOnly = false;
        bool refreshMainWindow = false;
        bool isTFSTask = false;
        int replyuser = 0;
        private void btnAddNewMail_Click(object sender, EventArgs e)
        {
            AddNewMailOrReply(isNewText :true);
        }
        private void AddNewMailOrReply(bool isNewText, string emailFrom = null, string taskInformationID = null)
        {
            if (!ReadOnly)
            {
                // A comment needs a task Id, so an unsaved task is saved first. Auto-close is
                // turned off during that save and restored in finally, so the form stays open even
                // if saving fails.
                if (SelectedRowId <= 0)
                {
                    bool tmpCanAutoCloseForm = CanAutoCloseForm;
                    try
                    {
                        CanAutoCloseForm = false;
                        OnSave();
                    }
                    finally
                    {
                        CanAutoCloseForm = tmpCanAutoCloseForm;
                    }
                }
            }

            RadMain.Instance.attachedFileHost1.CurrentRecordId = this.RadProgram.GetAttachedFileId();
            DataTable dt = radGridView1.DataSource as DataTable;
            System.Data.DataRow rw = dt?.NewRow();
            // The row has just been created and has RowState Detached, so the old-comment check is
            // always false here. The editor opens as editable.
            var isOldCommentAndNotAdmin = IsOldCommentAndNotAdmin(rw) && !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_CanEditTaskDescription);
            string oldcomment = string.Empty;
            bool emailSend = false;
            if (rw != null && !rw.IsNull("Comment"))
            {
                oldcomment = rw["Comment"].ToString();
                emailSend = !rw.IsNull("MailNo");
            }
            var hasEmailFrom = ds.Tables["TaskItems"].Rows.Cast<DataRow>().Where(r => !r.IsNull("EmailFrom")).Count() > 0;
            if (hasEmailFrom && !string.IsNullOrWhiteSpace(emailFrom))
            {
                var row = ((DataRowView)radGridView1.CurrentRow.DataBoundItem).Row;
                oldcomment = row["Comment"].ToString();
                emailSend = !row.IsNull("MailNo");
            }
            string sentto = ds.Tables["Tasks"].Rows[0]["EmailSentTo"].ToString();
            if(!string.IsNullOrWhiteSpace(Helper.loginResult.UserLogin.GetTaskSenderEmail()))
            {
                sentto = Helper.loginResult.UserLogin.GetTaskSenderEmail();
            }
            if (string.IsNullOrWhiteSpace(sentto))
            {
                sentto = Helper.loginResult.System.ipnordicSystemData.Rows[0]["TaskSenderEmail"].ToString();
            }
            // When someone else owns the task, a group employee's configured sender address
            // replaces the default sender.
            var loginid = (int)ds.Tables["Tasks"].Rows[0]["EmployeeId"];
            if (Helper.loginResult.UserLogin.ID != loginid)
            {
                var dtSenders = MDIMain.GetDataTable("SELECT ID, GroupEmployee, SenderForTask FROM TaskSetups WITH (NOLOCK) WHERE EmployeeID = " + loginid);
                if (dtSenders != null && dtSenders.Rows.Count > 0)
                {
                    if ((bool)dtSenders.Rows[0]["GroupEmployee"] && !string.IsNullOrWhiteSpace(dtSenders.Rows[0]["SenderForTask"].ToString()))
                    {
                        sentto = (string)dtSenders.Rows[0]["SenderForTask"];
                    }
                }
            }
            string sentfrom = null;
            if (SelectedRowId > 0)
            {
                sentfrom = "Re : " + txtName.Text + " " + Translations.Translation.GetTranslation("Opgave") + ":" + SelectedRowId + " ";
            }
            string sendto = string.Empty;
            DataTable dttasks = ds.Tables["Tasks"];
            if (dttasks.Rows.Count > 0 && !dttasks.Rows[0].IsNull("EmailFrom"))
            {
                sendto = dttasks.Rows[0]["EmailFrom"].ToString();
            }
            DataRow newEmailToRow = ds.Tables["TaskItems"].Select("EmailTo <> ''", "Lastedit").LastOrDefault();
            if (newEmailToRow != null && !newEmailToRow.IsNull("EmailTo"))
            {
                sendto = newEmailToRow["EmailTo"].ToString();
            }

            string replyformemail = null;
            string taskemailfrom = dttasks.Rows[0]["EmailFrom"].ToString();
            // Replying from an email cell sends to that cell's sender. Otherwise, a task created
            // from an email replies to the original sender and quotes the task description, unless
            // the user has the ReplyEmailAccounting function.
            if (hasEmailFrom && !string.IsNullOrWhiteSpace(emailFrom))
            {
                sendto = emailFrom;
            }
            else if(!(string.IsNullOrWhiteSpace(taskemailfrom)) && !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_ReplyEmailAccounting))
            {
                replyformemail = dttasks.Rows[0]["Description"].ToString();
                sendto = taskemailfrom;
            }
            bool newrowAdded = false;
            if (frmEditBox.EditText((int)this.SelectedRow["Company"], sentfrom, ref sendto, sentto, Translations.Translation.GetTranslation("Comment"), isOldCommentAndNotAdmin, ref oldcomment, isNewText, replyformemail, taskItemID: taskInformationID, null, ref newrowAdded, this.SelectedRowId, "Tasks"))
            {
                rw["Comment"] = oldcomment;
                rw["CommentText"] = DocumentConverter.ConvertHtmlToPlainText(oldcomment);
                rw["Created"] = DateTime.Now;
                HasChanges = true;
                dt.Rows.Add(rw);
                radGridView1.BindingContext[radGridView1.DataSource, radGridView1.DataMember].EndCurrentEdit();
                if (ds.Tables["Tasks"].Rows.Count > 0 && dt.Rows.Count > 0)
                {
                    // Adding the first comment moves an Untouched task to UnderInvestigation.
                    // Other statuses are left as they are.
                    if (Helper.GetInt(ds.Tables["Tasks"].Rows[0], "StatusID") == (int)TaskStatusNames.Untouched)
                    {
                        ds.Tables["Tasks"].Rows[0]["StatusID"] = (int)TaskStatusNames.UnderInvestigation;
                    }
                }
                // The reply button sets replyuser. The task is then reassigned to the last
                // commenter, and replyuser is reset afterwards.
                if (replyuser > 0 && ds.Tables["Tasks"].Rows.Count > 0)
                {
                    ds.Tables["Tasks"].Rows[0]["EmployeeID"] = replyuser;
                }
                // When the editor sent a mail, it is recorded and the task is saved at once.
                // Otherwise only the assignee dropdown follows the reassignment.
                if (newrowAdded)
                {
                    radGridView1.CurrentRow.Cells["EmailTo"].Value = sendto;
                    OnSave();
                }
                else if (replyuser > 0)
                {
                    RadDropDownListElement replyto = (RadProgram.GetRadItem("EmployeeID") as RadDropDownListElement);
                    replyto.SelectedValue = replyuser;
                }
            }

            if (!newrowAdded)
            {
                radGridView1.BestFitColumns(BestFitColumnMode.DisplayedCells);
                BeginInvoke(new MethodInvoker(commentColumnSize));
            }
            ManagmentNewTaskMenu();
        }
        private void radGridView1_CellClick(object sender, GridViewCellEventArgs e)
        {
            if(e.Column.FieldName.ToLower() == "comment") {
                radGridView1_CellDoubleClick(null, null);
            }
        }
        private void radGridView1_CommandCellClick(object sender, EventArgs e)
        {
            if (radGridView1.CurrentRow != null)
            {
                System.Data.DataRow rw = ((DataRowView)radGridView1.CurrentRow.DataBoundItem).Row;
                if (!rw.IsNull("RequestTaskId"))
                {
                    frmRadTaskDetail frm = new frmRadTaskDetail();
                    frm.Program = RadProgram.program;
                    frm.SelectedRowId = (int)rw["RequestTaskId"];
                    RadMain.Instance.OpenForm(RadProgram.program, frm);
                }
            }
        }
        private void radButtonReplyTask_Click(object sender, EventArgs e)
        {
            try
            {
                string sql = "select  Id from Employees with (nolock) where login = ";
                // The reply target is the author of the latest comment, or the task creator when
                // there are no comments. Only employees of companies under the current operator
                // are matched.
                sql += "    isnull( (select top 1 CreatedUser from taskitems with (nolock) where taskId = @Id order by Created desc) , ";
                sql += " (select top 1 CreatedUser from tasks with (nolock) where Id = @Id )) and  Company in (select Id from companies where WLoperatorID = @WLoperatorID ) ";

                replyuser = Convert.ToInt32(MDIMain.ExecuteScalar( sql, "@Id","@WLoperatorID", ds.Tables["Tasks"].Rows[0]["Id"], Helper.loginResult.System.WLOperatorId.ToString()));
                // If no employee matches, ExecuteScalar returns null, Convert.ToInt32 turns it
                // into 0, and nothing happens.
                if (replyuser > 0)
                {
                    btnAddNewMail_Click(null, null);
                }
                replyuser = 0;
            }
            catch(Exception ex)
            {
                Logger.Log.Debug(ex, ex.Message);
            }

            

        }
        private void radHtmlGrid1_CommandCellClick(object sender, GridViewCellEventArgs e)
        {
            if (radGridView1.CurrentRow != null)
            {
                var row = ((DataRowView)radGridView1.CurrentRow.DataBoundItem).Row;
                var rowID = row["ID"].ToString();
                if (!row.IsNull("EmailFrom") && e.Column.Name == "EmailFrom")
                {
                    AddNewMailOrReply(true, e.Value.ToString(), rowID);
                }
                else if (!row.IsNull("RequestTaskId") && e.Column.Name == "RequestTaskStatus")
                {
                   

                    frmRadTaskDetail frm = new();
                    frm.Program = RadProgram.program;
                    frm.SelectedRowId = (int)row["RequestTaskId"];
                    RadMain.Instance.OpenForm(RadProgram.program, frm);

                }
            }
        }

        RadMenuItem newTask = null;
        private void ManagmentNewTaskMenu(bool isNew = false)
        {
            // The menu item is created once per context menu opening. Calling with isNew false
            // unhooks and drops it so the handler is not attached twice.
            if (newTask == null & isNew)
            {
                newTask = new RadMenuItem();
                newTask.Text = Translations.Translation.GetTranslation("Create New Task");
                newTask.Click += new EventHandler(newTask_Click);
            }
            else if (newTask != null && !isNew)
            {
                newTask.Click -= new EventHandler(newTask_Click);
                newTask = null;
            }

        }
        private void radGridView1_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            ManagmentNewTaskMenu(true);
            e.ContextMenu.Items.Add(new RadMenuSeparatorItem());
            e.ContextMenu.Items.Add(newTask);
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_TFSSync) && isTFSTask)
            {
                e.ContextMenu.Items.Add(new RadMenuSeparatorItem());
                RadMenuItem item = new RadMenuItem { Text = "Sync comment to TFS" };
                item.Click += TfsCommentSync;
                e.ContextMenu.Items.Add(item);
            }
        }

        private async void TfsCommentSync(object sender, EventArgs e)
        {
            var res = await tfsTaskService.SyncCommentToTfs(Convert.ToInt32(radGridView1.CurrentRow.Cells["TaskId"].Value), Convert.ToInt32(radGridView1.CurrentRow.Cells["ID"].Value));
            if (res)
            {
                RadMessageBox.Show(this, $"Comment synced successfully!", Text, MessageBoxButtons.OK, RadMessageIcon.Info);
            }
            else
            {
                RadMessageBox.Show(this, $"Something went wrong, please try again later.", Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }

        private void newTask_Click(object sender, EventArgs e)
        {
            var sendrequest = new frmRadTaskDetail(radGridView1.CurrentRow.Cells["Comment"].Value.ToString())
            {
                Program = this.Program
            };
            RadMain.Instance.OpenForm(this.Program, sendrequest);
        }
        private void radGridView1_UserDeletedRow(object sender, GridViewRowEventArgs e)
        {
            ManagmentNewTaskMenu();
        }

        private void linkLabelChangeCompany_LinkClicked(object sender,
           LinkLabelLinkClickedEventArgs e)
        {
            ChangeCurrentCompany();
        }

        public async override void mdiChild_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            try
            {
                refreshMainWindow = true;
                // Attachments need a task Id, so an unsaved task is saved first without closing
                // the form. Auto-close is turned back on afterwards, whatever its value was
                // before.
                if(SelectedRowId <= 0)
                {
                    CanAutoCloseForm = false;
                    OnSave();
                }
                await taskService.UploadAttachments(SelectedRowId, files);
            }
            finally
            {
                CanAutoCloseForm = true;
            }
        }

        private void linkLabelChangeToMyLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeToCurrentLogin();
        }

        private void ChangeToCurrentLogin()
        {
            var ddl = RadProgram.GetRadItem("EmployeeID") as RadDropDownListElement;
            if (ddl != null)
            {
                if (ddl.SelectedValue == null || ((int)ddl.SelectedValue) != Helper.loginResult.UserLogin.ID)
                {
                    ddl.SelectedValue = Helper.loginResult.UserLogin.ID;
                }
            }
        }

        /// <summary>
        /// Called when user toggled the expand of comments / or it was already toggled and now you open task again.
        /// </summary>
        private void btnExpandComments_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Setting ToggleState while loading also raises this event. The guard stops the stored
            // registry value from being written back before the data has loaded.
            if (!isDataThreadFinished)
            {
                return;
            }
            var keyName = $"{Helper.loginResult.System.WLOperatorId}ExpandComments";
            if (btnExpandComments.ToggleState == ToggleState.On)
            {
                radGridView1.SetRowsHeight();
                registryHandler.SetValue(keyName, bool.TrueString);
            }
            else
            {
                registryHandler.SetValue(keyName, bool.FalseString);
            }
        }

        private void Panel3_DoubleClick(object sender, EventArgs e)
        {
            this.ShowTaskDescription();
        }

        private void Panel2_DoubleClick(object sender, EventArgs e)
        {
            this.ShowTaskDescription();
        }

        /// <summary>
        /// Edit the task description and save it into the DB
        /// </summary>
        private void ShowTaskDescription()
        {
            var descriptionValue = this.txtDescription.HtmlValue;
            if (frmEditBox.EditText(this.Text, ref descriptionValue, this.Icon, true, this))
            {
                this.txtDescription.SetValue(descriptionValue);
            }
        }
        #region ISupportLayoutSerialize Members

        public string GetLayoutData()
        {
            if (taskDetailLayout == null)
            {
                taskDetailLayout = new TaskDetailLayout();
            }

            taskDetailLayout.DescriptionTB = HtmlEditorLayoutManager.GetLayout(txtDescription);
            taskDetailLayout.DescriptionSplitter = splitter1.SplitPosition;

            return JsonConvert.SerializeObject(taskDetailLayout);
        }

        public void SetLayoutData(string layoutData)
        {
            if (layoutData != null)
            {
                // IsLayoutLoading is set while the layout is applied. A splitter position of 0 or
                // less keeps the designer position.
                RadMain.Instance.IsLayoutLoading = true;
                taskDetailLayout = JsonConvert.DeserializeObject<TaskDetailLayout>(layoutData);
                HtmlEditorLayoutManager.LoadHtmlEditorLayout(layoutData, txtDescription);
                if (taskDetailLayout.DescriptionSplitter > 0)
                {
                    splitter1.SplitPosition = taskDetailLayout.DescriptionSplitter;
                }
                RadMain.Instance.IsLayoutLoading = false;
            }
        }

        #endregion

        private void EnableControls(bool enabled)
        {
            txtName.Enabled = enabled;
            txtNote.Enabled = enabled;
        }
    }
}
