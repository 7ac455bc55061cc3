/*
 * Finds leads that match existing companies, or that match each other, and lets the user tombstone
 * them. When the form is shown it asks for a row range, and a separate thread loads that slice of
 * the operator's leads plus all its companies. That thread then runs three passes: it indexes lead
 * values per search column, matches each company against the index, and groups the remaining leads
 * that share a value. The resulting tables are merged and bound to the grid, grouped by CName,
 * with every UI change posted through BeginInvoke. The _formClosed flag, raised when the form
 * closes, is checked throughout so the worker stops and posts nothing more.
 */
using jalvoTra;
using elbeLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using jalvano.Leads;
using jalvano.Properties;

namespace jalvano
{
    public partial class frmIncorrectLeads : RadForm
    {
        /// <summary>
        /// Maps company ID to company name. It is filled when company rows are built and read
        /// afterwards to set CName on lead rows, so the company tables must be built first.
        /// </summary>
        Dictionary<int, string> companyIdToName = null;
        /// <summary>
        /// Set on the UI thread when the form closes and polled by the worker thread, which then
        /// returns null or skips its UI updates.
        /// </summary>
        bool _formClosed = false;
        /// <summary>
        /// Cache from task status ID to translated status name, built on first use by
        /// GetTaskStatusName.
        /// </summary>
        Dictionary<int, string> _taskStatus = null;

        public frmIncorrectLeads()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the worker thread. It sizes the progress bar, computes the result table, and
        /// then either binds it or reports that nothing was found, posting all UI work with
        /// BeginInvoke.
        /// </summary>
        private void FindCompaniesInLeads(DataTable dtLeads, DataTable dtCompanies)
        {
            if (!_formClosed)
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    // Example: 10 leads and 3 companies give a maximum of 10*2 + 3 + 4 + 2 = 29.
                    this.progressBar.Maximum = dtLeads.Rows.Count * 2 + dtCompanies.Rows.Count + 4 + 2;
                });
                PerformProgressBar(1);
            }
            // The matching runs here on the calling thread. It returns null if the form closed
            // meanwhile, and the check below then skips all UI work.
            DataTable dtAvailableRealCompanyInLeads = GetAvailableRealCompanyInLeads(dtLeads, dtCompanies);
            if (!_formClosed)
            {
                if (dtAvailableRealCompanyInLeads != null && dtAvailableRealCompanyInLeads.Rows.Count > 0)
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.radLabel1.Text = dtAvailableRealCompanyInLeads.Rows.Count.ToString() + " Rows found";
                        this.radLabel1.Visible = true;
                        this.radGridViewProduct.DataSource = dtAvailableRealCompanyInLeads;
                        // The bound columns arrive as Del, ID, Name, CVR, Phone, Email,
                        // TaskStatus, CName, Source, so this puts Source third, right after Del
                        // and ID.
                        radGridViewProduct.Columns.Move(this.radGridViewProduct.Columns["Source"].Index, 2);

                        // for Group by filed
                        AddGroupBy(radGridViewProduct, "CName");

                        // AddGroupBy posts its descriptor with a further BeginInvoke, so the
                        // grouping is applied after this best-fit call has run.
                        this.radGridViewProduct.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.AllCells);


                    });
                }
                else
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        // Also reached when every match was dropped by the exclusion rule in
                        // GetLeads_CompaniesByMatchList and no duplicate groups were found.
                        RadMessageBox.Show(this, "There is no real companies in leads", Translations.Translation.GetTranslation("Incorrect leads"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    });

                }
                PerformProgressBar(1);
                this.BeginInvoke((MethodInvoker)delegate
                {
                    this.progressBar.Visible = false;
                });
            }
        }

        /// <summary>
        /// Builds an ascending group on the given column and posts it to the grid. "{1}" is the
        /// pattern for the group header text. The descriptor is returned before the posted call has
        /// added it.
        /// </summary>
        private GroupDescriptor AddGroupBy(RadGridView radGridView, string filedName)
        {
            GroupDescriptor groupDescriptor = new GroupDescriptor();
            groupDescriptor.GroupNames.Add(filedName, System.ComponentModel.ListSortDirection.Ascending);
            groupDescriptor.Format = "{1}";
            this.BeginInvoke((MethodInvoker)delegate
            {
                radGridView.GroupDescriptors.Add(groupDescriptor);
            });
            return groupDescriptor;
        }

        /// <summary>
        /// Posts an increment of step to the progress bar. The flag check and the caught
        /// InvalidOperationException cover a form that is closed or closing when BeginInvoke is
        /// called.
        /// </summary>
        private void PerformProgressBar(int step)
        {
            if (!_formClosed)
            {
                try
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.progressBar.Value += step;
                    });
                }
                catch (InvalidOperationException)
                {
                    // The form closed after the check above; nothing left to update.
                }
            }
        }

        /// <summary>
        /// First pass, per lead. Each non-empty search value is trimmed, lower-cased and stored in
        /// that column's map under the lead ID, and idwithStatus records whether TaskStatus is 4. A
        /// lead with all four columns empty gets no entry in either. Example: lead 7 with only
        /// Phone " 123 " set ends up as leadsList["Phone"][7] = "123".
        /// </summary>
        private void FillSearchColumnValueToList(
        DataRow dr, List<string> searchColumns,
        Dictionary<string/*SearchColumns*/, Dictionary<int/*id*/, string /*Value*/>> leadsList
        , Dictionary<int /*id*/, bool /*Status*/> idwithStatus)
        {
            foreach (string column in searchColumns)
            {
                if (string.IsNullOrEmpty(dr[column].ToString()))
                    continue;
                string value = dr[column].ToString().Trim().ToLower();


                leadsList[column].Add((int)dr["ID"], value);
                idwithStatus[(int)dr["ID"]] = int.Parse(dr["TaskStatus"].ToString()) == 4;
            }
        }

        /// <summary>
        /// Second pass, per company. For each non-empty column it finds the leads still in that
        /// column's map with the same normalized value and records the match. Because IsExist looks
        /// across all columns, a company or lead is filed in matchList only under the first column
        /// where it matched. Matched leads leave every column's map, so each lead is claimed by the
        /// first company matching it and never reaches the duplicate pass's index.
        /// </summary>
        private void ManagmentMatching(
           DataRow dr, List<string> searchColumns,
           Dictionary<string/*SearchColumns*/, Dictionary<int/*id*/, string /*Value*/>> leadsList,
           Dictionary<string/*ColumnName*/, Dictionary<string/*Match Entity*/, List<int> /*Ids*/>> matchList,
           Dictionary<int, Dictionary<int, bool>> companyIDwithLeadsIDs
           , Dictionary<int /*id*/, bool /*Status*/> idwithStatus
           )
        {
            foreach (string column in searchColumns)
            {
                if (string.IsNullOrEmpty(dr[column].ToString()))
                    continue;
                string value = dr[column].ToString().ToLower().Trim();
                // A linear scan of this column's map, comparing the normalized strings exactly.
                List<int> list = leadsList[column].Where(x => x.Value == value).Select(v => v.Key).ToList();
                if (list.Count > 0)
                {
                    int id = (int)dr["ID"];

                    // The two lists are created together, which IsExist relies on when it indexes
                    // matchList[column][tableName].
                    if (!matchList.ContainsKey(column))
                    {
                        matchList[column] = new Dictionary<string, List<int>>();
                        matchList[column]["Leads"] = new List<int>();
                        matchList[column]["Companies"] = new List<int>();

                    }
                    if (!IsExist(id, "Companies", searchColumns, matchList))
                        matchList[column]["Companies"].Add(id);

                    // companyIDwithLeadsIDs links the company to each matched lead with that
                    // lead's TaskStatus flag, for the exclusion rule applied later.
                    if(!companyIDwithLeadsIDs.ContainsKey(id))
                        companyIDwithLeadsIDs[id] = new Dictionary<int, bool>();

                    foreach (int item in list)
                    {
                        if (!companyIDwithLeadsIDs[id].ContainsKey(item))
                            companyIDwithLeadsIDs[id].Add(item, idwithStatus[item]);

                        if (!IsExist(item, "Leads", searchColumns, matchList))
                            matchList[column]["Leads"].Add(item);

                        // for duplicate 
                        value = leadsList[column].Where(x => x.Key == item).Select(v => v.Value).FirstOrDefault();
                        // Every other lead holding the same value is linked to this company too.
                        // Example: leads 7 and 9 both have Phone "123" and company 3 has Phone
                        // "123", so company 3 gets {7, 9} and both go into the Phone leads list.
                        List<int> temp = leadsList[column].Where(x => x.Value == value).Select(v => v.Key).ToList();
                        if (temp.Count > 1)
                        {
                            temp.Remove(item);


                            foreach (int row in temp)
                            {
                                if (!companyIDwithLeadsIDs[id].ContainsKey(row))
                                    companyIDwithLeadsIDs[id].Add(row, idwithStatus[row]);

                                if (!IsExist(row, "Leads", searchColumns, matchList))
                                    matchList[column]["Leads"].Add(row);
                            }

                        }
                        // Removing the lead from all columns stops later companies and later
                        // columns from matching it again.
                        foreach (string leadColumn in searchColumns)
                        {
                            leadsList[leadColumn].Remove(item); // for duplicate 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Third pass, per lead. For each column it collects the leads still indexed under the same
        /// value; after the second pass these are leads no company claimed. Flagged leads and the
        /// current lead are skipped while collecting, and the current lead is then added to any
        /// non-empty group whatever its own flag. Each group becomes its own table, with the
        /// current lead's Name as CName so the grid groups it like a company.
        /// </summary>
        private void ManagmentMatchingDuplicateLeads(
            DataTable dtLeads,
            List<DataTable> dtDuplicateLeadsList,
            DataRow dr, List<string> searchColumns,
            Dictionary<string/*SearchColumns*/, Dictionary<int/*id*/, string /*Value*/>> leadsList
            , Dictionary<int /*id*/, bool /*Status*/> idwithStatus)
        {
            foreach (string column in searchColumns)
            {
                if (string.IsNullOrWhiteSpace(dr[column].ToString()))
                    continue;
                string value = dr[column].ToString().ToLower().Trim();
                List<int> list = leadsList[column].Where(x => x.Value == value).Select(v => v.Key).ToList();
                // More than one entry is needed because the current lead is normally in the list
                // itself.
                if (list.Count > 1)
                {
                    int id = (int)dr["ID"];
                    // Clone copies the schema only, so the group table gets the columns of dtLeads
                    // and no rows.
                    DataTable temp = dtLeads.Clone();
                    foreach (int item in list)
                    {
                        if (idwithStatus[item] || item == id)
                            continue;
                        temp.ImportRow(dtLeads.Select("Id = " + item).First());
                    }

                    if (temp.Rows.Count > 0)
                    {
                        // The current lead goes in last, and only when at least one other lead
                        // qualified.
                        temp.ImportRow(dr);
                        temp.Columns.Add("CName", typeof(string));
                        temp.Columns.Add("Source", typeof(string));
                        temp.Columns["ID"].ReadOnly = true;
                        foreach (DataRow row in temp.Rows)
                        {
                            // TaskStatus is replaced by its translated name, or by null for an ID
                            // not in the enum.
                            row["TaskStatus"] = GetTaskStatusName(int.Parse(row["TaskStatus"].ToString()));
                            row["Source"] = "Leads";
                            row["CName"] = dr["Name"];
                        }
                        dtDuplicateLeadsList.Add(temp);
                        // The group's members are taken out of this column's map so that later
                        // members do not build the same group again.
                        foreach (DataRow row in temp.Rows)
                            leadsList[column].Remove((int)row["ID"]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the ID is already in the named list ("Leads" or "Companies") under any
        /// search column that has an entry.
        /// </summary>
        private bool IsExist(int id, string tableName, List<string> searchColumns, Dictionary<string/*ColumnName*/, Dictionary<string/*Match Entity*/, List<int> /*Ids*/>> matchList)
        {
            foreach (string column in searchColumns)
            {
                if (matchList.ContainsKey(column))
                    if (matchList[column][tableName].Contains(id))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Drives the three passes and merges their output into one table. Returns null if nothing
        /// was found or the form closed.
        /// </summary>
        private DataTable GetAvailableRealCompanyInLeads(DataTable dtleads, DataTable dtCompanies)
        {
            // The order of this list decides which column a company or lead is filed under when it
            // matches on several: CVR first, then Phone, Email and Name.
            List<string> searchColumns = new List<string>() { "CVR", "Phone", "Email", "Name" };
            Dictionary<string/*SearchColumns*/, Dictionary<int/*id*/, string /*Value*/>> leadsList = searchColumns.ToDictionary(x => x, y => new Dictionary<int, string>());
            Dictionary<int /*id*/, bool /*Status*/> idwithStatus = new Dictionary<int, bool>();
            int counter = 0;
            // Progress is reported in batches: each time 5000 rows have passed, the bar advances
            // by 5000 at once. Example: 12000 leads advance it twice in a loop, at rows 5001 and
            // 10001.
            int countLimit = 5000 ;

            foreach (DataRow dr in dtleads.Rows)
            {
                if (_formClosed)
                    return null;
                if (counter == countLimit)
                {
                    PerformProgressBar(counter);
                    counter = 0;

                }
                FillSearchColumnValueToList(dr, searchColumns, leadsList, idwithStatus);
                counter++;
            }

            Dictionary<string/*ColumnName*/, Dictionary<string/*Match Entity*/, List<int> /*Ids*/>> matchList =
                new Dictionary<string, Dictionary<string, List<int>>>();
            Dictionary<int /*Companies ID*/, Dictionary<int /* Leads ID*/, bool/*Status*/>> companyIDwithLeadsIDs =
                new Dictionary<int, Dictionary<int, bool>>();

            counter = 0;
            foreach (DataRow dr in dtCompanies.Rows)
            {
                if (_formClosed)
                    return null;
                if (counter == countLimit)
                {
                    PerformProgressBar(counter);
                    counter = 0;
                }
                ManagmentMatching(dr, searchColumns, leadsList, matchList, companyIDwithLeadsIDs, idwithStatus);
                counter++;

            }

            if (_formClosed)
                return null;

            // The matched tables are built from matchList and companyIDwithLeadsIDs, before the
            // duplicate pass removes more entries from leadsList.
            List<DataTable> leadsCompaniesListToDataTable = GetLeads_CompaniesByMatchList(dtleads, dtCompanies, matchList, searchColumns, companyIDwithLeadsIDs);
            List<DataTable> dtDuplicateLeadsList = new List<DataTable>();

            // This walks every lead again, but its index now holds only the leads no company
            // matched.
            counter = 0;
            foreach (DataRow dr in dtleads.Rows)
            {
                if (_formClosed)
                    return null;
                if (counter == countLimit)
                {
                    PerformProgressBar(counter);
                    counter = 0;
                }
                ManagmentMatchingDuplicateLeads(dtleads, dtDuplicateLeadsList, dr, searchColumns, leadsList, idwithStatus);
                counter++;
            }

            // Combine dataTable
            DataTable dtAvailableRealCompanyInLeads = null;
            // Matched tables come first. The first one becomes the result and the others are
            // merged into it, so that first table is changed in place.
            if (leadsCompaniesListToDataTable != null && leadsCompaniesListToDataTable.Count > 0)
            {
                dtAvailableRealCompanyInLeads = leadsCompaniesListToDataTable[0];
                for (int i = 1; i < leadsCompaniesListToDataTable.Count; i++)
                {
                    dtAvailableRealCompanyInLeads.Merge(leadsCompaniesListToDataTable[i]);
                }
            }
            // Duplicate groups are merged afterwards. If there were no matched tables, the first
            // group becomes the result.
            if (dtDuplicateLeadsList != null && dtDuplicateLeadsList.Count > 0)
            {

                int i = 0;
                if (dtAvailableRealCompanyInLeads == null)
                {
                    dtAvailableRealCompanyInLeads = dtDuplicateLeadsList[0];
                    i = 1;
                }
                for (; i < dtDuplicateLeadsList.Count; i++)
                    dtAvailableRealCompanyInLeads.Merge(dtDuplicateLeadsList[i]);
            }

            if (_formClosed)
                return null;
            return dtAvailableRealCompanyInLeads;

        }

        /// <summary>
        /// Turns the match lists into per-column tables, companies first and leads second, and
        /// applies the exclusion rule. Companies must come first because building them fills
        /// companyIdToName, which the lead tables read for CName. Each company and each lead is in
        /// at most one column's list, so these tables do not repeat rows.
        /// </summary>
        private List<DataTable> GetLeads_CompaniesByMatchList(
        DataTable dtleads,
        DataTable dtCompanies,
        Dictionary<string, Dictionary<string, List<int>>> matchList,
        List<string> searchColumns,
        Dictionary<int, Dictionary<int, bool>> companyIDwithLeadsIDs)
        {

            List<DataTable> listDataTable = new List<DataTable>();
            if (companyIdToName == null)
                companyIdToName = new Dictionary<int, string>();

            List<int> excludeIdsByCompanies = new List<int>();
            List<int> excludeIds = new List<int>();
            // check id, item ----> key = companyId value = dict[leadId , active status]
            // if exactly one lead of the company has active status, exclude it from both tables
            foreach (var item in companyIDwithLeadsIDs)
            {
                // Example: company 3 linked to {7: true, 9: false} has exactly one flagged lead,
                // so company 3 and leads 7 and 9 are all left out. With two flagged leads or none,
                // all of them stay.
                if (item.Value.Where(x => x.Value).Count() == 1)
                {
                    excludeIdsByCompanies.Add(item.Key);
                    excludeIds.AddRange(item.Value.Select(x => x.Key));
                }
            }

            // for companies
            foreach (var item in searchColumns)
            {
                if (matchList.ContainsKey(item) && matchList[item].ContainsKey("Companies"))
                {
                    DataTable tempDT = GetLeads_CompaniesByMatchList(null, dtCompanies, matchList[item]["Companies"], searchColumns, companyIdToName, companyIDwithLeadsIDs
                        , excludeIdsByCompanies
                        );

                    if (tempDT != null)
                    {
                        listDataTable.Add(tempDT);
                        // One progress step per non-empty table: up to four for companies and four
                        // for leads.
                        PerformProgressBar(1);
                    }
                }
            }
  
            foreach (var item in searchColumns)
            {
                if (matchList.ContainsKey(item) && matchList[item].ContainsKey("Leads"))
                {
                    DataTable tempDT = GetLeads_CompaniesByMatchList(dtleads, null, matchList[item]["Leads"], searchColumns, companyIdToName, companyIDwithLeadsIDs
                       , excludeIds
                       );
                    if (tempDT != null)
                    {
                        listDataTable.Add(tempDT);
                        PerformProgressBar(1);
                    }
                }
            }

            if (_formClosed)
                return null;
            return listDataTable;

        }

        /// <summary>
        /// Copies whichever source table is not null and keeps only rows whose ID is in the match
        /// list and not in excludeIds, returning null when none remain. It then adds CName and
        /// Source. Company rows use their own Name and record it in companyIdToName. Lead rows get
        /// a translated TaskStatus and the name of their linked company.
        /// </summary>
        private DataTable GetLeads_CompaniesByMatchList(
            DataTable dtleads, 
            DataTable dtCompanies,
            List<int> matchList,
            List<string> searchColumn,
            Dictionary<int, string> companyIdToName, 
            Dictionary<int, Dictionary<int, bool>> companyIDwithLeadsIDs, 
            List<int> excludeIds)
        {
            DataTable tempData = null;
            if (dtCompanies != null)
            {
                tempData = dtCompanies.Copy();
            }
            else if (dtleads != null)
            {
                tempData = dtleads.Copy();
            }

            EnumerableRowCollection<DataRow> derivedTable = tempData.AsEnumerable()
                  .Where(row => matchList.Contains(row.Field<int>("ID")) && !excludeIds.Contains(row.Field<int>("ID")));

            // CopyToDataTable throws on an empty sequence, hence the count check first.
            if (derivedTable.Count() > 0)
                tempData = derivedTable.CopyToDataTable();
            else
                tempData = null;

            if (tempData != null)
            {
                tempData.Columns.Add("CName", typeof(string));
                tempData.Columns.Add("Source", typeof(string));
                tempData.Columns["ID"].ReadOnly = true;

                if (dtleads != null)
                {
                    foreach (DataRow dr in tempData.Rows)
                    {
                        if (_formClosed)
                            return null;
                        dr["TaskStatus"] = GetTaskStatusName(int.Parse(dr["TaskStatus"].ToString()));
                        dr["Source"] = "Leads";
                        // Takes the first company whose linked leads contain this lead; that
                        // company's name was stored by the companies pass.
                        int id = companyIDwithLeadsIDs.Where(x => x.Value.Keys.Contains((int)dr["ID"])).Select(xx => xx.Key).First();
                        dr["CName"] = companyIdToName[id];
                    }
                }
                else if (dtCompanies != null)
                {
                    foreach (DataRow dr in tempData.Rows)
                    {
                        if (_formClosed)
                            return null;
                        dr["CName"] = dr["Name"];
                        // Recorded here for the lead rows that are built afterwards.
                        companyIdToName[(int)dr["ID"]] = dr["Name"].ToString();
                        dr["Source"] = "Companies";
                    }
                        
                }
            }
            return tempData;
        }



        /// <summary>
        /// Asks for a row range with frmRowCount and, on OK, starts the load on a new STA thread.
        /// This is a foreground thread, so it runs on after the form closes until its next
        /// _formClosed check. On cancel nothing is loaded and the waiting label stays.
        /// </summary>
        private void frmIncorrectLeads_Shown(object sender, EventArgs e)
        {
            this.Icon = Helper.GetIconFromRadProgram(RadMain.Instance.Currentprogram);
            frmRowCount frmRowCount = new frmRowCount();
            if (frmRowCount.ShowDialog() == DialogResult.OK)
            {
                Thread thread = new Thread(() => HandleIncorrectLeads(frmRowCount.FromRowNumber, frmRowCount.ToRowNumber));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();

            }
        }

        /// <summary>
        /// Loads the lead slice and all companies on the worker thread, then hides the waiting
        /// label and runs the matching.
        /// </summary>
        private void HandleIncorrectLeads(int fromRowCount, int toRowCount)
        {

            // Numbers the operator's non-tombstoned leads by ID and keeps RowNum from fromRowCount
            // to toRowCount inclusive; for example, 1 and 1000 give the 1000 lowest IDs. Del is a
            // null bit for the grid's check box. TaskStatus comes back as text, which lets it
            // later be overwritten with a translated name.
            string strgetLeadsData = $@"WITH LeadView AS
                            (
                            select   *,
                            RowNum = row_number() OVER ( order by ID )
                            from     [PBXdata].[dbo].[Leads] with (nolock)
                            where  WLOperatorID = {Helper.loginResult.System.WLOperatorId } AND Tombstone IS NULL 
                            )
                            SELECT  convert(bit,null) Del,ID,Name,CVRnr CVR,Phone,Email,convert(nvarchar,TaskStatusID) TaskStatus
                            FROM  LeadView with (nolock)
                            WHERE  RowNum between {fromRowCount} AND {toRowCount}";
            DataTable dtLeads = MDIMain.GetDataTable(strgetLeadsData);


            // Companies use the same columns, with an empty TaskStatus, so their tables can be
            // merged with the lead tables.
            string strgetCompanyData = $"select convert(bit,null) Del,ID,Name,CVR,Phone,Email,'' TaskStatus " +
                $"  from Companies with (nolock)  WHERE WLOperatorID = {Helper.loginResult.System.WLOperatorId} ";
            DataTable dtCompanies = MDIMain.GetDataTable(strgetCompanyData);


            if (!_formClosed)
            {
                this.BeginInvoke((MethodInvoker)delegate
                {
                    this.labelWaiting.Visible = false;
                });
                FindCompaniesInLeads(dtLeads, dtCompanies);
            }
        }
        /// <summary>
        /// Only raises the flag; the worker notices it at its next check.
        /// </summary>
        private void frmIncorrectLeads_FormClosing(object sender, FormClosingEventArgs e)
        {
            _formClosed = true;
        }


        /// <summary>
        /// Collects the IDs of rows whose Del box is ticked and asks for confirmation. It then sets
        /// Tombstone to the current UTC time for those leads and marks their rows deleted in the
        /// bound table.
        /// </summary>
        private void buttonDelLeads_Click(object sender, EventArgs e)
        {
            DataTable dataTable = this.radGridViewProduct.DataSource as DataTable;
            if (dataTable == null)
                return;

            List<int> toBeDeleted = new List<int>();
            foreach (DataRow dr in dataTable.Rows)
            {
                // Rows deleted by an earlier click are skipped, since reading values of a deleted
                // DataRow throws.
                if (dr.RowState == DataRowState.Deleted)
                    continue;
                else if (!dr.IsNull("Del") && (bool)dr["Del"])
                    toBeDeleted.Add((int)dr["ID"]);
            }


            if (toBeDeleted.Count <= 0)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("You did not select any row"),
                                   this.Text, MessageBoxButtons.OK, RadMessageIcon.Info);
                return;

            }
            // delete 
            DialogResult dialogResult = DialogResult.No;
            dialogResult = RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to delete selected leads ? "),
                                               Translations.Translation.GetTranslation(this.Text),
                                               MessageBoxButtons.YesNo,
                                           RadMessageIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {
                // The IN list is built from int IDs. Company rows cannot be ticked because
                // CellBeginEdit cancels editing on them.
                string Query = "Update Leads SET Tombstone = @DateTimeNow where ID in ( " + string.Join(",", toBeDeleted) + " )";
                MDIMain.ExecuteNonQuery(Query, "@DateTimeNow", DateTime.UtcNow);
                foreach (int item in toBeDeleted)
                {
                    // Select returns the first row with that ID. Delete marks it Deleted, so the
                    // next click skips it.
                    var row = dataTable.Select("ID = " + item.ToString()).FirstOrDefault();
                    row.Delete();
                }

            }

        }
        /// <summary>
        /// Builds the cache from every EnumOrderTaskStatus value on first use, then returns the
        /// translated name, or null for an ID not in the enum.
        /// </summary>
        private string GetTaskStatusName(int taskStatusID)
        {

            // Caching
            if (_taskStatus == null)
            {
                _taskStatus = new Dictionary<int, string>();
                foreach (EnumOrderTaskStatus foo in Enum.GetValues(typeof(EnumOrderTaskStatus)))
                {
                    _taskStatus[(int)foo] = Translations.Translation.GetTranslation(foo.ToString());
                }
            }
            if (_taskStatus.ContainsKey(taskStatusID))
            {
                return _taskStatus[taskStatusID];
            }

            return null;
        }

        /// <summary>
        /// Refuses edits on company rows, so only lead rows can have Del ticked.
        /// </summary>
        private void radGridViewProduct_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            e.Cancel = e.Row.Cells["Source"].Value.ToString().Equals("Companies");
        }

      
    }
}
