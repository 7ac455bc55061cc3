/*
 * Serves as the ribbon for both the task list and the task detail form. On each row change it
 * shows or hides the row commands according to whether the task Id is positive, reflects the
 * follow state, and shows the TFS check only to allowed employees on rows with a TFS task id.
 * Commands cover finding a task by id, following through the TaskFollowers table, emailing a link,
 * clearing reminders, calling users linked to the task, forcing a full reload and checking TFS.
 * Several methods branch on RadProgram.MainProgram: the list runs SQL directly, while the detail
 * form is cast to frmRadTaskDetail and asked to act.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using elbeLix;
using TaskSystem;
using TaskSystem.Interfaces;
using Telerik.WinControls;
using Translations;
using WebOrderModel;
using WebOrderModel.WCFServiceClasses;


namespace jalvoTra.RibbonClasses
{
    public class Task : RibbonClass
    {
        /// <summary>
        /// Maps a task id to its follow state after a toggle in this session, so the toggle button
        /// matches the action even before the grid reloads; cleared in OnRefreshData so fresh data
        /// wins.
        /// </summary>
        private Dictionary<int, bool> FollowedTasks = new Dictionary<int, bool>();
        private ITaskDetailDialogHandler taskDetailDialogHandler = null;

        public override void OnSelectedRowChanged()
        {
            // A row whose Id is 0 or less, such as an unsaved task, hides these commands.
            SetCommandVisibility("SendEmailLink", (int)SelectedRow["Id"] > 0);
            SetCommandVisibility("RequestAnswer", (int)SelectedRow["Id"] > 0);
            SetCommandVisibility("FollowTask", (int)SelectedRow["Id"] > 0);
            // RegEdit is disposed right after ShowMakeCall is read.
            using (RegEdit r = new RegEdit())
                SetCommandVisibility("MakeCall", r.ShowMakeCall && (int)SelectedRow["Id"] > 0, true);

            // MakeCompanyCall is hidden on every row change in this ribbon.
            SetCommandVisibility("MakeCompanyCall", false, true);
            if (SelectedRow.Table.Columns.Contains("FollowTask"))
            {
                // A cached toggle overrides the FollowTask column, and a database null in that
                // column counts as not followed.
                if (FollowedTasks.ContainsKey((int)SelectedRow["Id"])) SetToggleButtonState("FollowTask", FollowedTasks[(int)SelectedRow["Id"]]);
                else SetToggleButtonState("FollowTask", !SelectedRow.IsNull("FollowTask") && (bool)SelectedRow["FollowTask"]);
            }

            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_AllowTfsTaskCheck))
            {                
                // The button is hidden first and shown again only when TFSTaskId is non-null and
                // greater than 0.
                SetCommandVisibility("CheckTFSTask", false);
                if (SelectedRow != null)
                {
                    if (SelectedRow["TFSTaskId"] != System.DBNull.Value && (int)SelectedRow["TFSTaskId"] > 0) SetCommandVisibility("CheckTFSTask", true);
                }
            }
            else
            {                
                SetCommandVisibility("CheckTFSTask", false, true);
            }
        }


        public override void OnRefreshData()
        {
            // Forgets the session's follow toggles so that the reloaded FollowTask column is used.
            FollowedTasks.Clear();
        }

        #region OVERRIDE PROPERTIES
        public override bool HasCustomSearch
        {
            get
            {
                return true;
            }
        }

        public override string CustomSearchFilter
        {
            get
            {
                // The fragment restricts l.Id to this operator's tasks whose name or description
                // matches the full-text CONTAINS search, united with tasks that have an item
                // comment matching it. It expects the @wloperator and @customsearch parameters.
                string sql =
                "l.Id in (\r\n" +
                "                                 SELECT Tasks.Id FROM dbo.Tasks WITH (NOLOCK) \r\n" +
                "                                        WHERE  Tasks.WlOperatorId = @wloperator AND CONTAINS((Tasks.name,Tasks.DescriptionText),  @customsearch)  union SELECT Tasks.Id from dbo.Tasks WITH (NOLOCK)  INNER JOIN TaskItems WITH (NOLOCK) on TaskItems.TaskId = Tasks.Id AND CONTAINS(TaskItems.CommentText, @customsearch)  WHERE Tasks.WlOperatorId = @wloperator  );";

                return sql;
            }
        }

        #endregion

        #region METHODS
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            if (DisableEvent) return;

            // Each command name is compared case-sensitively, and at most one of these ifs matches
            // a given name.
            if (command.Command == "RequestAnswer") RequestAnswer();
            if (command.Command == "FindByTaskId") FindTaskByID();
            if (command.Command == "FollowTask") FollowTasks();
            if (command.Command == "SendEmailLink") SendEmailLink();
            if (command.Command == "ClearReminder") ClearReminder();
            if (command.Command == "MakeCall") MakeCall();
            if (command.Command == "ForceGetAll") ForceGetAll();
            if (command.Command == "CheckTFSTask") CheckTFSTask();
        }

        private void ForceGetAll()
        {
            // Reloads the current program's child with IsForceAll as the refresh reason.
            RadMain.Instance.Currentprogram.MdiChild.OnRefresh(ipoRefreshReason.IsForceAll);
        }

        private void RequestAnswer()
        {
            frmRadTaskDetail child = new frmRadTaskDetail();
            child.Program = RadProgram.program;
            // The detail form opens under the current program, seeded with the selected task's Id
            // as originalTaskId.
            child.originalTaskId = (int)SelectedRow["Id"];
            RadMain.Instance.OpenForm(RadProgram.program, child);
        }

        private void FindTaskByID()
        {
            string ossUniqeID = frmInputBox.ShowInputForm(Translations.Translation.GetTranslation("Find task by ID"), Translations.Translation.GetTranslation("Task ID"), "");

            int liUniqueID;
            // Non-numeric or empty input ends here with no message.
            if (int.TryParse(ossUniqeID, out liUniqueID))
            {
                // The count is limited to the logged-in operator, so a task id belonging to
                // another whitelabel reports "Task not found".
                int liFind = System.Convert.ToInt32(MDIMain.ExecuteScalar("SELECT count(t.ID) FROM Tasks t WITH(NOLOCK) WHERE t.Id = @tid AND WLOperatorID = @wlid", "@tid", "@wlid", liUniqueID, Helper.loginResult.System.WLOperatorId));
                if (liFind > 0)
                {
                    // The task opens through the "frmRadTaskDetail" program with SelectedRowId
                    // set, not through the current program.
                    MyjalvoTraSystem programChild = Helper.GetProgram("frmRadTaskDetail");
                    frmRadTaskDetail child = new frmRadTaskDetail();
                    child.Program = programChild;
                    child.SelectedRowId = liUniqueID;
                    RadMain.Instance.OpenForm(programChild, child);
                }
                else
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Task not found"), RadProgram.MdiChild.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
            }
        }

        private void SendEmailLink()
        {
            frmRadSendMail send = new frmRadSendMail();
            send.programname = "Tasks SendEmailLink";
            send.Owner = RadProgram.MdiChild;

            // The subject names the company of the selected task, looked up by its Company id.
            string ssSubject = "Please look at this task - " + Helper.GetCompanyName((int)SelectedRow["Company"]);
            string task = SelectedRow["Id"].ToString();

            // For task 42 the link becomes WlRemoteLink followed by ":task=42".
            string lssiPhoneLink = Helper.WlRemoteLink + ":" + "task" + "=" + task;
            // The body holds the subject, blank lines, an anchor whose text is the task id, and
            // the raw link again.
            send.body = ssSubject + "\r\n\r\n\r\n<div><a href='" + lssiPhoneLink + "'>" + task + "</a></div></br>" + $"<div>{lssiPhoneLink}</div></br>";
            send.From = Helper.loginResult.UserLogin.Login;
            send.Subject = ssSubject;

            send.ShowDialog();
        }

        private void ClearReminder()
        {
            DialogResult res = RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to clear reminder date ?"), RadProgram.MdiChild.Text, MessageBoxButtons.YesNo, RadMessageIcon.Question);
            // Any answer other than Yes cancels without changes.
            if (res != DialogResult.Yes) return;

            if (RadProgram.MainProgram)
            {
                // Selected rows with Ids 3 and 8 give "3,8", which goes into the IN list of the
                // update.
                string taskList = string.Join(",", Helper.GetSelectedRows(RadProgram.MdiChild.RadGrid).Select(k => k["Id"].ToString()).Aggregate((i, j) => i + "," + j));
                MDIMain.ExecuteNonQuery("UPDATE Tasks set ReminderDate = null, ReminderDateEnabled = 0 where Id in ( " + taskList + ")");
                // The list is refreshed so that the cleared reminder dates appear.
                RadProgram.MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
            }
            else
            {
                ((frmRadTaskDetail)RadProgram.MdiChild).ClearReminder();
            }
        }

        private void MakeCall()
        {
            List<string> lstUsers = new List<string>();
            // Users from the task row are added first, then those from its items, with no
            // duplicates.
            AddUserToList(SelectedRow, lstUsers);

            DataTable dt = null;
            if (RadProgram.MainProgram)
            {
                // The list reads the task's items from the database, while the detail form
                // supplies its loaded TaskItems table.
                dt = MDIMain.GetDataTable("select * from TaskItems with (nolock) where TaskId = " + ((int)SelectedRow["Id"]).ToString());
            }
            else
            {
                dt = ((frmRadTaskDetail)RadProgram.MdiChild).TaskItems;
            }
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    AddUserToList(row, lstUsers);
                }
            }

            // The logged-in user is dropped by a trimmed, case-insensitive comparison, so nobody
            // is offered a call to themselves.
            var UsersWithoutCurrent = lstUsers.Where(u => u.Trim().ToLower() != Helper.loginResult.UserLogin.Login.Trim().ToLower()).ToList();

            // now get extension for each user            
            const string selectCmd = "select Login, Extension, Name from Employees with (nolock) where company = @comp";
            // Employees of the logged-in user's company come from a cache stored under the key
            // "Employees_Companies".
            DataTable dtEmps = MDIMain.GetCachedDataTable("Employees_Companies", selectCmd, "@comp", Helper.loginResult.UserLogin.Company);
            List<Classes.PhoneNumberDetail> PhoneCollection = new List<Classes.PhoneNumberDetail>();
            foreach (string user in UsersWithoutCurrent)
            {
                string ext = string.Empty;
                string title = user;
                // Single quotes are doubled for the DataTable filter, so O'Neil becomes 'O''Neil'.
                var row = dtEmps.Select("Login = '" + user.Replace("'", "''") + "' ").FirstOrDefault();
                if (row != null)
                {
                    ext = row["Extension"].ToString();
                }
                // The title becomes "user (ext)" only when an extension was found; otherwise the
                // plain login is used with an empty number.
                if (!string.IsNullOrWhiteSpace(ext)) title = user + " (" + ext + ")";
                PhoneCollection.Add(new Classes.PhoneNumberDetail(ext, title));
            }

            frmMakeCall f = new frmMakeCall(PhoneCollection, Helper.loginResult.UserLogin);
            f.ShowDialog();
        }
        private void AddUserToList(DataRow row, List<string> users)
        {
            if (row == null) return;

            // CreatedUser is checked before LastEditUser on each row.
            if (CanAddUserToList(row, "CreatedUser", users))
            {
                users.Add(row["CreatedUser"].ToString());
            }
            if (CanAddUserToList(row, "LastEditUser", users))
            {
                users.Add(row["LastEditUser"].ToString());
            }
        }

        private bool CanAddUserToList(DataRow row, string filedName, List<string> users)
        {
            // Returns false for a null or blank value, or for a value already in the list by
            // exact, case-sensitive match.
            return
                !row.IsNull(filedName)
                && !string.IsNullOrWhiteSpace(row[filedName].ToString())
                && !users.Contains(row[filedName].ToString());
        }

        private void FollowTasks()
        {
            // A count of 0 means the user is not following yet, so the command follows; any other
            // count unfollows.
            int exist = IsFollowTaskExist((int)SelectedRow["Id"], Helper.loginResult.UserLogin.ID);
            if (exist == 0)
            {
                // The confirmation appears only when the insert reports exactly one row, but the
                // cache is set to true either way.
                if (FollowTask((int)SelectedRow["Id"], Helper.loginResult.UserLogin.ID) == 1)
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("You are one of the followers of this task now"), RadMain.Instance.Currentprogram.MdiChild.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                FollowedTasks[(int)SelectedRow["Id"]] = true;
            }
            else
            {
                // Any count of deleted rows from 1 upward shows the cancellation message; the
                // cache is set to false either way.
                if (UnFollowTask((int)SelectedRow["Id"], Helper.loginResult.UserLogin.ID) >= 1)
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Task following is cancelled"), RadMain.Instance.Currentprogram.MdiChild.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                FollowedTasks[(int)SelectedRow["Id"]] = false;
            }
        }

        public static int FollowTask(int id, int userLoginID)
        {
            // Returns the number of rows affected by the insert.
            return MDIMain.ExecuteNonQuery(EnumSelectDB.Main, "INSERT INTO TaskFollowers (TaskID, EmployeeID) VALUES (@Id, @user)", "@Id", "@user", id, userLoginID);
        }

        public static int UnFollowTask(int id, int userLoginID)
        {
            return MDIMain.ExecuteNonQuery(EnumSelectDB.Main, "Delete TaskFollowers Where TaskID = @Id and EmployeeID = @user", "@Id", "@user", id, userLoginID);
        }

        public static int IsFollowTaskExist(int id, int userLoginID)
        {
            return System.Convert.ToInt32(MDIMain.ExecuteScalar("select count(*) from taskfollowers with (nolock) where taskId = @Id and EmployeeID = @user", "@Id", "@user", id, userLoginID));
        }
        #endregion

        /// <summary>
        /// Resolved from the container on first use and then kept for later calls.
        /// </summary>
        public ITaskDetailDialogHandler TaskDetailDialogHandler
        {
            get
            {
                if (taskDetailDialogHandler == null)
                {
                    taskDetailDialogHandler = IOC.diContainer.Resolve<ITaskDetailDialogHandler>();
                }
                return taskDetailDialogHandler;
            }
        }

        private void CheckTFSTask()
        {
            // TFSTaskId is read from the selected row; row-change logic shows this command only
            // when that id is greater than 0.
            var success = TaskDetailDialogHandler.ShowTFSTaskStatus((int)SelectedRow["TFSTaskId"]);            
        }
    }
}
