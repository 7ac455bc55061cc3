/*
 * Runs the ribbon commands of a leads grid. Command strings are routed to actions that import
 * leads from Excel, add a fiber status to lead comments, dial a lead and count the call, open an
 * appointment form, or open one window listing incorrect leads. Both imports read one or more
 * spreadsheets and index existing database rows in a dictionary keyed by normalized values. Each
 * spreadsheet row is then matched against that index. New leads are collected in an empty
 * Leads-shaped table and saved in one call, while updates are collected as SQL strings with
 * parameter names and values and run only after the user confirms. SelectedRow and
 * RadProgram.MdiChild are the shared state, and during imports the grid cursor shows a wait cursor
 * until a finally block resets it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalvoTra;
using jalvoTra.RibbonClasses;
using Translations;
using WebOrderModel;
using WebOrderModel.WCFServiceClasses;
using DocumentHelper;
using System.Windows.Forms;
using Telerik.WinControls;
using jalvano.Leads;
using MyDictionary = System.Collections.Generic.Dictionary<string, string>;


namespace jalvano.RibbonClasses
{
    /// <summary>
    /// Ribbon handler for the Leads grid; the only field it keeps is the flag that limits the
    /// incorrect-leads window to one open instance.
    /// </summary>
    class Leads : RibbonClass
    {
        /// <summary>
        /// Set by CheckAllData when it opens the window and cleared by form_FormClosed, so a second
        /// CheckData click does nothing while the window is open.
        /// </summary>
        bool IsRunning = false;

        /// <summary>
        /// Trims the command text before matching, so a command with stray spaces still matches;
        /// any text not listed here is ignored.
        /// </summary>
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            string cmd = command.Command.Trim();

            switch (cmd)
            {
                case "ImportData":
                    ImportFromExcel();
                    break;
                case "ImportFiberStatus":
                    ImportFiberStatus();
                    break;
                case "CheckData":
                    CheckAllData();
                    break;
                case "CallLead":
                    DialNumber();
                    break;
                case "MakeAppointment":
                    // The appointment command opens the sale-appointment form for the selected
                    // row.
                    CreateCompany();

                    break;
            }

        }

        /// <summary>
        /// Hands the selected row to the appointment form and calls SaveChanges before the form is
        /// shown modally, so the form opens only after that call returns.
        /// </summary>
        private void CreateCompany()
        {
            var frmAppointment = new frmMakeSaleAppointment();

            frmAppointment.selectedRow = SelectedRow;
            SaveChanges();
            frmAppointment.ShowDialog();
        }

        /// <summary>
        /// Offers up to two numbers, Phone and ContactPhone, skipping blank ones. With two numbers
        /// the user picks one in a combo, with one it is dialled directly, and with none nothing
        /// happens. The chosen entry's Value holds the bare number, which is passed on as text.
        /// </summary>
        private void DialNumber()
        {

            var options = new List<NamedValue>();
            var phoneNr = SelectedRow["Phone"].ToString().Trim();
            if (!string.IsNullOrWhiteSpace(phoneNr))
            {
                options.Add(new NamedValue(1, Translation.GetTranslation("Phone") + " : " + phoneNr, phoneNr));
            }
            phoneNr = SelectedRow["ContactPhone"].ToString().Trim();
            if (!string.IsNullOrWhiteSpace(phoneNr))
            {
                options.Add(new NamedValue(2, Translation.GetTranslation("ContactPhone") + " : " + phoneNr, phoneNr));
            }

            NamedValue mylead = null;
            if (options.Count > 1)
            {
                mylead = frmChooseOrderType.ShowOptionsCombo(Translation.GetTranslation("Dial Number"), SelectedRow["Name"].ToString(), -1, options.ToArray());
            }
            else if (options.Count > 0)
            {
                mylead = options[0];
            }

            // If the combo yields null, no call is made and NumberCalls stays unchanged.
            if (mylead != null) DialNumber(mylead.Value.ToString());
        }

        /// <summary>
        /// Dials the trimmed number, then counts the call on the selected row. A DBNull NumberCalls
        /// becomes 1; otherwise the stored value is cast to int and raised by one, for example 3
        /// becomes 4. HasChanges is then set on the active child form to flag the edited row.
        /// </summary>
        public void DialNumber(string selectedvalue)
        {
            var SelectedNumber = selectedvalue.Trim();
            var Description = "Kunde <" + SelectedNumber + ">";
            Helper.DialNumber(SelectedNumber, Description);
            if (SelectedRow.IsNull("NumberCalls"))
            {
                SelectedRow["NumberCalls"] = 1;
            }
            else
            {
                SelectedRow["NumberCalls"] = (int)SelectedRow["NumberCalls"] + 1;
            }
            RadProgram.MdiChild.HasChanges = true;
        }

        /// <summary>
        /// Appends a fiber status line to the comments of matching leads. It indexes the operator's
        /// active leads, reads each chosen spreadsheet, matches rows by CVR or by an address key,
        /// and queues one parameterized UPDATE per matched lead. The UPDATEs run only if the user
        /// confirms.
        /// </summary>
        private void ImportFiberStatus()
        {
            var filenames = Helper.OpenFileDialogMulti("Import an excel file", "All files (*.xls, *.xlsx)|*.xls;*.xlsx");

            // A null file list ends the import before the cursor is changed or any data is loaded.
            if (filenames == null) return;
            DataTable dtLeads = null;
            Dictionary<string, DataRow> hLeadList = new Dictionary<string, DataRow>();

            try
            {
                ((frmRadTableEdit)RadProgram.MdiChild).RadGrid.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                int myRowsCount = 0;
                int AlreadyRecord = 0;
                List<string> sqlCommands = new List<string>();
                var parametersNames = new List<object>();
                var parametersValues = new List<object>();

                // Loads this operator's leads that are not tombstoned and whose TaskStatusID is
                // not 4. The columns are aliased to the spreadsheet names Firmanavn, Adresse and
                // Postnr, so GetRowKey can build the same key from database rows and Excel rows.
                dtLeads = MDIMain.GetDataTable("select Id,Name as Firmanavn,cvrnr,StreetName as Adresse,PostalCode as Postnr from Leads with (nolock) where  TaskStatusID !=4 AND Tombstone IS NULL AND WLOperatorID = @wloperatorid", "@wloperatorid", Helper.loginResult.System.WLOperatorId);

                // Each lead is indexed by its trimmed CVR when it has one, otherwise by its
                // address key; a later lead with the same key replaces the earlier one.
                foreach (DataRow row in dtLeads.Rows)
                {
                    if (!string.IsNullOrWhiteSpace(row["cvrnr"].ToString()))
                    {
                        hLeadList[row["cvrnr"].ToString().Trim()] = row;
                    }
                    else
                    {
                        hLeadList[GetRowKey(row)] = row;
                    }
                }
                foreach (var inFN in filenames)
                {
                    if (string.IsNullOrWhiteSpace(inFN))
                    {
                        continue;
                    }
                    DataSet inDs = DocumentHelper.DevEx.ExcelService.GetDataSetFromFile(inFN, true);

                    if (inDs.Tables.Count <= 0)
                    {
                        continue;
                    }

                    // Renames alternate headers to the expected names before the column check, so
                    // both HaveRequiredFields and GetRowKey find them.
                    if (inDs.Tables[0].Columns.Contains("Vejnavn")) inDs.Tables[0].Columns["Vejnavn"].ColumnName = "Adresse";
                    if (inDs.Tables[0].Columns.Contains("Navn")) inDs.Tables[0].Columns["Navn"].ColumnName = "Firmanavn";
                    if (inDs.Tables[0].Columns.Contains("Postnummer")) inDs.Tables[0].Columns["Postnummer"].ColumnName = "Postnr";

                    // Only the first sheet is checked. On failure the message is shown and break
                    // stops this file and all later ones, but updates already queued from earlier
                    // files still reach the confirmation.
                    if (!HaveRequiredFields(inDs.Tables[0], new List<string>() { "Adresse", "Postnr", "Firmanavn", "CVRnr", "Fiberstatus SE Wholesale" }))
                    {
                        break;
                    }

                    foreach (DataTable tb in inDs.Tables)
                    {

                        foreach (DataRow row in tb.Rows)
                        {

                            DataRow dra = null;


                            // Rows that have a CVR are looked up only by CVR; rows without one are
                            // looked up by the address key.
                            if (!string.IsNullOrWhiteSpace(row["CVRnr"].ToString()))
                                hLeadList.TryGetValue(row["CVRnr"].ToString(), out dra);
                            else
                                hLeadList.TryGetValue(GetRowKey(row), out dra);

                            // Rows that match no lead are counted here and skipped; this count
                            // only enlarges the total shown in the confirmation prompt.
                            if (dra == null)
                            {
                                AlreadyRecord++;
                                continue;
                            }

                            // The text starts with a newline, so the status goes on its own line
                            // under any existing comments.
                            var cmd = Environment.NewLine + "Fiber Status : " + row["Fiberstatus SE Wholesale"].ToString().Trim();
                            int id = (int)dra["Id"];
                            // Parameter names come from the lead id, so id 42 gives
                            // @commentsPara42 and @idPara42. The check below skips a second
                            // spreadsheet row for the same lead, so each lead gets one command and
                            // one pair of parameters.
                            var companyCommentsPara = "@commentsPara" + id;
                            var companyIdPara = "@idPara" + id;
                            if (parametersNames.Contains(companyIdPara)) continue;
                            // The WHERE clause leaves out leads whose comments already contain
                            // "Fiber Status :", so running the import again does not add a second
                            // line; such leads are still counted in myRowsCount.
                            sqlCommands.Add("update Leads set Comments = ISNULL(comments,'') + " + companyCommentsPara + "  where  Id = " + companyIdPara + " AND  ISNULL(Comments,'') not like '%Fiber Status :%' ");
                            // Names and values go into two lists in the same order. They are
                            // joined later into one array holding all names first and then all
                            // values.
                            parametersNames.Add(companyCommentsPara);
                            parametersNames.Add(companyIdPara);
                            parametersValues.Add(cmd);
                            parametersValues.Add(id);
                            myRowsCount++;
                        }
                    }
                }
                // The prompt appears only when at least one lead matched. With 3 matched and 2
                // unmatched rows it reads "3 of 5 rows found, Do you want to update ?".
                if (dtLeads != null && myRowsCount > 0 && RadMessageBox.Show(myRowsCount + " of " + (AlreadyRecord + myRowsCount) + " " + Translation.GetTranslation("rows found, Do you want to update ?"),
                    Translation.GetTranslation(RadProgram.MdiChild.Text), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {

                    parametersNames.AddRange(parametersValues);

                    MDIMain.ExecuteNonQuery(EnumSelectDB.EDBTender, sqlCommands.ToArray(), parametersNames.ToArray());
                    // Reloads the grid so the new comments are shown.
                    RadProgram.MdiChild.OnRefresh();
                }
            }
            finally
            {
                ((frmRadTableEdit)RadProgram.MdiChild).RadGrid.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Builds a lower-case key from the trimmed address, name and postal code, each followed by
        /// an underscore. For example "Main St 1", "Acme" and "1000" give "main st 1_acme_1000_".
        /// This works on database rows because of the column aliases and on Excel rows because of
        /// the header renames.
        /// </summary>
        private string GetRowKey(DataRow row)
        {
            return (row["Adresse"].ToString().Trim() + "_" + row["Firmanavn"].ToString().Trim() + "_" + row["Postnr"].ToString().Trim() + "_").ToLower();
        }

        /// <summary>
        /// Compares column names without regard to case and collects every missing required field
        /// before reporting, so the user sees all gaps at once. An empty required list returns
        /// true.
        /// </summary>
        private bool HaveRequiredFields(DataTable dataTable, List<string> requiredFieldsList)
        {


            List<string> myMissed = new List<string>();

            var columns = new DataColumn[dataTable.Columns.Count];
            dataTable.Columns.CopyTo(columns, 0);

            foreach (var field in requiredFieldsList)
            {
                if (columns.Where(col => col.ColumnName.Equals(field, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault() == null)
                    myMissed.Add(field);
            }

            bool result;
            if (myMissed.Count > 0)
            {
                string msg = "The following columns should be exist in excel file ( ";
                foreach (var myField in myMissed)
                    msg += myField + ",";
                // Drops the comma after the last field, so missing Postnr and CVRnr are listed as
                // "( Postnr,CVRnr )".
                msg = msg.Remove(msg.Length - 1);
                msg += " )";

                RadMessageBox.Show(Translation.GetTranslation(msg));
                result = false;
            }
            else
                result = true;

            return result;
        }

        /// <summary>
        /// Imports leads from spreadsheets. The user picks files, import options and a campaign.
        /// Rows not already known as a company or lead are added as new leads. Known leads may
        /// receive a missing phone or email through batched UPDATEs once the user confirms.
        /// </summary>
        private void ImportFromExcel()
        {
            var filenames = Helper.OpenFileDialogMulti("Import an excel file", "All files (*.xls, *.xlsx)|*.xls;*.xlsx");

            if (filenames == null) return;
            frmLeadImportOptions frm = new frmLeadImportOptions();

            if (frm.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            try
            {

                // The WHERE 1=2 query returns no rows but gives the Leads schema, so NewRow
                // creates rows with the right columns for SaveDataTable to insert.
                DataTable myLeads = MDIMain.GetDataTable("SELECT * FROM Leads WITH (NOLOCK) WHERE 1=2 ");

                // Filter names are lowercased below, and any new lead whose name contains one of
                // them is skipped through IsFiltered.
                DataTable leadsFilters = MDIMain.GetDataTable("SELECT Name FROM LeadFilters WITH (NOLOCK) WHERE WLOperatorID = @wloperatorid", "@wloperatorid", Helper.loginResult.System.WLOperatorId);


                string companyCmdStr = string.Empty;
                // Both selects return the same columns, so they can be combined with UNION ALL.
                // Source marks where each row came from, and AddressKey joins street and district
                // or city without a separator.
                string companyCmdSelect = @"SELECT Id, 'Company' as Source,Name, CVR, Phone, Email,PostalCode,ISNULL(Street,'') + ISNULL(DistrictName,'') AddressKey FROM Companies WITH (NOLOCK) WHERE WLOperatorID = @wloperatorid";
                string leadCmdStr = @"SELECT Id, 'Leads' as Source,Name, CVRnr CVR ,Phone, Email,PostalCode,ISNULL(StreetName,'') + ISNULL(City,'') AddressKey FROM leads WITH (NOLOCK) WHERE WLOperatorID = @wloperatorid AND Tombstone IS NULL";

                // OnlyCustomers compares against companies only and OnlyLeads against leads only;
                // otherwise both sets are used.
                if (frm.OnlyCustomers)
                {
                    companyCmdStr = companyCmdSelect;

                }
                else if (frm.OnlyLeads)
                {
                    companyCmdStr = leadCmdStr;

                }
                else
                {
                    companyCmdStr = string.Format("{0}  UNION ALL {1}", companyCmdSelect, leadCmdStr);
                }

                DataTable result = MDIMain.GetDataTable(companyCmdStr, "@wloperatorid", Helper.loginResult.System.WLOperatorId);

                // Maps normalized keys to "Source_Id", such as "Leads_17" or "Company_5". Name,
                // CVR, phone, email, name plus postal code, and name plus postal code plus address
                // all share one key space, so a key shared by two rows keeps the later row.
                MyDictionary hCompanyList = new MyDictionary();
                foreach (DataRow row in result.Rows)
                {
                    var source = row["Source"].ToString() + "_" + row["Id"].ToString();
                    var Name = row["Name"].ToString().Trim().ToLower();
                    hCompanyList[Name] = source;
                    if (row["CVR"].ToString().Trim().Length > 0) hCompanyList[row["CVR"].ToString().Trim().ToLower()] = source;
                    if (row["Phone"].ToString().Trim().Length > 0) hCompanyList[row["Phone"].ToString().Trim().ToLower()] = source;
                    if (row["Email"].ToString().Trim().Length > 0) hCompanyList[row["Email"].ToString().Trim().ToLower()] = source;
                    if (row["PostalCode"].ToString().Trim().Length > 0) hCompanyList[Name + row["PostalCode"].ToString().Trim().ToLower()] = source;
                    if (row["AddressKey"].ToString().Trim().Length > 0)
                    {
                        // Despite its name, this variable holds the full address key. It has the
                        // same shape as the spreadsheet key built later, for example "acme" +
                        // "1000" + "main st 1" + "copenhagen".
                        string cvr = Name + row["PostalCode"].ToString().Trim().ToLower() + row["AddressKey"].ToString().Trim().ToLower();
                        hCompanyList[cvr] = source;
                    }
                }

                List<string> leadsFilterList = new List<string>();
                foreach (DataRow row in leadsFilters.Rows)
                {
                    leadsFilterList.Add(row[0].ToString().Trim().ToLower());
                }

                int myRowsCount = 0;
                int AlreadyRecord = 0;
                int UpdatedRecords = 0;
                List<string> sqlCommands = new List<string>();
                var parametersValues = new Dictionary<object, object>();

                DataTable ldCampaigns = MDIMain.GetDataset("LeadCampaigns").Tables[0];

                // Campaigns are limited to the current operator, and each campaign Id serves as
                // both key and value.
                var oplist = ldCampaigns.Rows.Cast<DataRow>().Where(x => x.Field<int>("WLOperatorID") == Helper.loginResult.System.WLOperatorId).Select(s => new NamedValue((int)s["Id"], s["Name"].ToString(), (int)s["Id"])).ToList();

                // A blank NamedValue is put first; LeadCampaignID is set later only when the
                // chosen entry has a non-null Value.
                oplist.Insert(0, new NamedValue());

                var selectedCampaign = frmChooseOrderType.ShowOptionsCombo(Translation.GetTranslation("Leads"), Translation.GetTranslation("Choose the Campaign"),
                                                                          0, oplist.ToArray());
                // A null campaign choice ends the import before any file is read; the finally
                // block still resets the cursor.
                if (selectedCampaign == null) return;
                ((frmRadTableEdit)RadProgram.MdiChild).RadGrid.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                foreach (var inFN in filenames)
                {
                    if (string.IsNullOrEmpty(inFN))
                    {
                        continue;
                    }

                    DataSet inDs = DocumentHelper.DevEx.ExcelService.GetDataSetFromFile(inFN, true);

                    // The first sheet is checked for required columns; like the fiber import, a
                    // failed check stops all remaining files. Other sheets lacking the read
                    // columns are skipped.
                    if (!HaveRequiredFields(inDs.Tables[0], new List<string>() { "Adresse", "Postnr", "Bynavn", "Firmanavn", "CVRnr" }))
                    {
                        break;
                    }
                    foreach (DataTable tb in inDs.Tables)
                    {
                        // Non-empty sheets without address, postal code and city columns are
                        // skipped; empty sheets pass and add nothing.
                        if (tb.Rows.Count > 0 && !HaveRequiredFields(tb, new List<string>() { "Adresse", "Postnr", "Bynavn" })) continue;
                        string key = "";
                        string email = "";
                        string phone = string.Empty;
                        foreach (DataRow row in tb.Rows)
                        {

                            // Cleared for every row, so the CVR, phone or email of one row is
                            // never used for the next.
                            key = "";
                            email = "";
                            phone = string.Empty;

                            DataRow dr = myLeads.NewRow();

                            // Column names are given in lower case here; DataTable column lookup
                            // matches the spreadsheet headers regardless of case.
                            if (tb.Columns.Contains("firmanavn")) dr["Name"] = row["firmanavn"].ToString().Trim();
                            if (tb.Columns.Contains("cvrnr") && !string.IsNullOrWhiteSpace(row["cvrnr"].ToString()))
                            {
                                key = row["cvrnr"].ToString().Trim();
                                dr["CVRnr"] = key;
                            }
                            if (tb.Columns.Contains("telefon") && !string.IsNullOrWhiteSpace(row["telefon"].ToString()))
                            {
                                phone = row["telefon"].ToString().Trim();
                                dr["Phone"] = phone;
                            }
                            if (tb.Columns.Contains("mail") && !string.IsNullOrWhiteSpace(row["mail"].ToString()))
                            {
                                email = row["mail"].ToString().Trim();
                                dr["Email"] = email;
                            }

                            dr["PostalCode"] = row["postnr"].ToString().Trim();
                            dr["StreetName"] = row["adresse"].ToString().Trim();
                            dr["City"] = row["bynavn"].ToString().Trim();

                            // bKey is true when the row's CVR is already known. For example, a
                            // known CVR with a known name and a blank phone gives bKey and bName
                            // both true, so the row can still be added if its address key is new.
                            bool bKey = !string.IsNullOrEmpty(key) && hCompanyList.ContainsKey(key.ToLower());
                            bool bName = hCompanyList.ContainsKey(dr["Name"].ToString().ToLower()) && (string.IsNullOrWhiteSpace(phone) || !hCompanyList.ContainsKey(phone.ToLower()));
                            string addressKey = dr["Name"].ToString().ToLower() + dr["PostalCode"].ToString().ToLower() + dr["StreetName"].ToString().ToLower() + dr["City"].ToString().ToLower();

                            // A row is added only when its address key is unknown and it has no
                            // known CVR key or bName holds; every case must also pass the name
                            // filter. bName needs the name to be known and the phone to be empty
                            // or unknown.
                            if (((!bKey || bName) & !hCompanyList.ContainsKey(addressKey)) && !IsFiltered(leadsFilterList, dr["Name"].ToString().ToLower()))
                            {
                                myRowsCount++;
                                // The new lead's keys are registered as "Leads_0", so later rows
                                // with the same values, in this or another file, count as
                                // existing. Their id resolves to 0, so no update is built for
                                // them.
                                hCompanyList[dr["Name"].ToString().ToLower()] = "Leads_0";
                                hCompanyList[addressKey] = "Leads_0";
                                if (!string.IsNullOrEmpty(key)) hCompanyList[key.ToLower()] = "Leads_0";
                                if (!string.IsNullOrEmpty(email)) hCompanyList[email.ToLower()] = "Leads_0";
                                if (!string.IsNullOrEmpty(phone)) hCompanyList[phone.ToLower()] = "Leads_0";
                                if (tb.Columns.Contains("fornavn") && tb.Columns.Contains("efternavn")) dr["ContactPerson"] = (row["fornavn"].ToString().Trim() + " " + row["efternavn"].ToString().Trim()).Trim();
                                // A kontaktperson column takes precedence over the first and last
                                // name combined above.
                                if (tb.Columns.Contains("kontaktperson")) dr["ContactPerson"] = row["kontaktperson"].ToString().Trim();
                                if (selectedCampaign != null && selectedCampaign.Value != null)
                                    dr["LeadCampaignID"] = selectedCampaign.Value;
                                if (tb.Columns.Contains("telefon")) dr["Phone"] = row["telefon"].ToString().Trim();
                                // New leads always get TaskStatusID 1 and TaskPrioritiesID 3.
                                dr["TaskStatusID"] = 1;
                                dr["TaskPrioritiesID"] = 3;
                                if (tb.Columns.Contains("mail")) dr["Email"] = row["mail"].ToString();
                                int iN;
                                // NumberCalls is set only when the cell parses as an integer, so
                                // "3" gives 3 and text leaves the column empty.
                                if (tb.Columns.Contains("antal opkald") && row["antal opkald"].ToString().Trim().Length > 0 && int.TryParse(row["antal opkald"].ToString().Trim(), out iN))
                                    dr["NumberCalls"] = iN;
                                if (tb.Columns.Contains("note") && row["note"].ToString().Trim().Length > 0)
                                    dr["Comments"] = row["note"].ToString().Trim();

                                myLeads.Rows.Add(dr);
                            }
                            else if (!string.IsNullOrWhiteSpace(phone) || !string.IsNullOrWhiteSpace(email))
                            {
                                string cmd = GetUpdateSql(hCompanyList, dr, addressKey, parametersValues);
                                if (!string.IsNullOrWhiteSpace(cmd))
                                {
                                    UpdatedRecords++;
                                    sqlCommands.Add(cmd);
                                }
                                else
                                    AlreadyRecord++;
                            }
                            else
                            {
                                AlreadyRecord++;
                            }
                        }
                    }
                }
                // New rows are saved in one call. The message total counts new and existing rows
                // but not updates, for example "5 of 8 rows are imported".
                if (myRowsCount > 0)
                {
                    MDIMain.SaveDataTable(myLeads);
                    RadProgram.MdiChild.OnRefresh();
                    RadMessageBox.Show(myRowsCount + " of " + (AlreadyRecord + myRowsCount) + " rows are imported", Translation.GetTranslation("Leads"), MessageBoxButtons.OK, RadMessageIcon.Info);
                }

                // This total also includes updates, so 5 new rows, 2 updates and 3 existing rows
                // give "2 of 10".
                if (UpdatedRecords > 0 && RadMessageBox.Show(UpdatedRecords + " of " + (AlreadyRecord + myRowsCount + UpdatedRecords) + " " + Translation.GetTranslation("rows found, Do you want to update ?"),
                    Translation.GetTranslation(RadProgram.MdiChild.Text), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {

                    // Commands are split into batches of 500, and each batch gets the parameters
                    // that its own commands use.
                    var splitedUpdateSqlCommands = SplitList<string>(sqlCommands);
                    foreach (var updateCmd in splitedUpdateSqlCommands)
                    {
                        // Parameter names are found by splitting each command on spaces.
                        // GetUpdateSql always puts a space after a name such as @P17, and exact
                        // token matching keeps @P1 from matching @P17.
                        var batchTokens = new HashSet<string>(updateCmd.SelectMany(c => c.Split(' ')));
                        var batchParameters = parametersValues.Where(p => batchTokens.Contains(p.Key.ToString())).ToList();
                        // The arguments hold the batch's parameter names first and then their
                        // values in the same order.
                        MDIMain.ExecuteNonQuery(EnumSelectDB.EDBTender, updateCmd.ToArray(), 300, batchParameters.Select(p => p.Key).Concat(batchParameters.Select(p => p.Value)).ToArray());
                    }
                    RadProgram.MdiChild.OnRefresh();
                }
            }
            finally
            {
                ((frmRadTableEdit)RadProgram.MdiChild).RadGrid.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Splits a list into consecutive chunks of at most size items. For example, 1203 commands
        /// give chunks of 500, 500 and 203, and an empty list gives no chunks.
        /// </summary>
        public static List<List<T>> SplitList<T>(List<T> inputList, int size = 500)
        {
            List<List<T>> result = new List<List<T>>();
            for (int i = 0; i < inputList.Count; i += size)
                result.Add(inputList.GetRange(i, Math.Min(size, inputList.Count - i)));
            return result;
        }

        private string GetUpdateSql(MyDictionary hCompanyList, DataRow newrow, string addressKey, Dictionary<object, object> parametersValues)
        {


            string myPhone = newrow["Phone"].ToString();
            string myEmail = newrow["Email"].ToString();
            int rowId = GetLeadsRowId(hCompanyList, newrow, addressKey);
            string SqlCmd = string.Empty;
            if (rowId != 0)
            {
                string condition = string.Empty;
                // True only when both the phone and the email are new; it decides between one
                // combined command and a single-column command.
                bool bFirstCondition = !string.IsNullOrWhiteSpace(myPhone) && !hCompanyList.ContainsKey(myPhone.ToLower()) && !string.IsNullOrWhiteSpace(myEmail) && !hCompanyList.ContainsKey(myEmail.ToLower());
                if (!string.IsNullOrWhiteSpace(myPhone) && !hCompanyList.ContainsKey(myPhone.ToLower()))
                {
                    var phonePara = "@P" + rowId;
                    SqlCmd = "UPDATE Leads SET Phone =  " + phonePara;
                    condition = " ISNULL(Phone,'') = '' ";
                    if (!bFirstCondition)
                    {
                        SqlCmd += " WHERE " + condition;
                    }
                    // If @P for this lead was already registered by an earlier row, the phone part
                    // is dropped. Clearing bFirstCondition lets a new email still form its own
                    // email-only command.
                    if (parametersValues.ContainsKey(phonePara))
                    {
                        SqlCmd = string.Empty;
                        bFirstCondition = false;
                    }
                    else
                    {
                        parametersValues[phonePara] = myPhone;
                    }

                }
                if (!string.IsNullOrWhiteSpace(myEmail) && !hCompanyList.ContainsKey(myEmail.ToLower()))
                {
                    var emailPara = "@E" + rowId;
                    var condition2 = " ISNULL(Email,'') = '' ";
                    var emailSql = " Email =  " + emailPara;
                    if (bFirstCondition)
                    {
                        SqlCmd += " , " + emailSql + " WHERE " + condition + " AND " + condition2;
                    }
                    else
                    {
                        SqlCmd = "UPDATE Leads SET " + emailSql + " WHERE " + condition2;
                    }


                    // If @E for this lead was already registered, the whole result is empty, so at
                    // most one command per lead sets the email.
                    if (parametersValues.ContainsKey(emailPara))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        parametersValues[emailPara] = myEmail;
                    }
                }
                if (!string.IsNullOrWhiteSpace(SqlCmd))
                {
                    SqlCmd += " AND Id = " + rowId;
                }
            }
            return SqlCmd;
        }
        /// <summary>
        /// Looks up the row in this order: CVR, full address key, name plus postal code, then name
        /// alone. The first key found decides the match. Only "Leads_" values give an id, so
        /// "Leads_17" returns 17. A company match, a rows-imported-now marker "Leads_0", or no
        /// match returns 0. A CVR known to a company therefore returns 0 even if the address key
        /// points to a lead.
        /// </summary>
        private int GetLeadsRowId(MyDictionary hCompanyList, DataRow newrow, string addressKey)
        {
            string cvr = newrow["CVRnr"].ToString();
            var Name = newrow["Name"].ToString().ToLower();
            var postalCode = newrow["PostalCode"].ToString();

            string val = string.Empty;
            if (!string.IsNullOrWhiteSpace(cvr) && hCompanyList.ContainsKey(cvr))
            {
                val = hCompanyList[cvr];
            }
            else if (hCompanyList.ContainsKey(addressKey))
            {
                val = hCompanyList[addressKey];
            }
            else if (!string.IsNullOrWhiteSpace(postalCode) && hCompanyList.ContainsKey(Name + postalCode))
            {
                val = hCompanyList[Name + postalCode];
            }
            else if (hCompanyList.ContainsKey(Name))
            {
                val = hCompanyList[Name];
            }


            if (!string.IsNullOrWhiteSpace(val) && val.Contains("Leads_"))
            {
                return Convert.ToInt32(val.Replace("Leads_", ""));
            }
            return 0;
        }

        /// <summary>
        /// Opens the incorrect-leads window without blocking and sets IsRunning, so later clicks do
        /// nothing until the window's FormClosed handler clears the flag.
        /// </summary>
        private void CheckAllData()
        {
            if (!IsRunning)
            {
                IsRunning = true;
                frmIncorrectLeads frm = new frmIncorrectLeads();
                frm.Show();
                frm.FormClosed += form_FormClosed;
            }
        }

        /// <summary>
        /// Clears IsRunning so CheckData can open the window again.
        /// </summary>
        void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            IsRunning = false;
        }



        /// <summary>
        /// Substring match: a filter "aps" excludes the name "acme aps". Callers pass lowercased
        /// names, and the filters are lowercased when loaded.
        /// </summary>
        private bool IsFiltered(List<string> filters, string p)
        {
            foreach (string filter in filters)
                if (p.Contains(filter)) return true;

            return false;
        }

        /// <summary>
        /// Recomputed on every row change: the CheckData command is hidden when the logged-in
        /// operator id is 4 and shown otherwise.
        /// </summary>
        public override void OnSelectedRowChanged()
        {

            SetCommandVisibility("CheckData", (Helper.loginResult.System.WLOperatorId == 4) ? false : true);




        }



    }
}
