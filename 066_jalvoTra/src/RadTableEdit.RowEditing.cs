/*
 * Handles how users edit rows in the table grid. Deleting asks for confirmation, can soft-delete
 * through a Tombstone column and blocks deleting a default DDI trunk. Adding rejects blank rows,
 * fills default values and keeps MAC addresses unique through a one-minute cache. Opening a row
 * copies it into a detail dialog and writes the copy back on OK. The file also covers keyboard
 * shortcuts, search filtering with cell highlighting, combo display text, the time editor, summary
 * rows, pivot layout commands and printing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Caching;
using System.Windows.Forms;
using CustomerContracts.Contracts;
using jalvoTra.Configuration;
using jalvoTra.Extensions;
using jalvoTra.Helpers;
using elbeLix;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra
{
    public partial class RadTableEdit : ipOfficeUserControl
    {
        /// <summary>
        /// Runs before the grid removes rows and decides the outcome through e.Cancel. For the
        /// "ddi" table it blocks the whole delete if any selected row has IsDefaultTrunk set.
        /// Otherwise the user confirms, with No as the default button. For the listed tables it
        /// then records the extensions being removed. With a tombstone column the rows are
        /// soft-deleted here and the grid's own delete is cancelled.
        /// </summary>
        private void RadGridView1_UserDeletingRow(object sender, Telerik.WinControls.UI.GridViewRowCancelEventArgs e)
        {
            var caption = Helper.GetActiveMdiChildText();
            if (!String.IsNullOrWhiteSpace(program.SQLName)
                && program.SQLName.ToLower().Equals("ddi"))
            {
                // The DBNull check comes before the bool cast, so rows with no IsDefaultTrunk
                // value are not treated as default trunks.
                var row = e.Rows.FirstOrDefault(x => x.Cells["IsDefaultTrunk"].Value != DBNull.Value && (bool)x.Cells["IsDefaultTrunk"].Value);
                if (row != null)
                {
                    Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("DDI configured as a default trunk may not be deleted!"), caption, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    e.Cancel = true;
                    return;
                }
            }

            // One row gives "row" and three give "rows". The plural is built into the English text
            // before translation, so each form is its own translation key.
            string rows = "row" + (e.Rows.Length > 1 ? "s" : "");
            string message = String.Format("Are you sure you want to delete selected {0} ?", rows);
            var deleteConfirmed = Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation(message), caption, MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
            // Only a confirmed delete on one of these tables feeds DeletedExtensions. Each
            // selected row adds its Extension value as a string.
            if (deleteConfirmed && !String.IsNullOrWhiteSpace(program.SQLName)
                               && (program.SQLName.ToLower().Equals("moh")
                                  || program.SQLName.Equals("Queues")
                                  || program.SQLName.ToLower().Equals("voicemails")
                                  || program.SQLName.ToLower().Equals("ivr")
                                  || program.SQLName.ToLower().Equals("decisions")
                                  || program.SQLName.ToLower().Equals("readnumbers")
                                  || program.SQLName.ToLower().Equals("calendars")
                                  || program.SQLName.ToLower().Equals("meetme")
                                  || program.SQLName.ToLower().Equals("getphone")
                                  || program.SQLName.ToLower().Equals("saynumbers")))
            {
                e.Rows.ToList().ForEach(m =>
                {
                    DeletedExtensions.Add(m.Cells["Extension"].Value.ToString());
                });
            }

            // With a tombstone column the rows are already updated in the database and removed
            // locally by SetTombStone. deleteConfirmed is reset so the grid does not delete them a
            // second time.
            if (deleteConfirmed && IsGridContainTombStoneColumn)
            {
                SetTombStone(e.Rows.ToList());
                deleteConfirmed = false;
            }

            e.Cancel = !deleteConfirmed;
        }

        /// <summary>
        /// Soft-deletes each row by setting Tombstone to the server's current time and lastedituser
        /// to the logged-in user, matched on the row's integer ID. The local DataRow is deleted
        /// only when the update reports at least one affected row, so a row whose update touches
        /// nothing stays in the grid.
        /// </summary>
        private void SetTombStone(List<GridViewRowInfo> gridRows)
        {
            gridRows.ForEach(grow =>
            {
                var drv = grow.DataBoundItem as DataRowView;
                var res = MDIMain.ExecuteNonQuery($"update {program.TableNameforSQL()} set Tombstone = getdate(), lastedituser = @login " +
                                                    $" Where Id  = @Id ", "@Id", "@login", (int)drv["ID"], Helper.loginResult.UserLogin.Login);
                if (res > 0)
                    drv.Delete();
            });
        }

        /// <summary>
        /// Looks for the column only on first access and keeps the answer in the nullable field.
        /// Columns added or removed afterwards do not change the result.
        /// </summary>
        public bool IsGridContainTombStoneColumn
        {
            get
            {
                if (!_isGridContainTombStoneColumn.HasValue)
                {
                    _isGridContainTombStoneColumn = RadGridView1.Columns.Any(col => col.FieldName.IsEquals("TombStone"));
                }
                return _isGridContainTombStoneColumn.Value;
            }
        }

        /// <summary>
        /// Cancels the add unless IsValidRow finds some visible content. Valid rows get their
        /// default values first. For the "macadresses" table the new address must also be non-blank
        /// and not already in the cached set.
        /// </summary>
        private void RadGridView1_UserAddingRow(object sender, Telerik.WinControls.UI.GridViewRowCancelEventArgs e)
        {
            if (IsValidRow(e))
            {
                PrepareNewRow(e.Rows);

                if (!String.IsNullOrWhiteSpace(program.SQLName) && program.SQLName.ToLower().Equals("macadresses"))
                {
                    HashSet<string> macaddresses;
                    // The address set is loaded from the database only when the cache lacks it.
                    // The sliding one-minute expiry drops it after a minute with no access, and
                    // the next add then reloads it.
                    if (!cache.Contains("macaddresses"))
                    {
                        var macResult = MDIMain.GetDataTable("SELECT MACadresses FROM MACadresses").AsEnumerable();
                        macaddresses = new HashSet<string>(macResult.Select(x => x.Field<string>("MACadresses")));
                        cache.Set("macaddresses", macaddresses, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromMinutes(1) });
                    }
                    macaddresses = cache["macaddresses"] as HashSet<string>;

                    var macAdress = e.Rows[0].Cells["MACadresses"].Value?.ToString() ?? string.Empty;

                    // Blankness is checked on the trimmed text, but the duplicate check uses the
                    // untrimmed string with the HashSet's default case-sensitive comparison. So
                    // "AA:BB" and "aa:bb" count as different addresses.
                    e.Cancel = (String.IsNullOrEmpty(macAdress.Trim())) || macaddresses.Contains(macAdress);
                    if (e.Cancel)
                    {
                        Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot add same Mac address twice!"), Translations.Translation.GetTranslation(this.Parent.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        // Reopens the MAC cell for editing so the user can correct the value
                        // straight away.
                        e.Rows[0].Cells["MACadresses"].BeginEdit();
                    }
                    else
                    {
                        // Adds the accepted address to the set and stores it again, so a second
                        // add in the same session is caught before the table is reloaded.
                        macaddresses.Add(macAdress);
                        cache.Set("macaddresses", macaddresses, new CacheItemPolicy { SlidingExpiration = TimeSpan.FromMinutes(1) });
                    }
                }
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Returns true as soon as any visible cell in any row holds text that is not null, DBNull
        /// or whitespace. Hidden columns are ignored, so a row with values only in hidden cells
        /// counts as empty. An empty row array returns false.
        /// </summary>
        private static bool IsValidRow(GridViewRowCancelEventArgs e)
        {
            foreach (var row in e.Rows)
            {
                foreach (var cell in row.Cells)
                {
                    if (cell.ColumnInfo.IsVisible)
                    {
                        if (cell.Value != null && cell.Value != DBNull.Value && !string.IsNullOrWhiteSpace(cell.Value.ToString()))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void RadGridView1_UserAddedRow(object sender, Telerik.WinControls.UI.GridViewRowEventArgs e)
        {
            // When the program asks for it, focus jumps back to the new-row line and editing
            // starts, so rows can be entered one after another.
            if (RadProgram.program.GotoNewRowAfterRowAdded)
            {
                RadGridView1.CurrentRow = RadGridView1.MasterView.TableAddNewRow;

                RadGridView1.BeginEdit();

                // The new-row line may have no bound item, so the detail view is synced only when
                // a DataRowView is present.
                if (RadGridView1.CurrentRow != null && RadGridView1.CurrentRow.DataBoundItem != null)
                {
                    RadProgram.DetailView.CurrentRow = (RadGridView1.CurrentRow.DataBoundItem as DataRowView).Row;
                }
            }
        }

        private int GetNextExtension()
        {
            // The next number comes from the shared helper, keyed by this program's SQLName and
            // the rows already loaded.
            return Helper.GetNextExtension(program.SQLName, data.DataSource);
        }

        /// <summary>
        /// Builds a column-name-to-value map that callers write into a new row, so every key must
        /// exist as a column there. Employees get an 8-character generated password and
        /// AccessLevelId 3. "macadresses" rows get the current time as Date. Programs with an
        /// ExtensionStartNo and an Extension column get the next free extension.
        /// </summary>
        private Dictionary<string, object> GetDefaultValues(DataRow row = null)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            string SQLName = program.SQLName;

            if (!String.IsNullOrWhiteSpace(SQLName) && SQLName.ToLower().Equals("employees"))
            {
                result.Add("Password", Helper.CreatePassword(8));
                result.Add("AccessLevelId", 3);
            }

            if (this.program.ExtensionStartNo.HasValue && this.data != null && this.data.DataSource != null && this.data.DataSource.Columns.Contains("Extension"))
            {
                // The cached list holds the state IDs described as mobile users. A row with no
                // StateID falls back to 0, so it takes the mobile path only if an ID of 0 is in
                // that list.
                var onlyMobileExtensionStates = MDIMain.GetCachedDataTable("MobileExtensions", "SELECT ID FROM SIPExtensionStates WHERE Description = 'Mobil Bruger'").AsEnumerable().Select(x => x.Field<int>("ID"));

                // MOBIL
                if (row != null && row.Table.Columns.Contains("StateID") && onlyMobileExtensionStates.Contains(row.Field<int?>("StateID") ?? 0))
                {
                    // Mobile extensions are numbered through the "SIPMobileExtensions" key instead
                    // of this program's SQLName, so they follow their own sequence.
                    var extensionMobile = Helper.GetNextExtension("SIPMobileExtensions", this.data.DataSource);
                    result.Add("Extension", extensionMobile);
                }
                // LOKAL
                else
                {
                    var extension = GetNextExtension();
                    result.Add("Extension", extension);
                }
            }

            if (!String.IsNullOrWhiteSpace(SQLName) && SQLName.ToLower().Equals("macadresses"))
            {
                result.Add("Date", DateTime.Now);
            }

            return result;
        }

        /// <summary>
        /// Passing the DataRow lets GetDefaultValues pick a mobile or local extension from the
        /// row's StateID. When dr is null the defaults are still computed, including any database
        /// lookups, but nothing is written.
        /// </summary>
        private void PrepareNewRow(DataRow dr)
        {
            Dictionary<string, object> result = GetDefaultValues(dr);

            if (dr != null)
            {
                foreach (var item in result)
                {
                    dr[item.Key] = item.Value;
                }
            }
        }

        /// <summary>
        /// Calls GetDefaultValues without a row, so grid-added rows always take the local extension
        /// path. Each row gets its own call, which means one GetNextExtension call per row.
        /// </summary>
        private void PrepareNewRow(GridViewRowInfo[] rows)
        {
            foreach (var r in rows)
            {
                Dictionary<string, object> result = GetDefaultValues();
                foreach (var item in result)
                {
                    r.Cells[item.Key].Value = item.Value;
                }
            }
        }

        /// <summary>
        /// Edits a detached copy of the row, so cancelling the dialog leaves the original
        /// untouched. On OK the original is either deleted or overwritten with the copy's values.
        /// RadProgram.MainProgram may be cleared while the dialog is open and is always restored in
        /// the finally block, even if the dialog throws.
        /// </summary>
        private DialogResult OpenCreateOrEditForm(DataRow dr, bool isNewrow)
        {
            // Safety, If row already should have been deleted!
            if (dr.RowState == DataRowState.Deleted)
            {
                return DialogResult.Cancel;
            }

            // NewRow creates a row with the table's schema without adding it to the table, so it
            // serves only as a scratch copy for the dialog.
            DataRow newRow = dr.Table.NewRow();
            newRow.ItemArray = dr.ItemArray;

            var tmpMainProgram = RadProgram.MainProgram;
            DialogResult dialogResult;
            try
            {
                // TRICK! If Edit In Form, then close Secondary MDIChild Structure, thats Sent To frmRadDetailView.
                if (program.EditInFormWhenReadonly && program.ReadOnly && RadProgram.MainProgram)
                {
                    RadProgram.MainProgram = false;
                }

                frmRadDetailView frmR = new frmRadDetailView(dr.Table.TableName)
                {
                    RadProgram = RadProgram
                };

                frmR.SetTable(data.GetTableEditFromTableName(dr.Table.TableName), isNewrow);
                frmR.CurrentRow = newRow;
                frmR.radGrdView = RadGridView1;

                // ShowDialog blocks until the user closes the form, so IsDeleted and the edited
                // values are final when they are read below.
                dialogResult = frmR.ShowDialog(RadMain.Instance);

                if (dialogResult == DialogResult.OK)
                {
                    if (frmR.IsDeleted)
                    {
                        dr.Delete();
                    }
                    else
                    {
                        dr.ItemArray = newRow.ItemArray;
                    }
                }

                // The detail view and the form are disposed only after their results have been
                // copied out.
                frmR.DetailView.DisposeMe();
                frmR.Dispose();
                return dialogResult;
            }
            finally
            {
                RadProgram.MainProgram = tmpMainProgram;
            }
        }

        private void EditSelectedGridRow()
        {
            // A ribbon class can take over opening the form; when its OnOpenForm returns true
            // nothing else happens here.
            if (RadProgram.ribclass != null && RadProgram.ribclass.OnOpenForm())
                return;

            // When FormName is set, this method does nothing.
            if (!string.IsNullOrWhiteSpace(FormName))//openform have been used.
            {
            }
            else if (RadGridView1.SelectedRows.Count > 0)
            {
                // Only the first selected row is opened, even when several are selected.
                var dataRow = (RadGridView1.SelectedRows[0].DataBoundItem as DataRowView).Row;
                if (!base.RadProgram.program.ReadOnly)
                {
                    OpenCreateOrEditForm(dataRow, false);
                }
                else
                {
                    // A read-only program opens only when EditInFormWhenReadonly is set, and it
                    // passes the row's integer Id instead of the DataRow.
                    if (program.EditInFormWhenReadonly)
                        OpenCreateOrEditForm((int)dataRow["Id"]);
                }
            }
        }

        private void RadGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Handles Delete only for read-only programs that still allow deleting, and only when
            // exactly one row is selected.
            if (e.KeyCode == Keys.Delete && program.ReadOnly && program.AllowToDelete == true)
            {
                if (RadGridView1.SelectedRows.Count == 1)
                {
                    GridViewDataRowInfo[] rows = new GridViewDataRowInfo[RadGridView1.SelectedRows.Count];
                    RadGridView1.SelectedRows.CopyTo(rows, 0);
                    GridViewRowCancelEventArgs e1 =
                        new GridViewRowCancelEventArgs(rows);
                    // Reuses the normal deleting handler so the same DDI check, confirmation and
                    // tombstone logic apply. After a soft delete e1.Cancel is true, so the loop
                    // below does not delete the row again.
                    RadGridView1_UserDeletingRow(this, e1);

                    for (int i = 0; i < rows.Length; i++)
                    {
                        if (!e1.Cancel)
                        {
                            (rows[i] as GridViewRowInfo).Delete();
                            HasChanges = true;
                        }
                    }
                }
            }
        }

        private void RadGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character code 13 is Enter, which opens the selected row the same way as the edit
            // command.
            if (e.KeyChar == 13)
            {
                EditSelectedGridRow();
            }
        }

        private void RadGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Only grids with a summary row at the top need recalculating when the selection
            // changes.
            if (RadGridView1.SummaryRowsTop.Count > 0)
            {
                ReEvaluateSummaryRow();
            }
        }

        private void ReEvaluateSummaryRow()
        {
            // Only the first CustomSummaryItem in the first top summary row is re-evaluated.
            // BeginUpdate and EndUpdate wrap the evaluation so the row refreshes once.
            CustomSummaryItem item = RadGridView1.SummaryRowsTop[0].OfType<CustomSummaryItem>().FirstOrDefault();
            if (item != null)
            {
                RadGridView1.SummaryRowsTop[0].BeginUpdate();
                item.Evaluate(RadGridView1.MasterTemplate);
                RadGridView1.SummaryRowsTop[0].EndUpdate();
            }
        }

        private void RadGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicking a grid that belongs to another program activates that program's MDI window
            // first.
            if (RadMain.Instance.Currentprogram != RadProgram)
            {
                RadMain.Instance.SetActiveWindow(RadProgram.MdiChild);
            }
        }

        private void SetToPivotTable(DataSet table)
        {
            // The last saved layout loads only on the first call and before binding. Translation
            // of the whole control also runs only then, and the flag keeps later refreshes from
            // reloading the layout.
            if (!isDefaultPivotLoaded)
            {
                pivotloader.LoadLastPivot(table);
            }
            // Column names are translated before binding so the pivot fields show translated
            // names. The DataTable is renamed in place.
            TranslateColumnNames(table.Tables[0]);
            radPivotTable.DataSource = table.Tables[0];
            TranslationsWinForm.FormTranslations.SetPivotDataProviderCulture(radPivotTable.PivotGrid);

            if (!isDefaultPivotLoaded)
            {
                TranslateMe();
                isDefaultPivotLoaded = true;
            }
            // curdata is kept so that "loaddefault" can reload a stored layout against the same
            // data.
            curdata = table;
        }

        private void TranslateColumnNames(DataTable table)
        {
            foreach (DataColumn column in table.Columns)
            {
                column.ColumnName = Translations.Translation.GetTranslation(column.ColumnName);
            }
        }

        /// <summary>
        /// Dispatches ribbon commands to the pivot layout loader and the pivot table. Only
        /// loadlayout, savelayout and loaddefault return true; every other command, handled or not,
        /// returns false. The toggle commands cast Parameter to bool, so any non-bool parameter
        /// throws InvalidCastException.
        /// </summary>
        internal bool OnCommand(MyjalvoTraRibbon command)
        {
            if (command.Command == "loadlayout")
            {
                pivotloader.ShowOpenPivotLayoutDialog();
                return true;
            }
            else if (command.Command == "savelayout")
            {
                pivotloader.SavePivotLayout();
                return true;
            }
            else if (command.Command == "loaddefault")
            {
                bFirstTime = true;
                pivotloader.ShowPivotLoadDialogFromDB(curdata);
                return true;
            }
            else if (command.Command == "savedefault")
            {
                // Saving the default layout to the database needs the user-admin employee
                // function; anyone else gets a message instead.
                if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_isUserAdmin))
                {
                    pivotloader.SaveDefaultLayout();
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Only admins can save layouts to database"), Translations.Translation.GetTranslation(this.Parent.Text));
                }
            }
            else if (command.Command == "showfieldlist")
            {
                radPivotTable.ShowRadPivotFields((bool)command.Parameter);
            }
            else if (command.Command == "ExportVisual")
            {
                radPivotTable.ExportVisualSettings = (bool)command.Parameter;
            }
            else if (command.Command == "Tabular_Compact")
            {
                radPivotTable.SetTabularCompact((bool)command.Parameter);
            }
            else if (command.Command == "First_Last")
            {
                radPivotTable.SetFirstLast((bool)command.Parameter);
            }
            else if (command.Command == "ShowGraph")
            {
                radPivotTable.ShowGraph((bool)command.Parameter);
            }
            return false;
        }

        private void RadGridView1_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // RowIndex -1 is excluded, so only data rows are formatted. Cells in child templates
            // use their own table data.
            if (e.RowIndex > -1)
            {
                var elem = e.CellElement as GridComboBoxCellElement;
                if ((elem != null) && (data != null))
                {
                    WebOrderModel.MyTableEditData Data = data;
                    if (e.Column.OwnerTemplate != null)
                    {
                        Data = GetMyTableEditData(e.Column.OwnerTemplate);
                    }

                    foreach (MyjalvoTraCombo combo in Data.Combos)
                    {
                        // Only combo columns with a DataViewRowFilter get this treatment, and the
                        // loop stops at the first combo matching the column.
                        if (combo.ColumnName.Equals(e.Column.FieldName) && !String.IsNullOrWhiteSpace(combo.DataViewRowFilter))
                        {
                            var row = e.CellElement.Value;
                            if (row != null && row != DBNull.Value)
                            {
                                // The cell value is inserted into the filter unquoted. For
                                // ValueMember "ID" and value 5 the filter is "ID = 5" and the
                                // first match's DisplayMember is shown. With no match the raw
                                // value is shown instead.
                                var temprows = Data.ComboSources.Tables[combo.ColumnName].Select(combo.ValueMember + " = " + row.ToString());
                                if (temprows != null && temprows.Length > 0)
                                {
                                    elem.Text = temprows[0][combo.DisplayMember].ToString();
                                }
                                else
                                {
                                    elem.Text = row.ToString();
                                }
                            }
                            else
                            {
                                elem.Text = string.Empty;
                            }
                            break;
                        }
                    }
                }
            }
        }

        public override void OnPrint()
        {
            // For the program with ID 91, the selected rows print as tasks, using the first row's
            // Company and every selected row's Id.
            if (program != null && program.ID == 91)
            {
                var selectedRows = Helper.GetSelectedRows(RadGridView1);
                if (selectedRows.Count > 0)
                {
                    frmRadTaskDetail.PrintTasks((int)selectedRows.First()["Company"], selectedRows.Select(s => s.Field<int>("Id")).ToArray(), null);
                }
            }
            // Else Normal Printing
            else
            {
                // No new print preview starts while the document is still printing. Grid mode
                // prints the grid; pivot mode prints the pivot grid.
                if (!radPrintDocument.IsPrinting)
                {
                    if (RadGridView1 != null && !program.PivotTable)
                    {
                        PrintRadGridView(RadGridView1, program.MenuName, radPrintDocument);
                    }
                    else if (radPivotTable != null && radPivotTable.PivotGrid != null)
                    {
                        // Margins use hundredths of an inch, so 10 is a tenth of an inch on each
                        // side. Scale mode None prints the pivot grid at its natural size on a
                        // landscape page.
                        radPrintDocument.Margins = new System.Drawing.Printing.Margins(10, 10, 10, 10);
                        radPrintDocument.Landscape = true;
                        radPrintDocument.MiddleHeader = Translations.Translation.GetTranslation(program.MenuName);
                        radPivotTable.PivotGrid.PrintStyle.ScaleMode = PivotPrintScaleMode.None;
                        radPivotTable.PivotGrid.PrintPreview(radPrintDocument);
                    }
                }
            }
        }

        /// <summary>
        /// Print visible defined columns and rows
        /// </summary>
        /// <param name="gridView">The source gridView</param>
        private void PrintRadGridView(RadGridView gridView, string caption, RadPrintDocument radPrintDocument = null)
        {
            // Creates a document when none is passed and reuses one GridPrintStyle across calls.
            // Only the active child view is printed, scaled to the page width, and the result goes
            // to a print preview.
            if (gridView == null) return;

            if (radPrintDocument == null)
            {
                radPrintDocument = new RadPrintDocument();
            }
            radPrintDocument.Margins = new System.Drawing.Printing.Margins(10, 10, 10, 10);
            radPrintDocument.Landscape = true;
            radPrintDocument.MiddleHeader = Translations.Translation.GetTranslation(caption);
            if (style == null)
            {
                style = new GridPrintStyle();
            }
            style.ChildViewPrintMode = ChildViewPrintMode.PrintCurrentlyActiveView;
            style.FitWidthMode = PrintFitWidthMode.FitPageWidth;
            gridView.PrintStyle = style;
            gridView.PrintPreview(radPrintDocument);
        }

        private void RadGridView1_CustomFiltering(object sender, GridViewCustomFilteringEventArgs e)
        {
            // Makes a row visible when the search is empty or when any visible cell matches it as
            // a SQL LIKE pattern, compared in lower case.
            string search = RadProgram.Search.ToLower();
            // With an empty search every row stays visible.
            bool searchIsEmpty = String.IsNullOrEmpty(search);

            e.Visible = searchIsEmpty;

            foreach (GridViewCellInfo cell in e.Row.Cells)
            {
                if (!cell.ColumnInfo.IsVisible) continue;

                string svalue = String.Empty;
                object value = cell.Value;
                if (value != null && !Convert.IsDBNull(value))
                {
                    svalue = Convert.ToString(value);
                }
                bool lf = false;
                if (!searchIsEmpty)
                {
                    // A search without % is wrapped, so "ab" becomes "%ab%" and matches "cabin".
                    // After the first cell the search already contains %, so it is not wrapped
                    // again.
                    search = search.Contains("%") ? search : '%' + search + '%';
                    lf = svalue.ToLower().SQLLike(search.ToLower());
                    // The |= means one matching cell is enough to keep the whole row visible.
                    e.Visible |= lf;
                }

                // CellPropertyChanged is suspended while styles change, so highlighting cells does
                // not send property-change notifications back through the grid.
                RadGridView1.MasterTemplate.SynchronizationService.SuspendEvent(KnownEvents.CellPropertyChanged);

                if (lf)
                {
                    cell.Style.CustomizeFill = true;
                    // Matching cells get a light blue fill; every other visible cell has its style
                    // reset, which clears highlights left by an earlier search.
                    cell.Style.BackColor = Color.FromArgb(201, 252, 254);
                }
                else
                {
                    cell.Style.Reset();
                }

                RadGridView1.MasterTemplate.SynchronizationService.ResumeEvent(KnownEvents.CellPropertyChanged);
            }
            // Every row that stays visible is also selected.
            if (e.Visible)
                e.Row.IsSelected = true;
        }

        private void RadGridView1_EditorRequired(object sender, EditorRequiredEventArgs e)
        {
            if (RadGridView1.CurrentColumn != null)
            {
                HandleTimeDataType(e, RadGridView1.CurrentColumn);
            }
        }

        private void HandleTimeDataType(EditorRequiredEventArgs e, GridViewColumn gridColumn)
        {

            if (_timeDataTypes == null)
            {
                // Collects, once per control, the DataTypes rows of all view templates whose
                // data_type is "time".
                _timeDataTypes = GetViewTemplates().SelectMany(c => c.data.DataTypes.Rows.Cast<DataRow>()).Where(t => t.Field<string>("data_type").ToString().IsEquals("time")).ToList();
            }

            // Columns are matched by name only, so a same-named column in any template also gets
            // the time editor. Such columns are widened to at least 85 so the editor fits.
            if (_timeDataTypes.Any(d => d.Field<string>("column_name").IsEquals(gridColumn.FieldName)))
            {
                if (gridColumn.Width < 85)
                {
                    gridColumn.Width = 85;
                }
                e.EditorType = typeof(RadGridTimeEditor);
            }
        }

        private void RadGridView1_GroupByChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            // The row-count display in the MDI child is enabled exactly when the grid has top
            // summary rows.
            bool hasSummaryRow = (sender as RadGridView).SummaryRowsTop.Any();

            RadProgram.MdiChild.EnableRowCount(hasSummaryRow);
        }

        private void RadGridView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Width changes during an executing operation are ignored. Otherwise PreventAutoSize
            // takes the control's loaded state, and once it is true this handler never changes it
            // back.
            if (!PreventAutoSize && !RadProgram.IsExecuting)
            {
                PreventAutoSize = RadProgram.IsRadTableEditLoaded;
            }
        }
    }
}
