/*
 * Backs the grid side of a table editor: it binds a DataSet to a Telerik RadGridView, reshapes
 * columns, formats cells, follows the current row, refreshes on a timer and saves edits back. Most
 * helpers walk a chain made of the master template and each level's first child template, paired
 * level by level with a program record and its MyTableEditData. SetTable detaches the row handlers
 * from the previously bound DataSet (curdata) before attaching them to the new one, so each table
 * carries exactly one pair. OnSave commits pending edits, runs a chain of checks and handlers,
 * saves through MDIMain, then merges the saved result back into the bound DataSet and accepts it.
 */
using Authentication;
using ContractRating.Contracts;
using CustomerContracts.Model;
using DocumentHelper.DevEx;
using jalvoTra.ApiClients;
using jalvoTra.Classes;
using elbeLix;
using JavaScriptValidation;
using Microsoft.Extensions.Configuration;
using RoleSystem;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using WebOrderModel;
using Color = System.Drawing.Color;

namespace jalvoTra
{
    public partial class RadTableEdit : ipOfficeUserControl
    {
        /// <summary>
        /// The column name must contain an underscore, because the part before the first one names
        /// the image column ("Logo_x" gives "Logo"); without one, IndexOf returns -1 and Substring
        /// throws. The image column and its "&lt;name&gt;Data" column must already exist in the
        /// master template.
        /// </summary>
        private void ConverToImageColumn(string columnname)
        {
            var imagecolumnName = columnname.Substring(0, columnname.IndexOf("_"));


            var viscol = RadGridView1.MasterTemplate.Columns[columnname].Index;
            // The image column takes the source column's visibility; the source column is then
            // hidden from both the grid and the column chooser.
            RadGridView1.MasterTemplate.Columns[imagecolumnName].IsVisible = RadGridView1.MasterTemplate.Columns[columnname].IsVisible;
            RadGridView1.MasterTemplate.Columns[columnname].IsVisible = false;
            RadGridView1.MasterTemplate.Columns[columnname].VisibleInColumnChooser = false;


            // The "<name>Data" column is shown under the image column's name and with the
            // visibility just copied, and then the image column itself is swapped for a browse
            // column.
            RadGridView1.MasterTemplate.Columns[imagecolumnName + "Data"].HeaderText = imagecolumnName;
            RadGridView1.MasterTemplate.Columns[imagecolumnName + "Data"].IsVisible = RadGridView1.MasterTemplate.Columns[imagecolumnName].IsVisible;

            Helper.ReplaceColumnWithThis(RadGridView1.MasterTemplate, imagecolumnName, new GridViewBrowseColumn());

        }

        private void ConvertToColorColumn(string fieldname)
        {
            // ToColorConverter turns the stored field value into a Color the color column can edit
            // and display.
            var col = new GridViewColorColumn();
            col.DataTypeConverter = new ToColorConverter();
            Helper.ReplaceColumnWithThis(RadGridView1.MasterTemplate, fieldname, col);
        }

        private GridViewCommandColumn ConvertoButton(string fieldname)
        {
            return Helper.ConvertoButton(RadGridView1, fieldname);
        }


        /// <summary>
        /// For each template level, program HiddenColumns are applied first. Each filter flagged
        /// AutoHideColumnIfFiltered and tied to that level's program then sets its column's
        /// visibility, and this can override the hidden list. With exactly one checked value the
        /// column is hidden; with zero or two or more it is shown.
        /// </summary>
        private void HideorShowFilteredColumns()
        {
            foreach (var v in GetViewTemplates())
            {
                HideHiddenColumns(v);
                foreach (var f in RadProgram.FilterView.Filters)
                {
                    if (f.ComboData.AutoHideColumnIfFiltered.HasValue && f.ComboData.AutoHideColumnIfFiltered.Value)
                        if (f.ProgramId == v.program.ID)
                        {

                            // The combo's display column is used when this template has it;
                            // otherwise the filter's raw ColumnName is used.
                            string columnname = f.ComboData.ComboTextColumn;
                            if (!v.template.Columns.Contains(f.ComboData.ComboTextColumn))
                                columnname = f.ComboData.ColumnName;

                            v.template.Columns[columnname].IsVisible = !f.GetCheckedValues().Count.Equals(1);

                        }

                }
            }
        }

        private async Task<bool> AddfilterCombo(MyjalvoTraCombo combo, MyTableEditData data)
        {
            return await RadProgram.FilterView.AddFilters(combo, data);
        }

        private void ResizeGrid()
        {
            try
            {
                foreach (var v in GetViewTemplates())
                {
                    // Each level is sized with its own data types, but under the top-level program
                    // ID.
                    Helper.AutoResizeGrid(v.template, v.data.DataTypes, program.ID);
                }
            }
            finally
            {
            }

        }



        public void ResizeColumns()
        {
            // PreventAutoSize latches: once true, or once a stored GridLayout exists, it stays
            // true, so automatic sizing never overwrites a saved layout.
            PreventAutoSize = PreventAutoSize || RadProgram.GridLayout != null;
            if (!PreventAutoSize)
            {
                ResizeGrid();
            }
        }

        private void HideHiddenColumns(TableDataGridViewTemplate v)
        {
            if (v != null)
                if (v.program != null)
                    if (!string.IsNullOrWhiteSpace(v.program.HiddenColumns))
                    {
                        // HiddenColumns is comma-separated and the names are not trimmed, so "A,
                        // B" looks for " B". Names missing from the template are skipped, and
                        // matches are also removed from the column chooser.
                        foreach (string name in v.program.HiddenColumns.Split(','))
                        {
                            if (v.template.Columns.Contains(name))
                            {
                                var colInfo1 = v.template.Columns[name];
                                colInfo1.IsVisible = false;
                                colInfo1.VisibleInColumnChooser = false;
                            }
                        }
                    }
        }
        private void table_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            // Null proposals become DBNull.Value, the value ADO.NET uses for an empty column.
            if (e.ProposedValue == null)
            {
                e.ProposedValue = DBNull.Value;
            }
        }
        private void DataSource_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            var table = e.Row.Table;
            // A new SIPExtensions row gets a 32-character hexadecimal password: a Guid string is
            // 36 characters, and its 4 hyphens are removed.
            if (table.TableName.Equals("SIPExtensions"))
            {
                e.Row["Password"] = Guid.NewGuid().ToString().Replace("-", "");
            }
        }
        private List<TableDataGridViewTemplate> GetViewTemplates()
        {
            return GetViewTemplates(data);
        }

        /// <summary>
        /// Steps down first-child templates from the master while moving data into
        /// ChildTableEditData at the same pace, so the data returned is the one at viewtemp's
        /// depth; for a second-level template that is data.ChildTableEditData. If viewtemp is not
        /// on that chain, the walk ends at the deepest level and returns that level's data.
        /// </summary>
        private MyTableEditData GetMyTableEditData(GridViewTemplate viewtemp)
        {
            var temp = RadGridView1.MasterTemplate;
            var dat = data;
            while (temp != null && temp != viewtemp)
            {
                if (temp.Templates.Count > 0)
                {
                    temp = temp.Templates[0];
                    dat = dat.ChildTableEditData;
                }
                else
                    temp = null;
            }
            return dat;
        }

        /// <summary>
        /// Builds one entry per level, each pointing to the previous entry as its parent. The
        /// program advances through ChildTableID, looked up among the programs in the login result.
        /// When a level has no ChildTableID, deeper levels reuse the same program. When the lookup
        /// finds nothing, a warning is logged and only the levels collected so far are returned.
        /// </summary>
        private List<TableDataGridViewTemplate> GetViewTemplates(MyTableEditData tabledata)
        {
            var temp = RadGridView1.MasterTemplate;
            var prog = program;
            List<TableDataGridViewTemplate> ret = new List<TableDataGridViewTemplate>();
            TableDataGridViewTemplate parent = null;

            while (temp != null)
            {
                var e = new TableDataGridViewTemplate() { program = prog, data = tabledata, template = temp };
                e.parent = parent;
                ret.Add(e);
                if (temp.Templates.Count > 0)
                    temp = temp.Templates[0];
                else
                    temp = null;

                if (prog.ChildTableID.HasValue)
                {
                    prog = Helper.loginResult.jalvoTras
                        .Where(f => f.ID == prog.ChildTableID).FirstOrDefault();

                    if (prog == null)
                    {
                        Logger.Log.Warning("Access denied! User does not have access to this program {programname}.", program.ChildTableID.Value.ToString());
                        return ret;
                    }
                }
                tabledata = tabledata.ChildTableEditData;
                parent = e;
            }
            return ret;
        }

        private void CleanData()
        {
            // Must run before curdata is replaced, so the handlers are taken off the old tables.
            // Otherwise they would keep firing there, and a rebind of the same DataSet would
            // attach them twice.
            if (curdata != null)
            {
                foreach (DataTable t in curdata.Tables)
                {
                    t.TableNewRow -= new DataTableNewRowEventHandler(DataSource_TableNewRow);
                    t.ColumnChanging -= new DataColumnChangeEventHandler(table_ColumnChanging);
                }
            }
        }
        private void SetTable(DataSet table)
        {
            // For read-only programs AllowCheckComboRefresh flips on every call, so combo sources
            // are refreshed at most every other call. ConvertIdsToText always runs first because
            // of short-circuiting. It runs a second time only after a refresh.
            if (program.ReadOnly)
            {
                // forsøger at undgå for meget databrug alligevel at forbindings
                if (data.ConvertIdsToText() && AllowCheckComboRefresh)
                {
                    MyjalvoTraSystemWrapper.RefreshComboSources(data, program.ID);
                    data.ConvertIdsToText();
                }
                AllowCheckComboRefresh = !AllowCheckComboRefresh;
            }
            if (program.PivotTable)
            {
                // Pivot programs go to the pivot table and skip all grid binding, handler wiring
                // and column setup below.
                SetToPivotTable(table);
            }
            else
            {
                // Only program ID 541 gets its HTML task text converted before binding.
                if (program.ID == 541)
                {
                    HandleHtmlUserActivity(table);
                }
                CleanData();
                curdata = table;
                if (table != null)
                {
                    foreach (DataTable t in table.Tables)
                    {
                        // A table with a Closed column gets one computed bool column,
                        // ServiceClosed, which is true when Closed is not null. The Contains check
                        // keeps it from being added again for later tables or rebinds.
                        if (t.Columns.Contains("Closed") && !RadGridView1.Columns.Contains("ServiceClosed"))
                        {
                            RadGridView1.Columns.Add("ServiceClosed");
                            RadGridView1.Columns["ServiceClosed"].Expression = "Closed IS NOT NULL";
                            RadGridView1.Columns["ServiceClosed"].DataType = typeof(bool);
                        }

                        t.TableNewRow += new DataTableNewRowEventHandler(DataSource_TableNewRow);
                        t.ColumnChanging += new DataColumnChangeEventHandler(table_ColumnChanging);
                    }
                }
                if (RadProgram.GridLayout != null)
                {
                    // IsOriginalTableUpdated returns true in every case. Whenever a stored layout
                    // exists, it is loaded, the current column state is captured, and then the
                    // master template is reset with hierarchy regeneration. GridLayout is set to
                    // null, so the default setup further down runs.
                    LoadGridLayout();
                    if (IsOriginalTableUpdated(table))
                    {
                        RadGridView1.MasterTemplate.Reset();
                        RadGridView1.SummaryRowsTop.Clear();
                        int LananalSummaryRowsTop = RadGridView1.SummaryRowsTop.Count();
                        RadGridView1.AutoGenerateHierarchy = true;
                        RadProgram.GridLayout = null;
                    }
                }
                // DataMember is set before DataSource, so the grid binds to the main table named
                // by the edit data and not to the first table in the set.
                RadGridView1.DataMember = data.DataSource.TableName;

                try
                {
                    // If binding throws, the grid is bound to a Clone, which has the schema but no
                    // rows. The real bind and a resize are posted through BeginInvoke, so they run
                    // once the current message has been handled.
                    RadGridView1.DataSource = table;
                }
                catch (Exception)
                {
                    RadGridView1.DataSource = table.Clone();
                    this.BeginInvoke(new MethodInvoker(() =>
                                    {
                                        RadGridView1.DataSource = table;
                                        ResizeColumns();
                                    }));
                }
                // Defaults apply only without a stored layout. "_combo" is removed from headers
                // ("Customer_combo" becomes "Customer"), and Orderby gets an ascending sort only
                // before the filters are initialized.
                if (RadProgram.GridLayout == null)
                {
                    foreach (var v in GetViewTemplates())
                    {
                        foreach (var col in v.template.Columns)
                        {
                            if (col.HeaderText != null)
                                col.HeaderText = col.HeaderText.Replace("_combo", "");
                        }
                        // Default Orderby column
                        if (!IsFilterInitialized)
                        {
                            if (v.template.Columns.Contains("Orderby"))
                            {
                                v.template.SortDescriptors.Add("Orderby", ListSortDirection.Ascending);
                            }
                        }

                        if ((v.data.ColumnFormattings != null) && (v.data.ColumnFormattings.Length > 0))
                        {
                            foreach (var c in v.data.ColumnFormattings)
                            {
                                if (v.template.Columns.Contains(c.ColumnName))
                                {
                                    // Formatting ID 7 turns on text wrapping. InvoiceDate and
                                    // LastEmailNo become read-only unless the user holds the
                                    // matching employee function.
                                    if (c.FormattingID == 7)
                                    {
                                        v.template.Columns[c.ColumnName].WrapText = true;
                                    }

                                    if (c.ColumnName == "InvoiceDate")
                                    {
                                        v.template.Columns[c.ColumnName].ReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_EditInvoiceDate);
                                    }

                                    if (c.ColumnName == "LastEmailNo")
                                    {
                                        v.template.Columns[c.ColumnName].ReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_EditMailNo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        private bool IsOriginalTableUpdated(DataSet dataTable)
        {
            // Records name, width, index, pin position, sort order and conditional formatting for
            // each visible master column. It also stores, in static members of GridColumnLayout,
            // whether top summary rows exist and a copy of the grouping.
            gridColumnLayout = new List<GridColumnLayout>();
            foreach (var item in RadGridView1.Columns)
            {
                if (item != null && item.IsVisible)
                {
                    var column = new GridColumnLayout
                    {
                        Name = item.Name,
                        Width = item.Width,
                        Index = item.Index,
                        PinPosition = item.PinPosition,
                        SortOrder = item.SortOrder,
                        ConditionalFormattingObjectList = item.ConditionalFormattingObjectList
                    };
                    gridColumnLayout.Add(column);
                }
            }
            GridColumnLayout.ShowTotal = RadGridView1.SummaryRowsTop.Count() > 0;

            GridColumnLayout.GroupDescriptors = null;
            if (RadGridView1.GroupDescriptors.Count > 0)
            {
                GridColumnLayout.GroupDescriptors = new GroupDescriptor[RadGridView1.GroupDescriptors.Count];
                int index = 0;
                foreach (GroupDescriptor groupDescriptor in RadGridView1.GroupDescriptors.ToList())
                {
                    // Each group descriptor is rebuilt from its group names, so the stored array
                    // holds new instances and not the grid's own.
                    GridColumnLayout.GroupDescriptors[index] = new GroupDescriptor(groupDescriptor.GroupNames.ToArray());
                    index++;
                }
            }
            return true;
        }
        private static void HandleHtmlUserActivity(DataSet table)
        {
            // Only the Opgave column of the first table is touched; values that are not HTML are
            // left as they are. The writes go through DataRow, so its change tracking records them
            // like any other edit.
            var opgaveRows = table.Tables[0].Rows;
            foreach (DataRow row in opgaveRows)
            {
                var rhtml = row["Opgave"].ToString();
                if (Helper.IsHtml(rhtml))
                {
                    row["Opgave"] = DocumentConverter.ConvertHtmlToPlainText(rhtml);
                }
            }
        }

        public override int SelectedRowId
        {
            get
            {
                // Returns the Id of the current row only when that row belongs to the main table
                // and has an Id column. Rows from child levels, rows with no Id and the case with
                // no current row all give -1. The cast needs Id stored as int.
                if (RadGridView1.CurrentRow != null)
                    if (RadGridView1.CurrentRow.DataBoundItem != null)
                    {
                        DataRowView row = RadGridView1.CurrentRow.DataBoundItem as DataRowView;
                        if (data.DataSource.TableName.Equals(row.Row.Table.TableName))
                        {

                            if (row.Row.Table.Columns.Contains("Id"))
                            {
                                return (int)row.Row["Id"];
                            }
                        }
                    }
                return -1;
            }

            set
            {


                base.SelectedRowId = value;

            }
        }

        public void RefreshEveryXMinute(int minute)
        {
            // Any running timer is stopped first, so only one refresh timer exists. Minutes become
            // milliseconds: 5 gives 1000 * 60 * 5 = 300000.
            StopTimer();

            timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000 * 60 * minute;
            timer.Tick += timer_Tick;
            timer.Enabled = true;
        }

        private void CleanReferences()
        {

            // Does work only when a pivot table exists. It removes the three pivot element
            // handlers and clears the loader's links to the pivot and the program before dropping
            // the loader.
            if (radPivotTable != null)
            {
                radPivotTable.ClearReferences();
                radPivotTable.PivotGrid.AggregateDescriptorElementCreating -= PivotGrid_AggregateDescriptorElementCreating;
                radPivotTable.PivotGrid.FilterDescriptorElementCreating -= PivotGrid_FilterDescriptorElementCreating;
                radPivotTable.PivotGrid.GroupDescriptorElementCreating -= PivotGrid_GroupDescriptorElementCreating;
                pivotloader.radPivotTable = null;
                pivotloader.RadProgram = null;
                pivotloader = null;
            }
        }
        private void StopTimer()
        {
            if (timer != null)
            {
                // The timer is disabled and its handler removed before the reference is dropped,
                // so a pending tick cannot reach this control afterwards.
                timer.Enabled = false;
                timer.Tick -= timer_Tick;
                timer = null;
            }
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            bool showExceptiopn = false;
            // Refreshes now if this program is the active one or its host window is floating.
            // Otherwise NeedRefresh only marks it for a later refresh.
            if (RadProgram != null && RadMain.Instance.GetHostWindow(RadProgram.MdiChild) != null)
            {
                showExceptiopn = (RadMain.Instance.GetHostWindow(RadProgram.MdiChild)).DockState == DockState.Floating;
            }
            if (RadMain.Instance.Currentprogram == RadProgram || showExceptiopn)
            {
                this.OnRefresh(ipoRefreshReason.ByProgram);
            }
            else
            {
                NeedRefresh = true;
            }
        }


        private void RadGridView1_CurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
        {
            if (data == null) return;
            // SelectedRowId is reset first, so it stays -1 unless the new row has an Id column.
            RadProgram.MdiChild.SelectedRowId = -1;
            if (e.CurrentRow != null && e.CurrentRow.DataBoundItem != null)
            {
                DataRowView row = e.CurrentRow.DataBoundItem as DataRowView;
                if (row.DataView.Table.Columns.Contains("ScreenShot"))
                {
                    // Screenshots are fetched lazily per row ID and cached, so each ID is fetched
                    // at most once, even when the fetch returned nothing. The cached bytes are
                    // then written into the row.
                    int id = (int)row["ID"];
                    if (ScreenShotImage == null)
                        ScreenShotImage = new Dictionary<int, byte[]>();
                    if (!ScreenShotImage.ContainsKey(id))
                        ScreenShotImage[id] = Helper.GetImage(row.DataView.Table.TableName, id, "ScreenShot");
                    row["ScreenShot"] = ScreenShotImage[id];
                }
                if (row != null)
                {

                    // The detail view gets the edit data of the row's own table, so a child-level
                    // row shows its child details, and the filter view moves to that table's
                    // program.
                    var dat = data.GetTableEditFromTableName(row.Row.Table.TableName);
                    RadProgram.DetailView.SetTable(dat);
                    RadProgram.DetailView.CurrentRow = row.Row;
                    if (row.Row.Table.Columns.Contains("Id"))
                        RadProgram.MdiChild.SelectedRowId = Convert.ToInt32(row.Row["Id"]);

                    RadProgram.FilterView.SetActiveTable(dat.ProgramId);
                }
            }
            else
                RadProgram.DetailView.CurrentRow = null;
            // The main window is notified on every row change, including the change to no row.
            RadMain.Instance.SetActiveRowId(RadProgram, false, true);

        }

        private void RadGridView1_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (data == null || program == null) { return; }
            var groupExpanderCell = e.CellElement as GridGroupExpanderCellElement;
            // The expander on data rows follows the same IsExpandable test that
            // RadGridView1_ChildViewExpanding uses to cancel expansion.
            if (groupExpanderCell != null && e.CellElement.RowElement is Telerik.WinControls.UI.GridDataRowElement)
            {
                if (!this.IsExpandable((groupExpanderCell as GridCellElement).RowInfo))
                {
                    groupExpanderCell.Expander.Visibility = ElementVisibility.Hidden;
                }
                else
                {
                    groupExpanderCell.Expander.Visibility = ElementVisibility.Visible;
                }
            }
            // Applies only when SQLName is "ordertasks" in any letter case.
            if ((e.Row.DataBoundItem != null) && !String.IsNullOrWhiteSpace(program.SQLName) && (program.SQLName.ToLower().Equals("ordertasks")))
            {
                var R = (e.Row.DataBoundItem as DataRowView).Row;
                string columnName = e.Column.FieldName;

                // One of these date columns turns red when it has a value but its
                // "<name>Appointment" column is null: PortingDate set with PortingDateAppointment
                // null gives red. In every other case the local color is reset, so a reused cell
                // element does not keep an earlier row's red.
                if ((columnName == "PortingDate") || (columnName == "Fixnet") || (columnName == "Mobile") || (columnName == "Installation") || columnName == "ADSL")
                {
                    if (R.IsNull(columnName + "Appointment") && !R.IsNull(columnName))
                        e.CellElement.ForeColor = Color.Red;
                    else
                        e.CellElement.ResetValue(VisualElement.ForeColorProperty, ValueResetFlags.Local);
                }
                
            }

            var commandCell = e.CellElement as GridCommandCellElement;
            if (commandCell != null)
            {
                // An AccessLevelID command button shows the name of the access level whose ID
                // matches the cell value; if none matches, the text stays unchanged.
                if (e.Column.FieldName.Equals("AccessLevelID"))
                {
                    if (e.Row.DataBoundItem != null)
                    {
                        if (e.CellElement.Value != null && e.CellElement.Value != System.DBNull.Value)
                        {
                            foreach (UserAccessLevel access in UserAccessLevel.AllAccessLevels)
                                if (access.ID == (int)e.CellElement.Value)
                                {
                                    (commandCell.CommandButton as RadButtonElement).Text = access.Name;
                                    break;
                                }
                        }

                    }
                }
            }

            var headerRowCell = e.CellElement as GridRowHeaderCellElement;
            if (headerRowCell != null)
            {
                var rowInfoData = (headerRowCell as GridCellElement).RowInfo.DataBoundItem as DataRowView;
                // Deleted and detached rows are skipped. The row header shows a combined icon when
                // the row has both attachments and notes, a single icon when it has one of them,
                // and no image otherwise. A missing or null count column counts as zero.
                if (rowInfoData != null && rowInfoData.Row.RowState != DataRowState.Deleted && rowInfoData.Row.RowState != DataRowState.Detached)
                {
                    bool hasFiles = rowInfoData.Row.Table.Columns.Contains("AttachFileCount") && !rowInfoData.Row.IsNull("AttachFileCount") && Convert.ToInt32(rowInfoData["AttachFileCount"]) != 0;
                    bool hasNotes = rowInfoData.Row.Table.Columns.Contains("NoteCount") && !rowInfoData.Row.IsNull("NoteCount") && Convert.ToInt32(rowInfoData["NoteCount"]) != 0;
                    if (hasFiles && hasNotes)
                    {
                        headerRowCell.Image = jalvoTra.Properties.Resources.ERPNoteWithClip;
                    }
                    else if (hasFiles)
                    {
                        headerRowCell.Image = jalvoTra.Properties.Resources.Clip;
                    }
                    else if (hasNotes)
                    {
                        headerRowCell.Image = jalvoTra.Properties.Resources.ERPNote;
                    }
                    else
                    {
                        headerRowCell.Image = null;
                    }
                }

            }
        }

        private void RadGridView1_ChildViewExpanding(object sender, ChildViewExpandingEventArgs e)
        {
            // Expansion is cancelled for rows that IsExpandable rejects.
            e.Cancel = !this.IsExpandable(e.ParentRow);
        }

        /// <summary>Stops the grid from checking whether a row may be expanded, so every child view can open.</summary>
        public void UnscribeGridRowExpandEvents()
        {
            this.RadGridView1.ChildViewExpanding -= this.RadGridView1_ChildViewExpanding;
        }

        public override Rad3Program RadProgram
        {
            get => base.RadProgram;
            set
            {
                // A null program is ignored. The grid's read-only state follows the program, and
                // for editable programs, edit and delete are turned on. Adding rows is turned on
                // only when GotoNewRowAfterRowAdded is true.
                if (value == null) return;
                base.RadProgram = value;
                RadGridView1.ReadOnly = base.RadProgram.program.ReadOnly;
                if (!base.RadProgram.program.ReadOnly)
                {
                    RadGridView1.AllowEditRow = true;
                    RadGridView1.AllowDeleteRow = true;
                    if (value.program.GotoNewRowAfterRowAdded == true)
                        RadGridView1.MasterTemplate.AllowAddNewRow = true;
                }
                // Only these two form names get a refresh every 5 minutes.
                if ((FormName == "frmOrderTaskDetail") || (FormName == "frmRadTaskDetail"))
                {
                    RefreshEveryXMinute(5);
                }
            }
        }

        public override bool OnSave()
        {
            // The parameterless save always refreshes after a successful save.
            return OnSave(true);
        }

        /// <summary>
        /// Returns false for a read-only login, a grid with no data source, a failed check or an
        /// exception. It also returns true in cases where nothing is saved: when nothing changed,
        /// for read-only programs, when a handler takes over, and when the MAC check stops the
        /// save.
        /// </summary>
        public bool OnSave(bool AllowRefresh)
        {


            if (Helper.loginResult.UserLogin.ReadOnlyAccess)
                return false; // kunde kan ikke gemme - de har kun læseadgang
            if (RadGridView1.DataSource == null)
                return false;

            // For program ID 4, each added SIPExtensions row with a non-blank IPNumber is checked
            // synchronously against hotdesk phones. The first match shows a message and returns
            // true without saving.
            if(program.ID== 4)
            {
                var newRows = (RadGridView1.DataSource as DataSet).Tables["SIPExtensions"].AsEnumerable().Where(x => x.RowState == DataRowState.Added);
                if (newRows.Any())
                {
                    foreach (DataRow row in newRows)
                    {
                        string mac = row.Field<string>("IPNumber");
                        if (!string.IsNullOrWhiteSpace(mac))
                        {
                            bool getHotdeskByMac = AsyncHelper.RunSync(()=>erpClient.GetHotdeskPhoneByMAC(mac));

                            if (getHotdeskByMac)
                            {
                                RadMessageBox.Show("MAC Addressen eksisterer allerede på en Hotdesk telefon.", "Fejl", MessageBoxButtons.OK);
                                return true;
                            }
                        }
                    }
                }
            }

            // Read-only programs are saved only if they list editable or read-only columns;
            // otherwise pending changes are dropped by clearing HasChanges.
            if ((program.ReadOnly) && String.IsNullOrWhiteSpace(program.EditableColumns) && String.IsNullOrWhiteSpace(program.ReadOnlyColumns))
            {
                HasChanges = false;
                return true; // we don't save ReadOnly programs
            }

            try
            {
                // EndEdit commits the cell being edited, so it is included in GetChanges.
                // GetChanges returns null when nothing changed, and the method then stops early.
                SavePosition();
                RadGridView1.EndEdit();
                DataSet dsChanged = ((DataSet)RadGridView1.DataSource).GetChanges(); // return all changed data for saving!
                if (dsChanged == null)
                {
                    return true;
                }

                // When TaskRowCheck reports that it handled the changes, the normal save is
                // skipped and the program is refreshed.
                var task = AsyncHelper.RunSync(() => this.TaskRowCheck(dsChanged));
                if (task)
                {
                    HasChanges = false;
                    OnRefresh(ipoRefreshReason.ByProgram);
                    return true;
                }

                // Only added and modified rows of the main table go through the date checks. Rows
                // of other tables and deleted rows do not.
                var addedupdatedDataRows = dsChanged.Tables[data.DataSource.TableName].AsEnumerable()
                    .Where(x => x.RowState == DataRowState.Added || x.RowState == DataRowState.Modified).ToList();
                if (!IsValidDates(addedupdatedDataRows))
                    return false; // Invoicedate of InvoiceState > submitted and < Paid, dates are outside ProgramSettingsPeriodeDatoDublicates

                if (addedupdatedDataRows.Any())
                    if (!OnDateChanges(addedupdatedDataRows, 6))
                        return false;

                // A program-level handler can take over the whole save; then HasChanges is cleared
                // and the program refreshed.
                if (RadProgram.OnHandleSaveChanges(dsChanged))
                {
                    HasChanges = false;
                    OnRefresh(ipoRefreshReason.ByProgram);
                    return true;
                }

                // These checks and the identity updates run before the validators below, so they
                // have already acted even if a validator then stops the save.
                this.FaxesRowCheck(dsChanged);
                this.CheckIfMobilePortStatusIsCurrent(dsChanged);
                if (tokenManager.HasIdentityToken())
                {
                    this.UpdateCompanyRoleNodesAsync(dsChanged);
                    this.UpdateEmployeesInIdentity(dsChanged);
                }

                // Each validator can stop the save, and all of them run before the wait cursor is
                // set.
                if (!Classes.DatePeriodsRules.IsDatePeriodRulesValid(RadGridView1, program.ID, this.RadProgram.MdiChild.Text))
                    return false;

                if (!IsJScriptRulesValid(dsChanged, RadGridView1, this.RadProgram.MdiChild.Text))
                    return false;

                if (!RowstValidator(RadProgram, dsChanged, RadGridView1))
                    return false;

                // The finally block puts the cursor back to default, whether the save succeeds,
                // returns early or throws.
                RadMain.Instance.Cursor = Cursors.WaitCursor;

                // When both MobileNumbers and SubscriptionsAddon_MobileNumbers changed, the addon
                // table is saved on its own first. Its rows are cleared from the change set so
                // SaveDataSet skips them, and the returned addon rows are imported into the result
                // so the merge still includes them.
                if (dsChanged.Tables.Count > 1 && dsChanged.Tables.Contains("MobileNumbers") && dsChanged.Tables.Contains("SubscriptionsAddon_MobileNumbers") && dsChanged.Tables["SubscriptionsAddon_MobileNumbers"].Rows.Count > 0) // simkort pasningsliste
                {
                    var subscriptionAddons = MDIMain.SaveDataTable(dsChanged.Tables["SubscriptionsAddon_MobileNumbers"], program.ID);
                    dsChanged.Tables["SubscriptionsAddon_MobileNumbers"].Clear();
                    dsChanged = MDIMain.SaveDataSet(program.ID, dsChanged);
                    foreach (DataRow row in subscriptionAddons.Rows)
                    {
                        dsChanged.Tables["SubscriptionsAddon_MobileNumbers"].ImportRow(row);
                    }
                }
                else
                {
                    dsChanged = MDIMain.SaveDataSet(program.ID, dsChanged); // save changes
                }

                // Sound files of deleted extensions are removed only after the data save has
                // succeeded, and the list is then emptied.
                if (DeletedExtensions != null && DeletedExtensions.Count > 0)
                {
                    DeleteAllSoundFilesInExtension(DeletedExtensions, this.ActiveCompany, program.ID);
                    DeletedExtensions.Clear();
                }

                // After the program's after-save hook, the saved result is merged into the bound
                // DataSet and accepted, so every row becomes Unchanged and deleted rows leave the
                // grid.
                if (RadProgram.ribclass != null)
                    RadProgram.ribclass.OnAfterSaveData(dsChanged);

                ((DataSet)RadGridView1.DataSource).Merge(dsChanged);
                ((DataSet)RadGridView1.DataSource).AcceptChanges(); // remove unused data after acceptchanges

                HasChanges = false;
                // The refresh is optional, so callers that save in the middle of other work can
                // keep the current view.
                if (AllowRefresh)
                {
                    OnRefresh(ipoRefreshReason.ByProgram);
                }

                return true; // save ok
            }
            catch (Exception dt)
            {
                // The exception is shown to the user and the method falls through to return false.
                Helper.ShowException(dt);
            }
            finally
            {
                RadMain.Instance.Cursor = Cursors.Default;
            }

            return false;
        }

    }
}
