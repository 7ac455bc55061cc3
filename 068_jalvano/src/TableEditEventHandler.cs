/*
 * Builds the right-click menu for editable grid tables and carries out the actions behind its
 * entries. ContextMenuOpening picks entries by the program's SQL name, and CreateNewMenu attaches
 * a MultiTag to each item holding the grid and an optional payload. Every click handler reads that
 * MultiTag back through GetMultiTag or GetRows, takes the grid's selected DataRows, and then opens
 * a group-update dialog, runs SQL or saves a DataTable. After a change it calls OnRefresh on the
 * grid. The list of tables that get the generic group update is a lazily filled field shared by
 * the menu builder and ShowUpdateTableForm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data.Export;
using jalvano.GroupUpdate;
using jalvano.RibbonClasses;
using Telerik.WinControls.UI.Docking;
using Translations;
using WebOrderModel;
using ErpService.Contracts;

namespace jalvano
{
    /// <summary>
    /// Stateless apart from the lazily built updateTables list, so one instance can serve every
    /// grid that raises the menu events.
    /// </summary>
    internal class TableEditEventHandler : ITableEditEventHandler
    {
        #region Public Methods
        /// <summary>
        /// Nothing is added when no row is current. Items that pass false for the separator join
        /// the group above them; the others start a new group. The SQL name is lowered once for the
        /// switch, so each case label must be written in lower case.
        /// </summary>
        public void ContextMenuOpening(RadTableEdit table, Telerik.WinControls.UI.ContextMenuOpeningEventArgs e)
        {
            if (table?.CurrentRow == null) return;
            // Runs before any items are added so that it only removes the grid's own Delete Row
            // entry.
            HandleWhenGridContainTombStoneColumn(table, e);

            var menu = CreateNewMenu(table, e, "Change Company", ChangeCompany_Click, false);
            menu.Image = jalvoTra.Properties.Resources.company;

            // History is offered for every table except order lines.
            if (table.CurrentRow.Table.TableName != "OrderLines") CreateNewMenu(table, e, "View History", ViewHistory_Click, false);

            if (!String.IsNullOrWhiteSpace(table.program.SQLName))
            {
                switch (table.program.SQLName.ToLower())
                {
                    case "tasks":
                        // Only operator IDs 1 and 71 get the task-link entry.
                        if(Helper.WLOperatorID == 1 || Helper.WLOperatorID == 71) CreateNewMenu(table, e, "Copy task link", CopyTaskLink_Click);
                        CreateNewMenu(table, e, "Tasks group update", tasksgrupUpdateMenuItem_Click);
                        break;
                    case "ordertasks":
                        CreateNewMenu(table, e, "Tasks group update", menuAssignToUser_Click);
                        break;
                    case "reservednumbers":
                    // These two patterns catch any SQL name that contains the text, such as
                    // parameterised procedure names, and they share the reserved-numbers dialog.
                    case var mobileNumbers when mobileNumbers.Contains("getavailabletdcmobilenumbers"):
                    case var fixedNumbers when fixedNumbers.Contains("getavailabletdcfixednumbers"):
                        CreateNewMenu(table, e, "Customer group update", ContextMenuReservedNumberGroupUpdate_click);
                        break;
                    case "calculatewloperatorcostschedulelist":
                        CreateNewMenu(table, e, "Mobil analyse resultat", menuMobilAnalyssis_Click);
                        break;
                    case "financials":
                        CreateNewMenu(table, e, "Financials group update", menuFinancialsGroupUpdate_Click);
                        CreateNewMenu(table, e, "Copy Row(s)", CopyRows_Click, false);
                        break;
                    // The guard sends leads grids with no current column past every case, so they
                    // get no leads entries at all.
                    case "leads" when table.RadGridView1.CurrentColumn != null:
                        CreateNewMenu(table, e, "Leads group update", LeadsGrupUpdate_click);
                        if (table.RadGridView1.CurrentColumn.FieldName.ToLower().Contains("phone"))
                        {
                            // A DBNull cell gives an empty string from ToString, so the check
                            // below drops empty phone cells. The number travels to the click
                            // handler as the item's tag.
                            var selectedPhoneNumber = table.SelectedRow[table.RadGridView1.CurrentColumn.FieldName].ToString();
                            if (!string.IsNullOrWhiteSpace(selectedPhoneNumber)) CreateNewMenu(table, e, "Dial Number", phoneMenuItem_Click, false, selectedPhoneNumber);
                        }
                        break;
                    case "servers":
                        MyjalvoTraSystem program = Helper.GetPUTTYProgram();
                        // The PuTTY program is passed as the tag, so putty_Click can read its ID,
                        // and its icon becomes the item image.
                        if (program != null) CreateNewMenu(table, e, "PuTTY", putty_Click, false, program, program.GetProgramImage());
                        break;
                }
                // Must run before the Contains check below, because updateTables stays null until
                // it is filled.
                FillUpdateTables();
                bool bAddSeparator = true;
                if (string.Equals(table.program.SQLName, "ddi", StringComparison.InvariantCultureIgnoreCase))
                {
                    CreateNewMenu(table, e, Translation.GetTranslation("Clear startdate"), clearStartdateMenuItem_Click, bAddSeparator);
                    // Once the DDI clear item has opened a group, the group-update item joins it
                    // without a second separator.
                    bAddSeparator = false;
                }

                if (updateTables.Contains(table.program.SQLName.ToLower()))
                {
                    CreateNewMenu(table, e, Translation.GetTranslation(table.program.SQLName) + " " + Translation.GetTranslation("group update"), groupUpdateTablesMenuItem_Click, bAddSeparator);
                }
            }
        }

        private void CopyTaskLink_Click(object sender, EventArgs e)
        {
            GetRows(sender, out MultiTag tag, out List<DataRow> rows);
            // This reads the same grid selection a second time. Only the first selected row is
            // used for the link.
            rows = GetSelectedRows(tag.table.RadGridView1);

            var firstRow = rows.FirstOrDefault();
            if (firstRow != null)
            {
                // The link ends in the operator prefix, ":task=" and the row's integer Id, for
                // example "ipo071:task=5" for task 5 under operator 71.
                Clipboard.SetText("https://api-prod01.urlservice.example/api/urlservice/v1/redirect?url=" +
                    GetWhitelebelIDFromCurrentInstance() + ":task=" + firstRow.Field<int>("Id"));
            }
        }

        /// <summary>
        /// Pads the numeric operator ID to at least three digits after the "ipo" prefix. For
        /// example 71 gives "ipo071", 1 gives "ipo001", and 1234 stays "ipo1234".
        /// </summary>
        private string GetWhitelebelIDFromCurrentInstance()
        {
            // Hämta WhitelabelID från angivet värde (t.ex. Helper.WLOperatorID = 71)
            int whitelabelIDNumerical = Helper.WLOperatorID;
            string WLOperatorID = "ipo" + string.Format("{0:000}", whitelabelIDNumerical);
            return WLOperatorID;
        }

        private void ContextMenuReservedNumberGroupUpdate_click(object sender, EventArgs e)
        {
            GetRows(sender, out var item, out List<DataRow> rows);

            // The dialog receives a single operator, so a selection that mixes operators is
            // refused before it opens.
            if (rows.Count > 0 && !HasSameNetworkOperators(rows))
            {
                RadMessageBox.Show(Translation.GetTranslation("Multiple network operators in chosen rows"), Translation.GetTranslation("Different network operators"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
            else if (rows.Count > 0)
            {
                var networkOperator = 1; // For SYSAZA Numbers
                // Tables without the operator column keep the default set above.
                if (rows[0].Table.Columns.Contains("MobileNetworkOperatorId"))
                {
                    networkOperator = (int)rows[0]["MobileNetworkOperatorId"];
                }

                frmReservedNumbersGroupUpdate from = new frmReservedNumbersGroupUpdate(rows, item.table, networkOperator);
                if (from.ShowDialog() == DialogResult.OK)
                {
                    item.table.OnRefresh();
                }
            }
        }

        /// <summary>
        /// Expects at least one row, and both callers check the count first. It returns true when
        /// the table has no operator column, so such selections are never rejected.
        /// </summary>
        private bool HasSameNetworkOperators(List<DataRow> rows)
        {
            if (rows[0].Table.Columns.Contains("MobileNetworkOperatorId"))
            {
                var networkOperator = (int)rows[0]["MobileNetworkOperatorId"];
                return rows.TrueForAll(r => (int)r["MobileNetworkOperatorId"] == networkOperator);
            }

            return true;
        }

        private void putty_Click(object sender, EventArgs e)
        {
            MultiTag tag = GetMultiTag(sender);

            MyjalvoTraSystem program = tag.Tag as MyjalvoTraSystem;
            // SelectedRowId is -1 when no row is selected. A missing program tag also skips the
            // launch.
            if (tag.table.SelectedRowId != -1 && program != null)
            {
                MyjalvoTraSystemWrapper.RunPutty(tag.table.SelectedRowId, program.ID);
            }
        }

        private void CopyRows_Click(object sender, EventArgs e)
        {
            MultiTag tag = GetMultiTag(sender);
            // Unsaved edits block copying, because the grid is refreshed from the database
            // afterwards and those edits would be dropped.
            if (tag.table.HasChanges)
            {
                RadMessageBox.Show("There are changes that have not yet been saved. Please save them before continuing.");
            }
            else
            {
                List<DataRow> Rows = GetSelectedRows(tag.table.RadGridView1);
                if (Rows.Any())
                {
                    // The rows are reloaded from the database by ID, so the copies hold stored
                    // values rather than values shown in the grid.
                    DataTable copy = Helper.SelectTableByIds("Financials", Rows.Select(x => x.Field<int>("ID")).ToList());
                    // The always-false WHERE returns no rows, only the Financials schema, which
                    // gives an empty table to add the copies to.
                    DataTable newRows = MDIMain.GetDataTable("SELECT TOP 1 * FROM Financials WHERE 1 = 2");
                    var originColumns = newRows.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
                    // The array holds the column names in its first half and one row's values in
                    // its second half. Values are placed by position, so they only line up with
                    // the names when both queries return columns in the same order.
                    var newArray = new object[originColumns.Length * 2];
                    originColumns.CopyTo(newArray, 0);
                    foreach (DataRow copyrow in copy.Rows)
                    {
                        
                        // Only the second half is overwritten for each row, so the names in the
                        // first half are reused for every copy.
                        copyrow.ItemArray.CopyTo(newArray, originColumns.Length);
                        Helper.AddEmptyRow(newRows, newArray);
                    }
                    // All copies are saved in one call and then the grid is reloaded to show them.
                    MDIMain.SaveDataTable(newRows);
                    tag.table.OnRefresh();
                }
                
            }
        }

        private void ChangeCompany_Click(object sender, EventArgs e)
        {
            MultiTag tag = GetMultiTag(sender);
            // The Company value is read from the current row, and only when the grid has a Company
            // column.
            if (tag.table.SelectedRowId != -1 && tag.table.RadGridView1 != null && tag.table.RadGridView1.Columns.Contains("Company"))
            {
                Helper.ChangeCompany((int)tag.table.CurrentRow["Company"]);
            }
        }

        private void ViewHistory_Click(object sender, EventArgs e)
        {
            MultiTag tag = GetMultiTag(sender);
            if (tag.table.SelectedRowId != -1)
            {
                // Shown modeless and owned by the main window, so the user can keep working in the
                // grid while it is open.
                frmViewHistory form = new frmViewHistory(tag.table.RadProgram) { StartPosition = FormStartPosition.CenterParent };
                form.Show(RadMain.Instance);
            }
        }

        #endregion

        #region Private Members
        private void FillUpdateTables()
        {
            if (updateTables == null)
            {
                updateTables = new List<string>();
                updateTables.AddRange(new[]{
                    "sıpextensions", "sipextensions",
                    "ddi", "ddı",
                    "dravilor","faxes"
                });
            }
        }

        private void menuMobilAnalyssis_Click(object sender, EventArgs e)
        {
            GetRows(sender, out var tag, out List<DataRow> rows);

            if (rows.Count > 0)
            {
                string callCosts = rows.First().Field<int>("ID").ToString();
                // Program 1258 is opened and then found in the open-programs list so that its
                // first SQL parameter can be set.
                MyjalvoTraSystem webordersTabel = Helper.GetProgramByID(1258);

                // If opening the program does not leave it in the open list, the method stops
                // after this call and no parameter is set.
                webordersTabel.PressF5ToRefresh = true;
                RadMain.Instance.OpenProgram(webordersTabel, null);
                bool isOpen = RadMain.Instance.hOpenPrograms.FirstOrDefault(f => f.program.ID == webordersTabel.ID) != null;
                Rad3Program rad3Program = RadMain.Instance.hOpenPrograms.FirstOrDefault(f => f.program.ID == webordersTabel.ID);

                if (isOpen)
                {
                    // The first selected row's ID goes into the first SQL parameter as a string
                    // before the refresh.
                    rad3Program.sqlparameters[0].Value = callCosts;
                    // F5 refresh is turned off while the parameter refresh runs and the program is
                    // brought forward again. It is turned back on afterwards.
                    webordersTabel.PressF5ToRefresh = false;
                    rad3Program.MdiChild.OnRefresh();
                    RadMain.Instance.OpenProgram(webordersTabel, null);
                    webordersTabel.PressF5ToRefresh = true;
                }
            }
        }

        /// <summary>
        /// Deletes the booking-reference rows whose IDs match the selected grid rows, after a
        /// yes/no prompt. The rows are reloaded by ID, marked deleted and saved in one batch.
        /// </summary>
        private void menuDeleteBookings_Click(object sender, EventArgs e)
        {
            if (RadMessageBox.Show(Translation.GetTranslation("Do you want to delete the selected bookings?"), Translation.GetTranslation("Delete bookings?"), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                GetRows(sender, out var tag, out List<DataRow> rows);

                var dataTable = Helper.SelectTableByIds("slpcompanybookingreferences", rows.Select(s => (int)s["Id"]).ToList());
                foreach (DataRow row in dataTable.Rows)
                {
                    row.Delete();
                }
                MDIMain.SaveDataTable(dataTable);
                tag.table.OnRefresh();
            }
        }

        /// <summary>
        /// Does the same as the booking delete above, but on the sales-proposal reference table.
        /// </summary>
        private void menuDeleteSalesproposals_Click(object sender, EventArgs e)
        {
            if (RadMessageBox.Show(Translation.GetTranslation("Do you want to delete the selected Salesproposals?"), Translation.GetTranslation("Delete Salesproposals?"), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                GetRows(sender, out var tag, out List<DataRow> rows);

                var dataTable = Helper.SelectTableByIds("slpcompanysalesproposalreferences", rows.Select(s => (int)s["Id"]).ToList());
                foreach (DataRow row in dataTable.Rows)
                {
                    row.Delete();
                }
                MDIMain.SaveDataTable(dataTable);
                tag.table.OnRefresh();
            }
        }

        #region Singleton
        /// <summary>
        /// Static because it uses no instance state. It wraps the grid and the optional payload in
        /// a MultiTag stored on the item, which is how every click handler finds its grid. The text
        /// is translated here, and the separator is added before the item.
        /// </summary>
        private static RadMenuItem CreateNewMenu(RadTableEdit table, Telerik.WinControls.UI.ContextMenuOpeningEventArgs e,
            string text, EventHandler handler, bool bAddSeparator = true, object tag = null, Image image = null)
        {
            RadMenuItem menu = new RadMenuItem();
            menu.Tag = new MultiTag(table, tag);
            menu.Text = Translation.GetTranslation(text);
            menu.Image = image;
            menu.Click += handler;
            if (bAddSeparator) e.ContextMenu.Items.Add(new Telerik.WinControls.UI.RadMenuSeparatorItem());
            e.ContextMenu.Items.Add(menu);
            return menu;
        }

        private void tasksgrupUpdateMenuItem_Click(object sender, EventArgs e)
        {
            GetRows(sender, out var tag, out List<DataRow> rows);

            if (rows.Count > 0)
            {
                frmUpdateTasks form = new frmUpdateTasks
                {
                    SelectedRows = rows
                };
                // Owning the dialog to the grid's form keeps it on top of that form.
                form.Owner = tag.table.ParentForm;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    tag.table.OnRefresh();
                }
            }
        }

        /// <summary>
        /// Ribbon entry point for group updates. It does nothing without a grid or with an empty
        /// selection. It picks a dialog by the program's TableName, not its SQLName. For order
        /// tasks it runs its own dialog and save, then returns because no dialog is set. Leads with
        /// no current column and unknown tables also return without a dialog.
        /// </summary>
        public void ShowUpdateTableForm(Rad3Program currentProgram)
        {
            if (currentProgram.MdiChild == null || currentProgram.MdiChild.RadGrid == null)
                return;
            
            var selectedRows = GetSelectedRows(currentProgram.MdiChild.RadGrid);
            if (selectedRows.Count <= 0)
                return;
            
            FillUpdateTables();
            mdiChild mdiChild = null;
            var table = currentProgram.program.TableName.ToLower();
            if (table == "tasks")
                mdiChild = new frmUpdateTasks();
            else if (table == "ordertasks")
                OrderTaskGroupUpdate(selectedRows, currentProgram);
            else if (table == "leads" && currentProgram.MdiChild.RadGrid.CurrentColumn != null)
                mdiChild = new frmUpdateLeads(false);
            else if(updateTables.Contains(table))
               mdiChild = new frmUpdateTables();
            
            if (mdiChild == null)
                return;
            
            // Unlike the context-menu path, this path gives the dialog the whole program instead
            // of a table name.
            mdiChild.SelectedRows = selectedRows;
            mdiChild.Owner = currentProgram.MdiChild;
            mdiChild.Program = currentProgram.program;
            if (mdiChild.ShowDialog() == DialogResult.OK)
                currentProgram.MdiChild.OnRefresh();
        }

        /// <summary>
        /// Generic group update for the tables in updateTables. The dialog is given the SQL name so
        /// it knows which table to update.
        /// </summary>
        private void groupUpdateTablesMenuItem_Click(object sender, EventArgs e)
        {
            GetRows(sender, out var tag, out List<DataRow> rows);

            if (rows.Count > 0)
            {
                frmUpdateTables form = new frmUpdateTables
                {
                    SelectedRows = rows
                };
                form.Owner = tag.table.ParentForm;
                form.TableName = tag.table.program.SQLName;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    tag.table.OnRefresh();
                }
            }
        }

        private void clearStartdateMenuItem_Click(object sender, EventArgs e)
        {
            GetRows(sender, out var tag, out List<DataRow> rows);

            // The prompt's title is the grid's form caption, run through translation.
            if (rows.Count > 0 && RadMessageBox.Show(Translation.GetTranslation("Are you sure you want to clear start date for selected rows"), Translation.GetTranslation(tag.table.ParentForm.Text), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                RadMain.Instance.Cursor = Cursors.WaitCursor;
                // The IDs are cast to int and joined with commas, so rows 4 and 9 give "where Id
                // in ( 4,9 )". The update goes straight to the database, and the refresh below
                // reloads the grid.
                MDIMain.ExecuteNonQuery($"Update DDI set StartDate = NULL where Id in ( {string.Join(",", rows.Select(row => (int)row["Id"]).ToArray())} )");
                tag.table.OnRefresh();
                RadMain.Instance.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shared start of most handlers. The sender must be an item made by CreateNewMenu.
        /// </summary>
        private void GetRows(object sender, out MultiTag tag, out List<DataRow> rows)
        {
            tag = GetMultiTag(sender);
            rows = GetSelectedRows(tag.table.RadGridView1);
        }

        private List<DataRow> GetSelectedRows(RadGridView radGrid)
        {
            // Expects the grid to be bound to a DataTable or DataView, because each selected row's
            // bound item is cast to DataRowView. The rows come back in the grid's selection order.
            return radGrid.SelectedRows.ToArray().Select(s => ((DataRowView)s.DataBoundItem).Row).ToList();
        }

        private void menuAssignToUser_Click(object sender, EventArgs e)
        {
            MultiTag tag = GetMultiTag(sender);
            List<DataRow> selectedRows = GetSelectedRows(tag.table.RadGridView1);
            if (selectedRows.Count > 0)
            {
                OrderTaskGroupUpdate(selectedRows, tag.table.RadProgram);
            }
        }

        //generell uppdatering av rader
        private void OrderTaskGroupUpdate(List<DataRow> selectedRows, Action<DataRow> func)
        {
            if (selectedRows != null)
            {
                foreach (var row in selectedRows)
                {
                    func(row);
                }
            }
        }

        private void menuFinancialsGroupUpdate_Click(object sender, EventArgs e)
        {
            GetRows(sender, out var tag, out List<DataRow> rows);

            if (rows.Count > 0)
            {
                frmFinancialsGroupUpdate from = new frmFinancialsGroupUpdate(rows, tag.table.ParentForm);
                if (from.ShowDialog() == DialogResult.OK)
                {
                    tag.table.OnRefresh();
                }
            }
        }
        #endregion

        //faktisk uppdatering av raden
        private void OrderTaskGroupUpdate(List<DataRow> selectedRows, Rad3Program radProgram)
        {
            frmOrderTaskGroupUpdate form = new frmOrderTaskGroupUpdate();
            if (form.ShowDialog(RadMain.Instance) == DialogResult.OK)
            {
                switch (form.UpdateType)
                {
                    case OrderTaskUpdateType.StartTime:
                        OrderTaskGroupUpdate(selectedRows, row =>
                        {
                            if (row.IsNull("StartTime") && form.EmployeeId != null)
                            {
                                row["EmployeeID"] = form.EmployeeId;
                                row["Starttime"] = DateTime.Now;
                                // The start branch also writes the chosen employee, so the row
                                // becomes assigned to them.
                                row["TaskstatusID"] = 3; //started
                            }
                        });
                        break;
                    case OrderTaskUpdateType.EndTime:
                        {
                            // One OrderTasks instance is reused for every row by swapping
                            // SelectedRow. AllowRefresh is false, so the grid is not refreshed
                            // after each row.
                            OrderTasks ordertask = new OrderTasks();
                            ordertask.AllowRefresh = false;
                            ordertask.RadProgram = radProgram;
                            OrderTaskGroupUpdate(selectedRows, row =>
                            {
                                if (row.IsNull("EndTime") && (row.IsNull("EmployeeID") || (int)row["EmployeeID"] == Helper.loginResult.UserLogin.ID))
                                {
                                    ordertask.SelectedRow = row;
                                    ordertask.StartFinishTask(true);
                                }
                            });
                        }
                        break;
                    case OrderTaskUpdateType.ActionDate:
                        OrderTaskGroupUpdate(selectedRows, row =>
                        {
                            if (row.IsNull("EndTime") && form.ActionDate != null)
                            {
                                row["ActionDate"] = form.ActionDate.Value;
                            }
                        });
                        break;
                }

                // End-time changes are applied by StartFinishTask and are not saved through the
                // grid. The other two types edit the rows in place and need this save.
                if (form.UpdateType != OrderTaskUpdateType.EndTime)
                {
                    radProgram.MdiChild.OnSave(false);
                }
                // Every update type ends with a refresh, whatever was changed.
                radProgram.MdiChild.OnRefresh(ipoRefreshReason.FromRibbonRefreshButton);
            }
        }

        private void phoneMenuItem_Click(object sender, EventArgs e)
        {
            MultiTag tag = GetMultiTag(sender);
            // The tag holds the phone number read from the current cell when the menu was built.
            DialNumber(tag.table.RadProgram, tag.Tag.ToString());
        }

        /// <summary>
        /// Works only when the program's ribbon class is the Leads ribbon. ContextMenuOpening only
        /// adds the dial entry for leads grids.
        /// </summary>
        private void DialNumber(Rad3Program radProgram, string phoneNumber)
        {
            ((RibbonClasses.Leads)radProgram.ribclass).DialNumber(phoneNumber);
        }

        private MultiTag GetMultiTag(object sender)
        {
            // Throws if the sender is not a RadMenuItem or its tag is not a MultiTag.
            return (MultiTag)((RadMenuItem)sender).Tag;
        }

        #endregion

        #region Inner Classes
        /// <summary>
        /// Carries a grid and an optional payload from menu building to click handling. The payload
        /// is the PuTTY program, the phone number, or null.
        /// </summary>
        private class MultiTag
        {
            public RadTableEdit table;
            public object Tag;

            public MultiTag(RadTableEdit table1, object tag)
            {
                table = table1;
                Tag = tag;
            }
        }
        #endregion

        private void LeadsGrupUpdate_click(object sender, EventArgs e)
        {
            MultiTag tag = GetMultiTag(sender);
            List<DataRow> rows = GetSelectedRows(tag.table.RadGridView1);
            if (rows.Count > 0)
            {
                // The dialog is told whether the grid shows only tomb-stoned leads. This is an
                // exact string comparison with the program's filter.
                frmUpdateLeads form = new frmUpdateLeads(tag.table.program.Filter == "Tombstone IS NOT NULL") { SelectedRows = rows };
                form.Owner = tag.table.ParentForm;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    tag.table.OnRefresh();
                }
            }
        }

        #region Methods

        /// <summary>
        /// Returns false only for the order form when its wizard result is not OK. Every other
        /// program may open.
        /// </summary>
        public bool OnNewProgram(MyjalvoTraSystem program)
        {
            if (!String.IsNullOrWhiteSpace(program.FormName) && program.FormName.IsEquals("RFrmOrder"))
            {
                return RFrmOrder.IsOrderWizardResultOK();
            }
            return true;
        }
        #endregion

        #region Helpers
        private void HandleWhenGridContainTombStoneColumn(RadTableEdit table, Telerik.WinControls.UI.ContextMenuOpeningEventArgs e)
        {
            // Remove the delete option when every selected row is already tomb-stoned
            if (table.IsGridContainTombStoneColumn &&
                !table.SelectedRows.Any(s => s.IsNull("TombStone")))
            {
                // Items are matched on AccessibleName against the translated text, so this only
                // works when the grid names its Delete Row item with that same translation.
                var deleteRowMenu = e.ContextMenu.Items.FirstOrDefault(c => c.AccessibleName.IsEquals(Translation.GetTranslation("Delete Row")));
                if (deleteRowMenu != null)
                {
                    e.ContextMenu.Items.Remove(deleteRowMenu);
                }
            }
        }

        #endregion

        /// <summary>
        /// Null until FillUpdateTables is called, and then filled once for the lifetime of this
        /// handler.
        /// </summary>
        List<string> updateTables = null;
    }
}
