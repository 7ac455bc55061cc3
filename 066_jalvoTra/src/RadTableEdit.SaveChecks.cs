/*
 * Save-time checks and grid handlers for a generic table editor whose behaviour depends on the
 * bound table name in data.DataSource.TableName. Changed rows are compared, by ID, with the
 * copyData rows: date columns far from today need the user's confirmation, and dates before 2000
 * are refused. Fax email fields are cleaned and mobile porting fields are refreshed from the
 * database in place, before the rows are saved. Task, company and employee changes are sent to the
 * task, role node and identity API clients. The remaining members keep HasChanges in step with
 * grid edits, colour rows that have errors, apply column default values and open a detail form
 * (chosen through FormName) for new or double-clicked rows.
 */
using ApiClients.IdentityAPI;
using ApiClients.RoleNodeAPI;
using ApiClients.TaskAPI;
using ErpService.Contracts.DTO;
using ErpService.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using WebOrderModel;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = Telerik.WinControls.RadMessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using TaskStatus = ErpService.Contracts.Enums.TaskStatus;


namespace jalvoTra
{
    public partial class RadTableEdit : ipOfficeUserControl
    {
        #region Methods

        /// <summary>
        /// Check If Task Row is Certified
        /// </summary>
        /// <param name="dsChanged">DataSet</param>
        /// <returns>\bool</returns>
        private async Task<bool> TaskRowCheck(DataSet dsChanged)
        {
            bool saved = false;
            // Only a grid bound to the Tasks table sends anything; any other table returns false
            // without a call.
            if (data.DataSource.TableName == "Tasks")
            {
                // Only the first row of the Tasks table is sent, so it expects at least one row
                // there; Rows[0] throws on an empty table.
                DataRow taskRow = dsChanged.Tables["Tasks"].Rows[0];
                var taskId = taskRow.Field<int>("ID");
                // Description and Items are taken from the stored task further down rather than
                // from the row, so the rest of the DTO is rebuilt from row values alone.
                TaskDTO oldTask = await GetOldTask(taskId);
                // Field<int>, Field<bool> and Field<DateTime> throw on DBNull, so every
                // non-nullable column used here must hold a value; only Lastedit may be null.
                var changedTask = new TaskDTO()
                {
                    ID = taskId,
                    WLOperatorID = taskRow.Field<int>("WLOperatorID"),
                    Company = taskRow.Field<int>("Company"),
                    Name = taskRow.Field<string>("Name"),
                    Description = oldTask.Description,
                    EmployeeID = taskRow.Field<int>("EmployeeID"),
                    Priority = taskRow.Field<TaskPriority>("PriorityID"),
                    Status = taskRow.Field<TaskStatus>("StatusID"),
                    TaskGroupID = taskRow.Field<int>("TaskGroupID"),
                    ReminderDateEnabled = taskRow.Field<bool>("ReminderDateEnabled"),
                    IsNew = taskRow.Field<bool>("IsNew"),
                    Note = taskRow.Field<string>("Note"),
                    Created = taskRow.Field<DateTime>("Created"),
                    CreatedUser = taskRow.Field<string>("CreatedUser"),
                    Lastedit = taskRow.Field<DateTime?>("Lastedit"),
                    LasteditUser = taskRow.Field<string>("LasteditUser"),
                    Items = oldTask.Items
                };
                // The method returns true only when UpdateTask reports success; a false result
                // leaves saved at false.
                var res = await taskClient.UpdateTask(changedTask);
                if (res)
                {
                    saved = true;
                }
            }
            return saved;
        }

        private async Task<TaskDTO> GetOldTask(int taskId)
        {
            // Plain pass-through to the task client, used to fetch the stored version of the task
            // being saved.
            return await taskClient.GetTaskById(taskId);
        }

        /// <summary>
        /// On Date Changes
        /// </summary>
        /// <param name="dsChanged">DataRow List</param>
        /// <returns>\bool</returns>
        private bool OnDateChanges(List<DataRow> dsChanged, int months)
        {

            // Snapshot rows against which changed rows are compared by ID, so only new rows or
            // rows whose date really changed trigger the warning.
            EnumerableRowCollection<DataRow> oldCopyData = copyData.AsEnumerable();

            // Date columns checked for every listed table; the next two lists are added only for
            // ddi and faxes.
            List<string> dates = new List<string>() { "Startdate", "Closed", "InvoiceDate", "CostClosedDate", "InvoiceClosedDate" };
            List<string> dates2 = new List<string>() { "PortDate", "PortDateWish" };
            List<string> dates3 = new List<string>() { "PBXStartdate" };
            List<string> dateChanged = new List<string>();

            string tempTableName = data.DataSource.TableName.ToLower();


            // The allowed window is today plus or minus months; with months = 6 and today in
            // March, any date after September of this year or before September of last year counts
            // as far off.
            DateTime addMonths = DateTime.Now.AddMonths(months);
            DateTime subMonths = DateTime.Now.AddMonths(-months);

            string caption = "difference more than " + months + " months";
            string text = string.Empty;
            string passiveTranslationText = "Press OK to accept changes or Cancel to cancel changes";

            // For any other table the method skips all checks and returns true.
            if (tempTableName == "sipextensions" || tempTableName == "ddi" || tempTableName == "faxes" || tempTableName == "dravilor" || tempTableName == "financials")
            {
                switch (tempTableName)
                {
                    case "faxes":
                        dates.AddRange(dates3);
                        break;
                    case "ddi":
                        dates.AddRange(dates2);
                        break;
                }

                foreach (string item in dates)
                {
                    // Rows whose date in this column is null are excluded; the rest must lie
                    // outside the window.
                    IEnumerable<DataRow> changedOrDeletedRow = dsChanged
                        .Where(x => ((x.Field<DateTime?>(item) > addMonths) || (x.Field<DateTime?>(item) < subMonths)) && x.Field<DateTime?>(item) != null);

                    // A far-off row counts if its ID is missing from copyData (a new row) or its
                    // stored value in this column differs, so an old far-off date left untouched
                    // does not warn again.
                    IEnumerable<DataRow> ROW = changedOrDeletedRow.Where(x => !oldCopyData.Any(y => y.Field<int>("ID") == x.Field<int>("ID")) ||
                                        oldCopyData.Any(y =>
                                        y.Field<int>("ID") == x.Field<int>("ID")
                                        && y.Field<DateTime?>(item) != x.Field<DateTime?>(item)
                                        ));

                    if (ROW.Any())
                    {
                        // Each column name is recorded once, in the order of the dates list,
                        // whatever number of rows it affects.
                        dateChanged.Add(item);
                    }
                }

                if (dateChanged.Any())
                {
                    // The first changed column goes into the caption; this text lists the others
                    // so the user sees all of them.
                    string tootlip = "";
                    if (dateChanged.Count() > 1)
                    {
                        // Traced with four columns [Startdate, Closed, InvoiceDate,
                        // CostClosedDate]: this gives "Also columns Closed", the loop adds ",
                        // InvoiceDate" and then " And CostClosedDate". With two columns the loop
                        // does not run and only "Also columns Closed" is kept.
                        tootlip = Translations.Translation.GetTranslation("Also columns")
                            + " " + Translations.Translation.GetTranslation(dateChanged[1]);
                        for (int i = 2; i < dateChanged.Count(); i++)
                        {
                            if (i != dateChanged.Count() - 1)
                            {
                                tootlip += ", ";
                            }
                            else
                            {
                                tootlip += " " + Translations.Translation.GetTranslation("And") + " ";
                            }
                            tootlip += Translations.Translation.GetTranslation(dateChanged[i]);
                        }
                        // The newline separates the column list from the OK/Cancel hint that
                        // follows it in the message.
                        tootlip += "\n";
                    }

                    var form = Telerik.WinControls.RadMessageBox.Show(this, tootlip + Translations.Translation.GetTranslation(passiveTranslationText),
                                    Translations.Translation.GetTranslation(dateChanged[0]) + " " + Translations.Translation.GetTranslation(caption),
                                    MessageBoxButtons.OKCancel, RadMessageIcon.Exclamation);

                    // On Cancel, RejectChanges is applied to the whole DataSet bound to the grid,
                    // so every pending edit in it is discarded, not only the dates, and false
                    // tells the caller to stop.
                    if (form == DialogResult.Cancel)
                    {
                        DataSet ds = (DataSet)RadGridView1.DataSource;
                        ds.RejectChanges();

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Update Company Role Node Async
        /// </summary>
        /// <param name="dsChanged">DataSet</param>
        private void UpdateCompanyRoleNodesAsync(DataSet dsChanged)
        {
            // Without a Companies table in the changes there is nothing to send.
            if (!dsChanged.Tables.Contains("Companies")) return;
            foreach (DataRow dataRow in dsChanged.Tables["Companies"].Rows)
            {
                int companyId = Helper.GetInt(dataRow, "ID");
                // The returned task is discarded without awaiting, so each company call starts and
                // the loop moves on; its completion and any exception are not observed here.
                _ = roleNodeApiClient.UpdateCompanyRoleNode(companyId);
            }
        }

        /// <summary>
        /// Update Employee In Identity
        /// </summary>
        /// <param name="dsChanged">DataSet</param>
        private void UpdateEmployeesInIdentity(DataSet dsChanged)
        {
            // Each changed employee row is sent to the role node and identity services one after
            // another.
            if (dsChanged.Tables.Contains("Employees"))
            {
                foreach (DataRow row in dsChanged.Tables["Employees"].Rows)
                {
                    // The lambda runs on the thread pool, so its awaits do not resume on the
                    // thread that is blocked in Wait further down.
                    var task = Task.Run(async () =>
                    {

                        int employeeID;
                        DateTime? Closed;
                        string login;
                        string emailaddress;

                        // The current values of a deleted row can't be read, so its Original
                        // version supplies ID, Login and EmailAddress, and Closed is left null.
                        if (row.RowState == DataRowState.Deleted)
                        {
                            employeeID = (int)row["ID", DataRowVersion.Original];
                            login = row["Login", DataRowVersion.Original].ToString();
                            emailaddress = row["EmailAddress", DataRowVersion.Original].ToString();
                            Closed = null;
                        }
                        else
                        {
                            employeeID = Helper.GetInt(row, "ID");
                            login = Helper.GetText(row, "Login");
                            emailaddress = Helper.GetText(row, "EmailAddress");
                            Closed = Helper.GetNullableDate(row, "Closed");
                        }
                        // The role node is updated first for every row, deleted ones included,
                        // before any delete below.
                        await roleNodeApiClient.UpdateEmployeeRoleNode(employeeID);
                        // The identity user is updated only when a login is set.
                        if (!string.IsNullOrWhiteSpace(login))
                        {
                            await identityApiClient.UpdateIdentityUser(employeeID, login, emailaddress);
                        }
                        // This reads as (Closed set and in the past) or deleted: a closed employee
                        // is treated like a deleted one, so its role node and identity user are
                        // removed.
                        if (Closed.HasValue && Closed < DateTime.Now || row.RowState == DataRowState.Deleted)
                        {
                            await roleNodeApiClient.DeleteEmployeeRoleNode(employeeID);
                            await identityApiClient.DeleteIdentityUser(employeeID);
                        }
                    });
                    // Wait makes each row finish before the next starts; an exception from the
                    // service calls comes back wrapped in an AggregateException.
                    task.Wait();
                }
            }
        }

        /// <summary>
        /// Check If Data Is Valid
        /// </summary>
        /// <param name="dsChanged">DataSet</param>
        private void FaxesRowCheck(DataSet dsChanged)
        {
            // Changes the Faxes rows in dsChanged in place, so the cleaned values are what gets
            // saved.
            if (dsChanged.Tables.Contains("Faxes"))
            {
                foreach (DataRow dataRow in dsChanged.Tables["Faxes"].Rows)
                {
                    // skal ikke laves for en deleted row, da den kun giver fejl
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        // EmailAddress
                        if (!string.IsNullOrWhiteSpace(dataRow["EmailAddress"].ToString()))
                        {
                            // Slet Newline blandt de Fax emailadresser
                            dataRow["EmailAddress"] = ReplaceNewlines(dataRow["EmailAddress"].ToString());
                        }
                        // UserEmails
                        if (!string.IsNullOrWhiteSpace(dataRow["UserEmails"].ToString()))
                        {
                            // Slet Newline blandt de Fax emailadresser
                            dataRow["UserEmails"] = ReplaceNewlines(dataRow["UserEmails"].ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check for changes to mobile numbers.
        /// </summary>
        /// <param name="dsChanged">DataSet</param>
        private void CheckIfMobilePortStatusIsCurrent(DataSet dsChanged)
        {
            // Only rows in the Modified state are compared; added and deleted mobile rows pass
            // through unchanged.
            if (dsChanged.Tables.Contains("MobileNumbers"))
            {
                foreach (DataRow dataRow in dsChanged.Tables["MobileNumbers"].Rows)
                {
                    if (dataRow.RowState == DataRowState.Modified)
                    {
                        // The LEFT JOIN yields one row per porting record, or one row with null
                        // porting columns when there is none.
                        var rows = MDIMain.GetDataTable(
                            "SELECT mp.[PortDate], mp.[PortdateConfirmed], mn.[LastEdit] FROM Mobile mn (nolock) LEFT JOIN Mobile_Porting mp (nolock) ON mp.MobileId = mn.Id WHERE mn.[ID] = @Id",
                            "@Id", Helper.GetInt(dataRow, "ID"));
                        // Only a single result row is compared; no result, or several porting
                        // rows, leaves the grid row as it is.
                        if (rows.Rows.Count == 1)
                        {
                            var mobileRow = rows.Rows[0];

                            var currentDBPortDateConfirmed = Helper.GetBool(mobileRow, "PortdateConfirmed");
                            var currentDBPortDate = Helper.GetDate(mobileRow, "PortDate");
                            var currentDBLastEdit = Helper.GetDate(mobileRow, "LastEdit");

                            var newPortDateConfirmed = Helper.GetBool(dataRow, "PortdateConfirmed");
                            var newPortDate = Helper.GetDate(dataRow, "PortDate");
                            var newLastEdit = Helper.GetDate(dataRow, "LastEdit");

                            // Mobile number not changed in this transaction. It could own a porting object.
                            if (currentDBLastEdit > newLastEdit)
                            {
                                // Only when the database shows a later LastEdit and a different
                                // confirmed flag are both porting fields taken from the database,
                                // so saving does not undo a change stored since the row was
                                // loaded. Example: database LastEdit 10:05 with PortdateConfirmed
                                // true, row LastEdit 10:00 with false, and the row gets true and
                                // the stored PortDate.
                                if (currentDBPortDateConfirmed != newPortDateConfirmed)
                                {
                                    dataRow["PortdateConfirmed"] = currentDBPortDateConfirmed;
                                    dataRow["PortDate"] = currentDBPortDate;
                                }

                            }
                        }
                    }
                    // Otherwise ... changes will be saved anyway.
                }
            }
        }


        /// <summary>
        /// tjekker om datoerner er gyldige
        /// </summary>
        /// <param name="dsChanged">DataRow List</param>
        /// <returns>\bool</returns>
        private bool IsValidDates(List<DataRow> dsChanged)
        {
            // Same comparison with copyData as in OnDateChanges, so only new or changed dates are
            // validated.
            EnumerableRowCollection<DataRow> oldCopyData = copyData.AsEnumerable();

            // only dates where date is not from this millenia
            string caption = "Date Validation";
            // Shown after the translated column name when a date fails the check.
            string text = "Must be after year2000";

            // Same table filter and column lists as in OnDateChanges; other tables always pass.
            List<string> dates = new List<string>() { "Startdate", "Closed", "InvoiceDate", "CostClosedDate", "InvoiceClosedDate" };
            List<string> dates2 = new List<string>() { "PortDate", "PortDateWish" };
            List<string> dates3 = new List<string>() { "PBXStartdate" };
            string tempTableName = data.DataSource.TableName.ToLower();
            // Compared with the year alone: 31 Dec 1999 fails and 1 Jan 2000 passes.
            const int lowerCapInYears = 2000;

            if (tempTableName == "sipextensions" || tempTableName == "ddi" || tempTableName == "faxes" || tempTableName == "dravilor" || tempTableName == "financials")
            {
                switch (tempTableName)
                {
                    case "faxes":
                        dates.AddRange(dates3);
                        break;
                    case "ddi":
                        dates.AddRange(dates2);
                        break;
                }
                foreach (string columnName in dates)
                {
                    // Null dates are skipped before .Value is read, so the check never reads a
                    // missing date.
                    List<DataRow> dRows = dsChanged.Where(x => x.Field<DateTime?>(columnName) != null && x.Field<DateTime?>(columnName).Value.Year < lowerCapInYears).ToList();

                    // A row counts if its ID is not in copyData or its stored value in this column
                    // differs.
                    IEnumerable<DataRow> ROW = dRows.Where(x => !oldCopyData.Any(y => y.Field<int>("ID") == x.Field<int>("ID")) ||
                                       oldCopyData.Any(y =>
                                       y.Field<int>("ID") == x.Field<int>("ID")
                                       && y.Field<DateTime?>(columnName) != x.Field<DateTime?>(columnName)
                                       ));


                    // The first failing column shows an error and stops the check; later columns
                    // are not examined.
                    if (ROW.Any())
                    {
                        MessageBox.Show(this, Translations.Translation.GetTranslation(columnName) + "  " + Translations.Translation.GetTranslation(text), Translations.Translation.GetTranslation(caption), MessageBoxButtons.OK, RadMessageIcon.Error);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// replacer newline med ingenting
        /// </summary>
        /// <param name="blockOfText">string</param>
        /// <returns>\string</returns>
        private string ReplaceNewlines(string blockOfText)
        {
            // Each line break is removed with nothing put in its place, so "a;\r\nb;\nc" becomes
            // "a;b;c".
            return blockOfText.Replace("\r\n", "").Replace("\n", "").Replace("\r", "");
        }

        private void RadGridView1_ValueChanged(object sender, EventArgs e)
        {
            // Typing in a filter cell of the grid does not mark the data as changed.
            if (sender is BaseGridEditor editor && editor.OwnerElement is GridFilterCellElement) return;
            HasChanges = true;
        }

        private void RadGridView1_RowFormatting(object sender, RowFormattingEventArgs e)
        {
            // build in: Telerik row will be red (ErrorCode() == false)
            // This is done by RowErrorTextNeeded()
            if (!string.IsNullOrWhiteSpace(e.RowElement.Data.ErrorText))
            {
                // A solid red fill marks rows with error text; the Solid gradient style is also
                // what the else branch tests for.
                e.RowElement.DrawFill = true;
                e.RowElement.GradientStyle = GradientStyles.Solid;
                e.RowElement.BackColor = Color.Red;
                e.RowElement.ForeColor = Color.Black;
            }
            else
            {
                // this is how a row is reset to beeing normal
                if (e.RowElement.GradientStyle == GradientStyles.Solid)
                {
                    // Clearing the local values brings back the theme's colours for a row that was
                    // red before and is now valid.
                    e.RowElement.ResetValue(LightVisualElement.BackColorProperty, ValueResetFlags.Local);
                    e.RowElement.ResetValue(LightVisualElement.ForeColorProperty, ValueResetFlags.Local);
                    e.RowElement.ResetValue(LightVisualElement.GradientStyleProperty, ValueResetFlags.Local);
                    e.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
                }

                // apply MyColumnFormattings
                if ((!(e.RowElement.Data.DataBoundItem is null)) && !(data is null))
                {
                    // The column formattings come from the table edit whose table name matches the
                    // row's own table, so child rows get their own rules.
                    Helper.ApplyColumnFormatting(e, ((DataRowView)e.RowElement.Data.DataBoundItem).Row, data.GetTableEditFromTableName(((DataRowView)e.RowElement.Data.DataBoundItem).Row.Table.TableName).ColumnFormattings);
                }
            }
        }

        /// <summary>
        /// Gives the name of the detail form for the current program, or an empty or null value
        /// when none applies.
        /// </summary>
        public string FormName
        {
            get
            {
                string formName = program.FormName;

                if (string.IsNullOrWhiteSpace(formName))
                {
                    // When the program names no form, the Company menu entries fall back to fixed
                    // forms.
                    if (program.MenuName.Equals("Company")) formName = "frmCompany";
                    else if (program.MenuName.IsEquals("Company Setup")) formName = "frmCompanySetup";
                }

                if (!string.IsNullOrWhiteSpace(formName))
                {
                    // Several list forms map to the detail form that edits a single record.
                    if (formName == "frmRadTaskDetailNew")
                    {
                        formName = "frmRadTaskDetail";
                    }
                    else if (formName == "frmOrderTasks")
                    {
                        formName = "frmRadOrderTaskDetail";
                    }
                    else if (formName == "frmPortings")
                    {
                        formName = "frmPortingDetail";
                    }
                    else if (formName == "frmOrder")
                    {
                        formName = "RFrmOrder";
                    }
                }

                return formName;
            }
        }

        public override void OnNew()
        {
            // For this program ID only a notice is shown and no row is created.
            if (program.ID == 7)
            {
                Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Mobil oprettelser skal ske gennem den nye mobil fane."), "", MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }
            if (!string.IsNullOrWhiteSpace(FormName))
            {
                // frmOrderTaskDetail and frmCompanySetup, and any form that inherits
                // frmRadTableEdit, skip the dedicated form and fall through to the in-grid new row
                // below.
                if (FormName != "frmOrderTaskDetail" && FormName != "frmCompanySetup")
                {
                    if (!FormLoader.IsInheritsFrom(FormName, typeof(frmRadTableEdit)))
                    {
                        // TableEditEvents.OnNewProgram can veto the new record, in which case
                        // nothing opens.
                        if (!TableEditEvents.OnNewProgram(program)) return;

                        mdiChild newForm = FormLoader.CreateForm(program, FormName);

                        newForm.Program = program;
                        RadMain.Instance.OpenForm(
                            program,
                            newForm,
                            null,
                            null,
                            this.RadProgram.Parameter);

                        return;
                    }
                }
            }

            // In edit mode a new row is made in the first table of the grid DataSet, filled with
            // defaults and shown in the create form.
            if (!base.RadProgram.program.ReadOnly)
            {
                DataSet ds = (DataSet)RadGridView1.DataSource;

                // Without a bound DataSet there is no table to make a row in.
                if (ds == null)
                {
                    return;
                }
                var newRow = ds.Tables[0].NewRow();
                SetDefaultValues(program.ID, new[] { newRow });
                PrepareNewRow(newRow);
                DialogResult form = OpenCreateOrEditForm(newRow, true);
                // The row is added at position 0 only after OK, so Cancel leaves the table
                // untouched.
                if (form == DialogResult.OK) ds.Tables[0].Rows.InsertAt(newRow, 0);
            }
            else if (program.EditInFormWhenReadonly)
            {
                // Read-only programs may still edit through the form; passing -1 lets the id
                // overload build a fresh row when no stored row has that id.
                OpenCreateOrEditForm(-1);
            }
        }

        private void SetDefaultValues(int erpProgramId, DataRow[] datarows)
        {
            // Without column formattings from the login result no defaults are set.
            if (Helper.loginResult.ColumnFormattings is null) return;

            // Only formattings for this program are used.
            var formattingsToApply = Helper.loginResult.ColumnFormattings.Where(w => w.jalvoTraID == erpProgramId).ToArray();
            var parameters = Helper.GetDefaultParameters().ToArray();
            foreach (var formatting in formattingsToApply)
            {
                if (formatting.FormattingID == 1) //DEFAULT VALUE
                {
                    // The column is looked up on the table of the first row, so datarows must be
                    // non-empty and all from that table; a missing column throws with a message
                    // naming table and column.
                    if (!datarows[0].Table.Columns.Contains(formatting.ColumnName))
                        throw new Exception("Table '" + datarows[0].Table.TableName + "' does not contain column '" + formatting.ColumnName + "'. Check for jalvoTraColumnFormattings ");
                    object val = null;
                    // The value is trimmed and lowercased only for the parameter lookup; a null
                    // value becomes empty and matches no parameter.
                    string search = formatting?.FormattingValue?.ToLower()?.Trim() ?? "";
                    if (search.StartsWith("@"))
                    {
                        // The parameter array holds names in its first half and values in its
                        // second: with six entries, name i (0 to 2) has its value at i + 3.
                        for (int i = 0; i < parameters.Length / 2; i++)
                        {
                            if (parameters[i] != null && search.Equals(parameters[i]))
                            {
                                // The matched value is converted to the column's data type, and
                                // the first match wins.
                                val = Convert.ChangeType(parameters[i + parameters.Length / 2], datarows[0].Table.Columns[formatting.ColumnName].DataType);
                                break;
                            }
                        }
                    }

                    // With no parameter match the raw FormattingValue, not the lowercased one, is
                    // converted to the column type.
                    if (val == null)
                        val = Convert.ChangeType(formatting.FormattingValue, datarows[0].Table.Columns[formatting.ColumnName].DataType);
                    // Every row gets the same value.
                    foreach (var datarow in datarows)
                        datarow[formatting.ColumnName] = val;
                }
            }
        }

        private void OpenCreateOrEditForm(int rowid)
        {
            // Loads one record by id from the program's table, or nothing when the id matches no
            // row.
            DataTable dataTable = MDIMain.GetDataTable("Select * from " + program.TableNameforSQL() + " with (nolock) Where Id  = @Id", "@Id", rowid);
            // The loaded table gets the program's table name.
            dataTable.TableName = program.TableName;

            DataRow dataRow = null;
            if (dataTable.Rows.Count > 0)
            {
                dataRow = dataTable.Rows[0];
            }
            else
            {
                // With no stored record a detached new row is prepared, and its Detached state
                // tells the form it is a create.
                dataRow = dataTable.NewRow();
                PrepareNewRow(dataRow);
            }

            DialogResult form = OpenCreateOrEditForm(dataRow, dataRow.RowState == DataRowState.Detached);

            // Only OK saves; Cancel drops the loaded or new row.
            if (form == DialogResult.OK)
            {
                // A new row is added to the table only now, so SaveDataTable inserts it; an
                // existing row is saved with its edits.
                if (dataTable.Rows.Count == 0)
                {
                    dataTable.Rows.Add(dataRow);
                }

                MDIMain.SaveDataTable(dataTable);

                // After saving, the change flag is cleared and the grid is reloaded.
                HasChanges = false;

                OnRefresh();
            }
        }

        private void RadGridView1_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            // The selected row is handed to EditSelectedGridRow first, before any of the checks
            // below.
            this.EditSelectedGridRow();

            if (data is null)
            {
                return;
            }

            if (e.Row.DataBoundItem is null)
            {
                return;
            }

            // The loop climbs from the clicked row through its parents until it finds one from the
            // main table, so a double click on a child row opens its parent record.
            for (IHierarchicalRow iRow = e.Row; iRow != null; iRow = iRow.Parent)
            {
                var row = iRow as GridViewRowInfo;
                if (row != null && row.DataBoundItem != null && ((DataRowView)row.DataBoundItem).Row.Table.TableName == data.DataSource.TableName)
                {
                    if (!string.IsNullOrWhiteSpace(FormName))
                    {
                        // The row must have an integer Id column; the same value goes to the form
                        // factory and to SelectedRowId.
                        var selectedRowId = (int)((DataRowView)row.DataBoundItem).Row["Id"];
                        var form = FormLoader.CreateForm(program, FormName, selectedRowId);
                        form.SelectedRow = ((DataRowView)row.DataBoundItem).Row;
                        form.SelectedRowId = (int)((DataRowView)row.DataBoundItem).Row["Id"];
                        form.Program = program;
                        // DisableEditing is set to true before the detail form opens.
                        DisableEditing = true;
                        AttachedFileId attachedFileId = null;
                        // The attached-file context is reused only when the file host still points
                        // at this record id; otherwise null is passed.
                        if (RadMain.Instance.attachedFileHost1.CurrentRecordId.Id == form.SelectedRowId) //The row might have changed! Verify the attached file. 
                            attachedFileId = RadMain.Instance.attachedFileHost1.CurrentRecordId.CopyForProgram();
                        RadMain.Instance.OpenForm(
                            program,
                            form,
                            GetDocTarget(),
                            attachedFileId ,
                            this.RadProgram.Parameter);

                        // Only the first matching ancestor opens a form.
                        return;
                    }
                }
            }
        }

        #endregion
        private void RadGridView1_GroupSummaryEvaluate(object sender, GroupSummaryEvaluationEventArgs e)
        {
            if (e.Group is null)
            {
            }
        }
    }
}
