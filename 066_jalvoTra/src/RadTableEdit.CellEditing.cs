/*
 * Handles the grid's cell-level interaction: command-cell clicks, editor setup, edit permission,
 * value-change validation and the context-menu file actions. A command-cell click goes to the
 * detail view for button handling and file download. For tables with a DateTime "Closed" column,
 * the click then closes or reopens the row after a Yes/No prompt and saves at once. Files attach
 * in two ways: "_ERPAttachedFileID" columns point at records in a separate attached-files table,
 * and header-text-named column pairs built from Helper.ERPAttachedDocumentsColumnsName hold a file
 * name and its bytes. CellBeginEdit and CurrentCellChanged record oldCellValue, which
 * CellValueChanged restores when a non-nullable column is blanked.
 */
using DialogResult = System.Windows.Forms.DialogResult;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using jalvoTra.Classes;
using jalvoTra.OrderFlow;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Export;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using WebOrderModel;
using DDI.DialogResults;

namespace jalvoTra
{
    public partial class RadTableEdit : ipOfficeUserControl
    {
        /// <summary>
        /// Runs each applicable action for the clicked command cell in turn rather than choosing
        /// one: detail-view button handling, download through the file ID column, opening an extra
        /// document, close/reopen toggling and the dependent product group dialog. The later blocks
        /// each check for their own columns, so one click can trigger several of them.
        /// </summary>
        private void RadGridView1_CommandCellClick(object sender, EventArgs e)
        {
            // The sender is expected to be a GridCommandCellElement; its column's FieldName keys
            // the detail-view actions below.
            GridCommandCellElement cell = sender as GridCommandCellElement;
            RadProgram.DetailView.HandleButtonClick(cell.ColumnInfo.FieldName);

            // A companion column named field + "_ERPAttachedFileID" marks the clicked column as a
            // stored-file column; for example, a "Contract" column pairs with
            // "Contract_ERPAttachedFileID".
            string fieldName = cell.ColumnInfo.FieldName + "_ERPAttachedFileID";
            if (SelectedRow != null && SelectedRow.Table.Columns.Contains(fieldName))
            {
                RadProgram.DetailView.DownloadFile(cell.ColumnInfo.FieldName);
            }
            // Extra documents are keyed by the header text, not the field name, joined with the
            // second entry of ERPAttachedDocumentsColumnsName, which names the bytes column.
            fieldName = cell.ColumnInfo.HeaderText + Helper.ERPAttachedDocumentsColumnsName[1];
            if (CurrentRow != null && CurrentRow.Table.Columns.Contains(fieldName))
            {
                // The temp file location defaults to the logged-in company and is overridden by
                // the row's own Company value when the table has that column and it is not null.
                int Company = Helper.company.Id;

                if (CurrentRow.Table.Columns.Contains("Company") && !CurrentRow.IsNull("Company"))
                {
                    Company = (int)CurrentRow["Company"];
                }
                
                if (!CurrentRow.IsNull(fieldName))
                {
                    // The file name comes from the cell's displayed value; the stored bytes are
                    // written there and opened with the shell's associated program through
                    // Process.Start.
                    string path = Helper.GetTempFileNameForCompany(Company, cell.Value.ToString());
                    File.WriteAllBytes(path, (byte[])SelectedRow[fieldName]);
                    if (path != null)
                    {
                        Process.Start(path);
                    }
                    else
                    {
                        RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot download file"), Translations.Translation.GetTranslation(Parent.Text), MessageBoxButtons.OK, RadMessageIcon.Info);
                    }
                }
            }

            // Close toggling applies only when the table has a "Closed" column typed DateTime; a
            // null Closed means the row is open.
            if (CurrentRow != null && IsContainClosedColumn(CurrentRow.Table.Columns))
            {
                if (cell.ColumnInfo.Name.ToLower() == "closed")
                {
                    // For the program whose SQLName is "ddi" (case-insensitive), a row flagged
                    // IsDefaultTrunk is refused before any prompt and the handler returns, which
                    // also skips the dependent product group step.
                    if (!String.IsNullOrWhiteSpace(program.SQLName) && program.SQLName.ToLower().Equals("ddi"))
                    {
                        if(!CurrentRow.IsNull("IsDefaultTrunk") && (bool)CurrentRow["IsDefaultTrunk"])
                        {
                            RadMessageBox.Show(Translations.Translation.GetTranslation("DDI configured as a default trunk may not be closed!"), Helper.GetActiveMdiChildText(), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                            HasChanges = false;
                            return;
                        }
                        
                    }
                    // Closing stamps Closed with the current time after a Yes. A No leaves Closed
                    // null, so the reopen branch's test fails and no second prompt appears.
                    if (CurrentRow.IsNull("Closed") && IsUserSureToChangeCloseColumnValue("Are you sure you want to close ?"))
                    {
                        // For program ID 42 a stored procedure runs first with the row Id, today's
                        // date as yyyy-MM-dd and the login with single quotes doubled; isActive is
                        // then cleared. For example, Id 7 and login O'Neil give the argument text
                        // 7 , '<today>' , 'O''Neil'.
                        if (this.program.ID == 42)
                        {
                            var ticketid = Helper.GetInt(CurrentRow, "Id");
                            var param = @" {0} , '{1}' , '{2}' ";
                            string login = (Helper.loginResult.UserLogin.Login ?? string.Empty).Replace("'", "''");
                            string competeness = string.Format(param, ticketid, DateTime.Now.Date.ToString("yyyy-MM-dd"), login);

                            MDIMain.ExecuteNonQuery($@"EXEC [CloseCompanyAndServices] " + competeness);

                            CurrentRow["isActive"] = 0;
                        }
                        // The close is saved at once through OnSave rather than waiting for a
                        // later save.
                        CurrentRow["Closed"] = DateTime.Now;
                        OnSave();
                        HasChanges = true;

                    }
                    else if (!CurrentRow.IsNull("Closed") && IsUserSureToChangeCloseColumnValue("Are you sure you want to reactivate it ?"))
                    {
                        // The former close time is kept as text so that sub-items closed at the
                        // same moment can be matched and reopened below.
                        string strcloseDate = CurrentRow["Closed"].ToString();
                        CurrentRow["Closed"] = DBNull.Value;
                        if (this.program.ID == 42)
                        {
                            CurrentRow["isActive"] = 1;
                        }
                        else if (this.program.SQLName.Equals("MobileNumbers"))
                        {
                            // For MobileNumbers, each card whose Lukket date equals the row's
                            // former Closed value, compared as strings, is reopened. Its Lukket
                            // date is cleared, and its flag is set true again only if it has an
                            // Oprettet date. Cards closed at another time stay closed.
                            if (CurrentRow["DobbeltkortLukket"].ToString() == strcloseDate)
                            {
                                CurrentRow["DobbeltkortLukket"] = DBNull.Value;

                                if (CurrentRow["DobbeltkortOprettet"] != DBNull.Value)
                                {
                                    CurrentRow["Dobbeltkort"] = true;
                                }
                            }

                            if (CurrentRow["DatakortLukket1"].ToString() == strcloseDate)
                            {
                                CurrentRow["DatakortLukket1"] = DBNull.Value;
                                if (CurrentRow["DatakortOprettet1"] != DBNull.Value)
                                {
                                    CurrentRow["Datakort1"] = true;
                                }
                            }

                            if (CurrentRow["DatakortLukket2"].ToString() == strcloseDate)
                            {
                                CurrentRow["DatakortLukket2"] = DBNull.Value;
                                if (CurrentRow["DatakortOprettet2"] != DBNull.Value)
                                {
                                    CurrentRow["Datakort2"] = true;
                                }
                            }
                            if (CurrentRow["DatakortLukket3"].ToString() == strcloseDate)
                            {
                                CurrentRow["DatakortLukket3"] = DBNull.Value;
                                if (CurrentRow["DatakortOprettet3"] != DBNull.Value)
                                {
                                    CurrentRow["Datakort3"] = true;
                                }
                            }
                        }
                        if (CurrentRow.Table.Columns.Contains("Closed"))
                        {
                            OnSave();
                        }
                        HasChanges = true;
                    }
                }
            }
            
            // Runs whenever the grid has a DependentProductGroup column and a current row,
            // whichever command column was clicked. The row's ID cell seeds the repository, and
            // the grid reloads only when the dialog returns OK.
            if (RadGridView1.CurrentRow != null && RadGridView1.Columns.Contains("DependentProductGroup"))
            {
                var repo = new OrderFlowConditionDBRepository((int)RadGridView1.CurrentRow.Cells["ID"].Value);
                var form = new frmDependentProductGroup(repo);
                if (form.ShowDialog(RadMain.Instance) == DialogResult.OK)
                {
                    OnRefresh();
                }
            }

        }

        /// <summary>
        /// Shows the translated question with the active MDI child's title as caption and returns
        /// true only for Yes.
        /// </summary>
        private bool IsUserSureToChangeCloseColumnValue(string text)
        {
            return RadMessageBox.Show(Translations.Translation.GetTranslation(text), Translations.Translation.GetTranslation(RadProgram.MdiChild.Text), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Requires both the name and the DateTime type, so a "Closed" column of another type turns
        /// close toggling off.
        /// </summary>
        private bool IsContainClosedColumn(DataColumnCollection columns)
        {
            return columns.Contains("Closed") && columns["Closed"].DataType == typeof(DateTime);
        }

        /// <summary>
        /// Prepares the active editor by its type: browse editors get the dialog-closed hook,
        /// colour pickers turn the stored int into an opaque colour, and empty date editors start
        /// at noon today. Date period formatting runs for every editor.
        /// </summary>
        private void RadGridView1_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            

            GridBrowseEditor ed1 = e.ActiveEditor as GridBrowseEditor;
            if (ed1 != null)
            {
                RadBrowseEditorElement element = ed1.EditorElement as RadBrowseEditorElement;
                // The handler is removed before it is attached, so a reused element keeps a single
                // subscription.
                element.DialogClosed -= new DialogClosedEventHandler(element_DialogClosed);
                element.DialogClosed += new DialogClosedEventHandler(element_DialogClosed);
            }
            Classes.DatePeriodsRules.ApplyColumnFormatting(e, this.program.ID,false);

            GridColorPickerEditor ed3 = e.ActiveEditor as GridColorPickerEditor;
            if(ed3 != null)
            {
                // The stored value is an ARGB int; alpha is forced to 255, so a stored alpha of 0
                // still shows as a visible colour. A null value shows as white.
                if (e.Value != DBNull.Value)
                    ed3.Value = Color.FromArgb(255, Color.FromArgb((int)e.Value));
                else
                    ed3.Value = Color.White;
            }

            RadDateTimeEditor ed2 = e.ActiveEditor as RadDateTimeEditor;
            if(ed2 != null)
            {
                // Noon today is the starting value only when the cell is null; existing dates are
                // left as the editor loaded them.
                if (e.Value == DBNull.Value)
                    ed2.Value = DateTime.Today.AddHours(12);
            }
        }

        /// <summary>
        /// After OK in the browse dialog, ends the edit, uploads the chosen file into the current
        /// row's column and saves. Read-only programs and an empty file name stop before the edit
        /// ends.
        /// </summary>
        private void element_DialogClosed(object sender, Telerik.WinControls.UI.DialogClosedEventArgs e)
        {
           
            if (e.DialogResult == DialogResult.OK)
            {
                RadBrowseEditorElement element = sender as RadBrowseEditorElement;
                string fileName = ((OpenFileDialog)element.BrowseDialog).FileName;
                if (fileName.Length > 0 && RadGridView1.CurrentCell != null)
                {
                    string colname = ((GridCellElement)(RadGridView1.CurrentCell)).ColumnInfo.FieldName;
                    if (program != null && program.ReadOnly)
                    {
                        return;
                    }
                    RadGridView1.EndEdit();
                    if (UploadImage(CurrentRow, colname, fileName))
                    {
                        OnSave();
                        
                    }
                }
            }
        }
        /// <summary>
        /// Stores a file in the attached-files table and links it to the row. An existing ID in
        /// colname_ERPAttachedFileID updates that record; otherwise the lookup with -1 finds
        /// nothing and a new record is added. On success the row gets the saved Id, the file name
        /// in colname and the bytes in colname + "Data".
        /// </summary>
        private bool UploadImage(DataRow CurrentRow, string colname, string filename)
        {
           
                int AttachedFileID = -1;
                string FileIDcolname = colname + "_ERPAttachedFileID";
            
                if (!CurrentRow.IsNull(FileIDcolname)) AttachedFileID = (int)CurrentRow[FileIDcolname];

                DataSet DS = MDIMain.GetDataset(-1, "jalvoTraAttachedFiles,Id=@Id", "@Id", AttachedFileID);
                DataRow SDR = null;
                // Example: a null ID column leaves AttachedFileID at -1, the query returns no
                // rows, and a detached new row is created and added to the table before the save.
                if (DS.Tables[0].Rows.Count == 0) SDR = DS.Tables[0].NewRow();
                else SDR = DS.Tables[0].Rows[0];
                SDR["FileNameBytes"] = File.ReadAllBytes(filename);
                SDR["FileName"] = Path.GetFileName(filename);
                if (SDR.RowState == DataRowState.Detached) DS.Tables[0].Rows.Add(SDR);
                try
                {
                   DataSet savedDS = MDIMain.SaveDataSet(-1, DS);
                   // The saved record's Id is taken from the first row of the dataset that
                   // SaveDataSet returns.
                   CurrentRow[FileIDcolname] = savedDS.Tables[0].Rows[0]["Id"];
                   CurrentRow[colname] = Path.GetFileName(filename);
                   CurrentRow[colname + "Data"] = File.ReadAllBytes(filename);
                   return true;
                }
                catch(Exception ex)
                {
                    Helper.ShowException(ex);
                    return false;
                }
        }

        /// <summary>
        /// Collects the ID of every selected row and awaits the move dialog; the grid reloads only
        /// on OK.
        /// </summary>
        private async void showMoveDDIDialog_Click(object sender, EventArgs e)
        {
            List<int> IDs = new List<int>();
            foreach (var row in SelectedRows)
            {
                IDs.Add((int)row["ID"]);
            }
            DialogResult<MoveDDIResult> result = await ddiDialog.ShowMoveDDI(IDs);
            if (result.Response== System.Windows.Forms.DialogResult.OK)
            {
                OnRefresh();
            }
        }

        /// <summary>
        /// Grouping is added only when the grid is bound to a DataSet, ascending on ServiceClosed.
        /// </summary>
        private void groupByClosedContextMenu_Click(object sender, EventArgs e)
        {
            DataSet ds = RadGridView1.DataSource as DataSet;
            if (ds != null)
            {
                GroupDescriptor descriptor = new GroupDescriptor();
                descriptor.GroupNames.Add("ServiceClosed", ListSortDirection.Ascending);
                RadGridView1.GroupDescriptors.Add(descriptor);
            }
        }

        /// <summary>
        /// Summary items named ServiceClosed show a translated "Open" for true and "Closed" for
        /// false instead of the raw boolean; null values keep the default format.
        /// </summary>
        private void RadGridView1_GroupSummaryEvaluate1(object sender, GroupSummaryEvaluationEventArgs e)
        {
            if (e.SummaryItem.Name == "ServiceClosed")
            {
                if (e.Value != null)
                {
                    e.FormatString = Translations.Translation.GetTranslation((bool)e.Value ? "Open" : "Closed");
                }
            }
        }
        /// <summary>
        /// Adds a separator, then Download and Upload items; Clear is left out when the selected
        /// row's table is named "Documents". SelectedRow must be non-null here.
        /// </summary>
        private void AddContexMenuForDownload(RadItemOwnerCollection menu, EventHandler downloadHandler, EventHandler uploadHandler, EventHandler clearhandler)
        {
            menu.Add(new RadMenuSeparatorItem());
            AddContextMenuItem(menu, "Download", downloadHandler);
            AddContextMenuItem(menu, "Upload", uploadHandler);
            if(SelectedRow.Table.TableName!="Documents")
                AddContextMenuItem(menu, "Clear", clearhandler);
        }

        private void AddContextMenuItem(RadItemOwnerCollection menu, string menuName, EventHandler handler)
        {
            RadMenuItem menuitem = new RadMenuItem();
            menuitem.Text = Translations.Translation.GetTranslation(menuName);
            menuitem.Click += handler;
            menu.Add(menuitem);
        }

        private void menuUpload_Click(object sender, EventArgs e)
        {
            RadProgram.DetailView.UploadFile(RadGridView1.CurrentColumn.FieldName);
        }

        /// <summary>
        /// Picks a file for the current column's extra-document pair. The first
        /// ERPAttachedDocumentsColumnsName entry names the file-name column and the second the
        /// bytes column, both prefixed with the header text. Only the bytes column's presence is
        /// checked, a null from the dialog leaves the row unchanged, and nothing is saved beyond
        /// setting HasChanges.
        /// </summary>
        private void menuUploadExtra_Click(object sender, EventArgs e)
        {
            string headerText = RadGridView1.CurrentColumn.HeaderText;
            string fileBytesColumnName = headerText + Helper.ERPAttachedDocumentsColumnsName[1];
            string fileNameColumnName = headerText + Helper.ERPAttachedDocumentsColumnsName[0];

            if (!SelectedRow.Table.Columns.Contains(fileBytesColumnName)) return;

            string filename = Helper.OpenFileDialog(fileBytesColumnName, "All files (*.*)|*.*");
            if (filename != null)
            {
                CurrentRow[fileNameColumnName] = Path.GetFileName(filename);
                CurrentRow[fileBytesColumnName] = File.ReadAllBytes(filename);
                HasChanges = true;
            }
        }

        private void menuClear_Click(object sender, EventArgs e)
        {
            RadProgram.DetailView.ClearFile(RadGridView1.CurrentColumn.FieldName);
        }

        /// <summary>
        /// Clears both columns of the extra-document pair and marks the control changed without
        /// saving.
        /// </summary>
        private void menuClearExtra_Click(object sender, EventArgs e)
        {
            string fileBytesColumnName = RadGridView1.CurrentColumn.HeaderText + Helper.ERPAttachedDocumentsColumnsName[1];
            string fileNameColumnName = RadGridView1.CurrentColumn.HeaderText + Helper.ERPAttachedDocumentsColumnsName[0];

            if (!SelectedRow.Table.Columns.Contains(fileBytesColumnName)) return;

            CurrentRow[fileNameColumnName] = DBNull.Value;  
            CurrentRow[fileBytesColumnName] = DBNull.Value;
            HasChanges = true;
        }

        private void menuDownload_Click(object sender, EventArgs e)
        {
            RadProgram.DetailView.DownloadFile(RadGridView1.CurrentColumn.FieldName);
        }

        /// <summary>
        /// Writes the current column's extra-document bytes to a temp file named from the cell
        /// value and opens it. The company lookup runs before the bytes column check, so a table
        /// without that column returns only after it.
        /// </summary>
        private void menuDownloadExtra_Click(object sender, EventArgs e)
        {
            string fieldName = RadGridView1.CurrentColumn.HeaderText + Helper.ERPAttachedDocumentsColumnsName[1];

            int Company = Helper.company.Id;
            if (SelectedRow.Table.Columns.Contains("Company") && !SelectedRow.IsNull("Company"))
            {
                Company = (int)CurrentRow["Company"];
            }

            if (!SelectedRow.Table.Columns.Contains(fieldName)) return;
            if (!SelectedRow.IsNull(fieldName))
            {
                string path = Helper.GetTempFileNameForCompany(Company, RadGridView1.CurrentCell.Value.ToString());
                File.WriteAllBytes(path, (byte[])SelectedRow[fieldName]);
                if (path != null)
                {
                    Process.Start(path);
                }
                else
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot download file"), Translations.Translation.GetTranslation(RadProgram.MdiChild.Text), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Returns the data row behind the grid's current row only if it belongs to the table bound
        /// as data.DataSource. A row from another table, or no current row, gives null. The setter
        /// passes through to the base.
        /// </summary>
        public override DataRow SelectedRow
        {
            get
            {
                if (data == null)
                {
                    return null;
                }

                if (RadGridView1.CurrentRow != null && RadGridView1.CurrentRow.DataBoundItem != null)
                {

                    DataRowView drv = RadGridView1.CurrentRow.DataBoundItem as DataRowView;
                    if (data.DataSource.TableName.Equals(drv.Row.Table.TableName))
                        return drv.Row;
                }

                return null;
            }
            set
            {
                base.SelectedRow = value;
            }
        }

        /// <summary>
        /// Returns the data rows of the selected grid rows that are bound to a DataRowView,
        /// skipping unbound ones; null when no data is loaded.
        /// </summary>
        public List<DataRow> SelectedRows
        {
            get
            {
                if (data == null)
                {
                    return null;
                }
                return RadGridView1.SelectedRows.Where(w => w.DataBoundItem != null && w.DataBoundItem is DataRowView).Select(s => ((DataRowView)s.DataBoundItem).Row).ToList();
            }
        }

        /// <summary>
        /// Clears the three columns that together hold an uploaded file: its name, its
        /// attached-file ID and its bytes. Read-only programs are left unchanged.
        /// </summary>
        private void menu_ClearImage(object sender, EventArgs e)
        {
            if (program != null && program.ReadOnly)
            {
                return;
            }

            string name = ((GridCellElement)RadGridView1.CurrentCell).ColumnInfo.FieldName;

            CurrentRow[name] = DBNull.Value;
            CurrentRow[name + "_ERPAttachedFileID"] = DBNull.Value;
            CurrentRow[name + "Data"] = DBNull.Value;

            HasChanges = true;
        }

        /// <summary>
        /// Validates a changed cell: a blank in a non-nullable column is reverted, pending
        /// valueBits are parsed into the selected row's current column, and changing a column that
        /// another combo filters on clears that combo's value.
        /// </summary>
        private void RadGridView1_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            bool? columnAllowDBNull = null;
            if (olddata != null && olddata.DataTypes != null)
            {
                columnAllowDBNull = Helper.ColumnAllowDBNull(olddata.DataTypes, e.Column.Name);
            }

            // Nullability comes from olddata.DataTypes; when it is unknown, blank values are
            // accepted. The revert uses oldCellValue from CellBeginEdit or CurrentCellChanged.
            if(columnAllowDBNull.HasValue && !columnAllowDBNull.Value && string.IsNullOrWhiteSpace(e.Value.ToString()))
            {
                RadMessageBox.Show(e.Column.HeaderText + Translations.Translation.GetTranslation(" cannot be empty!"), this.ParentForm.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                e.Row.Cells[e.Column.Name].Value = oldCellValue;
            }
            Classes.DatePeriodsRules.ApplyColumnFormatting(e, this.program.ID,columnAllowDBNull);
            if (valueBits != null)
            {
                GridViewRowInfo row = RadGridView1.SelectedRows.Where(x => x.IsSelected).FirstOrDefault();
                if (row != null)
                {
                    // The target type is taken from the value already in the cell, so parsing
                    // matches that cell's runtime type.
                    Type destType = row.Cells[RadGridView1.CurrentColumn.Index].Value.GetType();
                    object result = GetParsedObject(valueBits, destType);
                    if(result != null)
                    {
                        row.Cells[RadGridView1.CurrentColumn.Index].Value = result;
                    }
                    // valueBits is cleared after use so the pending value is applied only once.
                    valueBits = null;
                }
            }
            if (e.Column is GridViewComboBoxColumn)
            {
                GridViewComboBoxColumn comboboxColumn = e.Column as GridViewComboBoxColumn;
                // Finds the first combo whose row filter mentions this column's field name and
                // clears that combo's column, so its choice does not outlive a changed filter. For
                // example, a filter containing "Country" means a change to Country clears that
                // combo.
                MyjalvoTraCombo combo = data.Combos.FirstOrDefault(q => q.DataViewRowFilter != null && !String.IsNullOrEmpty(comboboxColumn.FieldName) && q.DataViewRowFilter.Contains(comboboxColumn.FieldName));
                if (combo != null)
                {
                    SelectedRow[combo.ColumnName] = DBNull.Value;
                }
            }
        }
        /// <summary>
        /// Decodes the bytes as UTF-8 and parses them for DateTime, int, decimal, long or float;
        /// any other type keeps the string. A parse failure logs a warning, shows a message and
        /// returns null, which the caller treats as no change.
        /// </summary>
        private object GetParsedObject(byte[] bytes, Type destType)
        {
            object result = null;
            string value = Encoding.UTF8.GetString(valueBits);
            try
            {
                if (destType == typeof(DateTime))
                {
                    result = DateTime.Parse(value);
                }else if (destType == typeof(int))
                {
                    result = Int32.Parse(value);
                }else if (destType == typeof(decimal))
                {
                    result = Decimal.Parse(value);
                }else if(destType == typeof(long))
                {
                    result = Int64.Parse(value);
                }else if(destType == typeof(float))
                {
                    result = Single.Parse(value);
                }else
                {
                    result = value;
                }
                
            }catch(Exception ex)
            {
                Logger.Log.Warning("Could not parse type! {message}", ex.Message);
                RadMessageBox.Show(Translations.Translation.GetTranslation("Could not parse type!"), Translations.Translation.GetTranslation("Warning"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
            return result;
        }

        /// <summary>
        /// Records the value of each newly focused cell so that a later invalid edit can be
        /// reverted.
        /// </summary>
        private void RadGridView1_CurrentCellChanged(object sender, CurrentCellChangedEventArgs e)
        {
            if (e.NewCell != null)
            {
                oldCellValue = e.NewCell.Value;
            }
        }

        /// <summary>
        /// Decides whether an edit may start. Filter-row edits turn off custom filtering and go
        /// ahead, and a set DisableEditing flag cancels exactly one edit and then resets. Login on
        /// existing rows needs the user-admin function. Otherwise the read-only rule of the active,
        /// possibly child, program decides, and permitted combo edits get their list filtered by
        /// the selected row.
        /// </summary>
        private void RadGridView1_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            if(e.Row is GridViewFilteringRowInfo)
            {
                RadGridView1.EnableCustomFiltering = false;
                return;
            }
            string strName = e.Column.FieldName.ToLower();

            oldCellValue = e.Row.Cells[e.Column.Name].Value;
            if (DisableEditing)
            {
                DisableEditing = false;
                e.Cancel = true;
                return;
            }
            // A blank string in an extension mask-box column is replaced with DBNull before
            // editing, so the editor starts empty instead of with whitespace.
            if (strName == "extension" && e.Column is GridViewMaskBoxColumn && oldCellValue is string && string.IsNullOrWhiteSpace((string)this.oldCellValue))
            {
                e.Row.Cells[e.Column.Name].Value = DBNull.Value;
            }
            // Rows still in the Added state may set login freely; existing rows need the
            // user-admin function.
            if (e.Row.DataBoundItem != null && ((DataRowView)e.Row.DataBoundItem).Row.RowState != DataRowState.Added && strName.Equals("login") && !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_isUserAdmin))
            {
                e.Cancel = true;
                return;
            }
            MyjalvoTraSystem program = RadProgram.GetChildProgramIfBelongViewActive(this.program, RadGridView1);
            // This assignment replaces e.Cancel outright; the earlier cancelling paths return
            // before reaching it.
            e.Cancel = RadProgram.IsColumnReadOnly(strName, program);
            GridViewComboBoxColumn comboboxColumn = e.Column as GridViewComboBoxColumn;
            if (comboboxColumn != null)
            {
                if (!e.Cancel)
                {
                    ApplyDataViewComboFiltering(comboboxColumn.DataSource as DataView, SelectedRow, e.Column.FieldName, data.Combos);
                }
            }
            
        }

        /// <summary>
        /// Applies the row-dependent filter of the first combo whose ColumnName matches the edited
        /// column; a blank filter leaves the view's current RowFilter in place.
        /// </summary>
        private void ApplyDataViewComboFiltering(DataView dataView, DataRow SelectedRow, string columnname, MyjalvoTraCombo[] myjalvoTraCombo)
        {
            if (dataView == null || SelectedRow == null) return;
            foreach (var combo in myjalvoTraCombo)
            {
                if (combo.ColumnName.Equals(columnname))
                {
                    string filter = combo.GetDataViewRowFilter(SelectedRow);
                    if (!String.IsNullOrWhiteSpace(filter)) dataView.RowFilter = filter;
                    break;
                }
            }
        }

        /// <summary>
        /// Deleting a row only marks the control as changed; saving is left to the normal save
        /// path.
        /// </summary>
        private void RadGridView1_UserDeletedRow(object sender, GridViewRowEventArgs e)
        {
            HasChanges = true;
        }
    }

}
