/*
 * Applies one set of edits to many tasks at once and saves them. Loading fills the pickers and
 * starts a background task that loads the selected task rows and an empty TaskItems table into a
 * shared DataSet, linked by task id. Save waits for that task, writes each filled-in field onto
 * every loaded task row, and adds a TaskItems comment row per task or runs the assignment
 * handling. It then updates reminders and followers and saves the DataSet as a whole. Empty
 * pickers, blank text and indeterminate check boxes leave the matching values as they are.
 */
using DocumentHelper.DevEx;
using jalvoTra;
using jalvoTra.RibbonClasses;
using elbeLix;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Task = System.Threading.Tasks.Task;


namespace jalvano
{
    public partial class frmUpdateTasks : jalvoTra.mdiChild
    {
        /// <summary>
        /// Task rows for the selected ids, filled by the background load started in
        /// frmUpdateTasks_Load; Save must not read it before that load has finished.
        /// </summary>
        DataTable dtTask = null;
        /// <summary>
        /// Starts empty and gets one new TaskItems row per task when a comment is entered.
        /// </summary>
        DataTable dtTaskLines = null;
        /// <summary>
        /// Holds both tables and the relation between them, so MDIMain.SaveDataSet can save tasks
        /// and their new items in one call.
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// The background load; Save polls it until it completes.
        /// </summary>
        Task task = null;
        /// <summary>
        /// Kept because Save passes the same font to the HTML conversion of the comment, so the
        /// saved text matches what was typed.
        /// </summary>
        Font _defaultFont = null;
        public frmUpdateTasks()
        {
            InitializeComponent();
             SetDefaultFontInComment();

        }
        private void SetDefaultFontInComment()
        {
            // If no default font is found, the comment box keeps its designer font and null is
            // later passed to the converter.
            _defaultFont = Helper.GetDefaultFont(Helper.loginResult.System.WLOperatorId);
            if (_defaultFont != null)
            {
                txtComment.Font = _defaultFont;
            }
        }

        private void frmUpdateTasks_Load(object sender, EventArgs e)
        {
            Text = Translations.Translation.GetTranslation("Tasks Group Update");
            this.dtpDate.Value = DateTime.Now;
            dtpTime.Value = DateTime.Now;
            // For operator id 4 the time picker starts at 08:00 on today's date instead of the
            // current time.
            if (Helper.loginResult.System.WLOperatorId == 4)
            {
                dtpTime.Value = new DateTime(dtpDate.Value.Year, dtpDate.Value.Month, dtpDate.Value.Day, 8, 0, 0);
            }

            var taskComboValues = Helper.GetTaskLookupCombos();
            SetComboSource(this.cmbLogin, Helper.GetCompanyLogins(), "Name", "Id");
            SetComboSource(this.cmbTaskGroup, taskComboValues.Tables["TaskGroups"], "Name", "Id");
            SetComboSource(this.cmbPriority, taskComboValues.Tables["TaskPriorities"], "Name", "Id");
            SetComboSource(this.cmbStatus, taskComboValues.Tables["TaskStatus"], "Name", "Id");

            // Every picker starts with no selection, because Save treats index -1 as "do not
            // change this field".
            this.cmbLogin.SelectedIndex = -1;
            this.cmbPriority.SelectedIndex = -1;
            this.cmbStatus.SelectedIndex = -1;
            this.cmbTaskGroup.SelectedIndex = -1;

            // The date and time stay locked until the reminder box is checked; see
            // chkRemainder_CheckStateChanged.
            this.dtpTime.Enabled = false;
            this.dtpDate.Enabled = false;


            Helper.LoadCompanyCombo(this.radCompanyCombo1);
            // -1 leaves the company unset, so SelectedItem stays null and Save does not touch the
            // Company column.
            this.radCompanyCombo1.SetCompany(-1);

            TranslationsWinForm.FormTranslations.TranslateForm(this);
            lblRowcount.Text = Translations.Translation.GetTranslation("Rows") + " : " + this.SelectedRows.Count;
            // Replacing the name only makes sense for a single task, because every selected task
            // would otherwise get the same name.
            optReplaceName.Enabled = SelectedRows.Count == 1;

             task = Task.Run(() =>
            {
                // Runs off the UI thread, so the form shows while the rows load.
                dtTask = Helper.SelectTableByIds("Tasks", this.SelectedRows.Cast<DataRow>().Select(s => (int)s["Id"]).ToList());
                // The condition 1 = 2 is never true, so this returns only the TaskItems columns,
                // an empty table ready for new rows.
                dtTaskLines = jalvoTra.MDIMain.GetDataTable("select * from TaskItems with(nolock) where 1 = 2");
                dtTaskLines.TableName = "TaskItems";
                ds.Tables.Add(dtTask);
                ds.Tables.Add(dtTaskLines);
               
                    // The relation requires both tables to be in the DataSet already, so it must
                    // come after the two Add calls.
                    ds.Relations.Add(ds.Tables["Tasks"].Columns["Id"], ds.Tables["TaskItems"].Columns["TaskID"]);
            }
            );
        }

      
        private void button3_Click(object sender, EventArgs e)
        {
            Save();
        }
        private bool Save()
        {
            // Pumps UI messages while waiting so the form stays responsive and Cancel can be
            // clicked; once Cancel sets DialogResult, Save returns false without saving anything.
            while (!task.IsCompleted)
            {
                Application.DoEvents();
                Thread.Sleep(50);
                if (this.DialogResult == DialogResult.Cancel)
                    return false;
            }
            string commentText = DocumentConverter.PlainTextToHtml(txtComment.Text.Trim(),_defaultFont);
            string note = txtNote.Text.Trim();
            try
            {
                foreach (DataRow row in dtTask.Rows)
                {
                    // Read before the column may be overwritten, because HandleAssignedTasks needs
                    // the previous assignee.
                    int oldEmployeeId = (int)row["EmployeeID"];

                    if (cmbLogin.SelectedIndex >= 0)
                        row["EmployeeID"] = cmbLogin.SelectedValue;

                    if (cmbPriority.SelectedIndex >= 0)
                        row["PriorityID"] = cmbPriority.SelectedValue;

                    if (cmbStatus.SelectedIndex >= 0)
                        row["StatusID"] = cmbStatus.SelectedValue;

                    if (cmbTaskGroup.SelectedIndex >= 0)
                        row["TaskGroupID"] = cmbTaskGroup.SelectedValue;

                    if (radCompanyCombo1.SelectedItem != null)
                    {
                        row["Company"] = (radCompanyCombo1.SelectedItem as Company).Id;

                    }

                    if (!string.IsNullOrWhiteSpace(txtTaskName.Text))
                    {
                        string text = txtTaskName.Text.Trim();

                        // With text "urgent" and name "Call back", the first option gives "urgent
                        // Call back" and the second "Call back urgent".
                        if (optAddNameBegining.IsChecked)
                            row["Name"] = text + " " + row["Name"].ToString();
                        else if (optAddNameEnd.IsChecked)
                            row["Name"] = row["Name"].ToString() + " " + text;
                        else if (optReplaceName.IsChecked)
                            row["Name"] = text;
                    }

                    

                    if (!string.IsNullOrWhiteSpace(note))
                    {
                        row["Note"] = note;
                    }

                    // A comment adds an item row to each task and addresses it to the new
                    // assignee. Only without a comment does a new assignee go through
                    // HandleAssignedTasks instead.
                    if (!string.IsNullOrWhiteSpace(commentText))
                    {
                        var newRow = dtTaskLines.NewRow();
                        newRow["TaskId"] = row["Id"];
                        newRow["Comment"] = commentText;

                        if (cmbLogin.SelectedIndex >= 0)
                        {
                            newRow["SentTo"] = GetLoginOrName((DataRowView)cmbLogin.SelectedItem.DataBoundItem, cmbLogin.SelectedValue.ToString());
                        }

                        dtTaskLines.Rows.Add(newRow);
                    }
                    else if (cmbLogin.SelectedIndex >= 0)
                    {
                        frmRadTaskDetail.HandleAssignedTasks(ds, (int)row["Id"], (int)cmbLogin.SelectedValue, oldEmployeeId, GetLoginOrName((DataRowView)cmbLogin.SelectedItem.DataBoundItem, cmbLogin.SelectedValue.ToString()));
                    }

                    // Checked sets the reminder and Unchecked clears it. Indeterminate, the
                    // designer's starting state, leaves the existing reminder alone.
                    if (chkRemainder.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        // Takes the day from dtpDate and the hour and minute from dtpTime, with
                        // seconds set to 0, so 13:04:59 is stored as 13:04:00.
                        SetReminder(row, new DateTime(dtpDate.Value.Year, dtpDate.Value.Month, dtpDate.Value.Day, dtpTime.Value.Hour, dtpTime.Value.Minute, 0), true);
                    }
                    else if (chkRemainder.CheckState == System.Windows.Forms.CheckState.Unchecked)
                    {
                        SetReminder(row, null, false);
                    }

                    // The current user's follow state follows the same three-state rule as the
                    // reminder box.
                    int followLogin = Helper.loginResult.UserLogin.ID;
                    if (checkBoxFollowTask.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        if (jalvoTra.RibbonClasses.Task.IsFollowTaskExist((int)row["Id"], followLogin) == 0)
                            jalvoTra.RibbonClasses.Task.FollowTask((int)row["Id"], followLogin);
                    }
                    else if (checkBoxFollowTask.CheckState == System.Windows.Forms.CheckState.Unchecked)
                    {
                        jalvoTra.RibbonClasses.Task.UnFollowTask((int)row["Id"], followLogin);
                    }

                    // A newly assigned login is always added as a follower unless it already
                    // follows the task.
                    if (cmbLogin.SelectedIndex >= 0)
                    {
                        if (jalvoTra.RibbonClasses.Task.IsFollowTaskExist( (int)row["Id"], (int)  cmbLogin.SelectedValue) == 0)
                        {
                            jalvoTra.RibbonClasses.Task.FollowTask((int)row["Id"], (int)  cmbLogin.SelectedValue);
                        }
                    }
                }

                // A task that received only a comment is still Unchanged, so it is marked Modified
                // to be included in the save with its new item row.
                if (!string.IsNullOrWhiteSpace(commentText))
                {
                    foreach (DataRow row in dtTask.Rows)
                    {
                        if (row.RowState == DataRowState.Unchanged)
                        {
                            row.SetModified();
                        }
                    }
                }
                MDIMain.SaveDataSet(-1, ds);
                // Closes the form with OK only when the save got through without an exception; on
                // failure the error is shown and the form stays open.
                this.DialogResult = DialogResult.OK;

            }
            catch (Exception ex_)
            {
                Helper.ShowException(ex_);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the row's Login when it is not empty, otherwise its Name, which may itself be
        /// null. The fallback is used only when the view has no underlying row.
        /// </summary>
        private string GetLoginOrName(DataRowView rowView, string fallback)
        {
            var row = rowView.Row;
            if (row != null)
            {
                string login = row.Field<string>("Login");
                if (string.IsNullOrEmpty(login))
                {
                    string name = row.Field<string>("Name");
                    return name;
                }
                else
                {
                    return login;
                }
            }
            else
            {
                return fallback;
            }
        }

        /// <summary>
        /// Without a date, DBNull clears ReminderDate, and the enabled flag is written separately
        /// either way.
        /// </summary>
        private void SetReminder(DataRow taskRow, DateTime? dateTime, bool isEnable)
        {
            object value = DBNull.Value;
            if (dateTime.HasValue)
                value = dateTime.Value;

            taskRow["ReminderDate"] = value;

            taskRow["ReminderDateEnabled"] = isEnable;

        }
        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void chkRemainder_CheckStateChanged(object sender, EventArgs e)
        {
            dtpTime.Enabled = chkRemainder.Checked;
            dtpDate.Enabled = chkRemainder.Checked;
        }

        /// <summary>
        /// Lets the host window trigger the same save as the OK button, returning false on cancel
        /// or error.
        /// </summary>
        public override bool OnSave()
        {
            return Save();
        }
    }
}
