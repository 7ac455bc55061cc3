using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// Loading the program's data into the grid: the fetch that RefreshData runs in the
    /// background, the binding on the UI thread, the saved grid layout, and the grid's context
    /// menu (attachments, column totals).
    /// </summary>
    public partial class RadTableEdit
    {
        /// <summary>
        /// Fetches the program's data for the filter and binds it when it differs from what is
        /// shown. With the same filter as the last load, the saved SQL of that load is run again;
        /// otherwise the order service builds the whole package (data, combos, formattings).
        /// </summary>
        private void CheckNewData(MyTableEditData current, ipoRefreshReason refreshReason, string[] filter, object[] parameters)
        {
            if (program == null)
                return;

            MyTableEditData newdata;
            if (filter != null && CanWeUseOldSQL(filter))
            {
                DataSet newds = MDIMain.GetDataset(Helper.GetDefaultTimeout(program), olddata.GetTableNames(), olddata.GetSQLs(), parameters);
                if (newds == null)
                    return;
                // Nothing new arrived: the grid keeps what it shows.
                if (current != null && !olddata.IsDifferentDataset(newds))
                {
                    newds.Dispose();
                    return;
                }
                if (!olddata.SetDataset(newds))
                {
                    newds.Dispose();
                    return;
                }
                newdata = olddata;
            }
            else
            {
                byte[] bytes = MDIMain.GetTableEditData(RefreshForceAll, bFirstTime, Helper.GetDefaultTimeout(program), program, Helper.company.Id, filter, parameters);
                newdata = MyjalvoTraSystemWrapper.DecompressTableEditData(bytes, null);
                if (newdata == null)
                    return;
                // The program keeps its own copy, so the grid's sorting and filtering do not act
                // on the rows the combos and detail views read.
                program.TableEditdata = newdata.Clone();
                program.bCombosInited = true;
                bFirstTime = false;

                // Only the first level comes back with a parent link.
                for (var level = newdata; level != null; level = level.ChildTableEditData)
                    if (level.ChildTableEditData != null)
                        level.ChildTableEditData.MyParent = level;

                if (olddata != null && !program.PivotTable && !olddata.IsDifferent(newdata))
                {
                    olddata = newdata;
                    oldfilter = filter;
                    return;
                }
            }

            NotifyRibbonClassBeforeDatabind(newdata);
            copyData = newdata.DataSource?.Copy();
            if (!Helper.IsControlValid(this))
                return;

            Invoke(new MethodInvoker(() =>
            {
                if (!Helper.IsControlValid(this) || RadProgram == null)
                    return;
                RadGridView1.BeginUpdate();
                try
                {
                    SetDataTable(newdata);
                }
                finally
                {
                    RadGridView1.EndUpdate();
                }
                HandleHtmlColumns();
                olddata = newdata;
                oldfilter = filter;
                HasChanges = false;
                NeedRefresh = false;
            }));
        }

        /// <summary>Binds a loaded package: it becomes the data of this table and its tables the grid's source.</summary>
        private void SetDataTable(MyTableEditData newdata)
        {
            data = newdata;
            SetTable(newdata.GetDataset());
        }

        /// <summary>
        /// Puts the program's saved grid layout (columns, sorting, grouping, totals) on the grid,
        /// with the group panel, filter row and group expansion saved with it.
        /// </summary>
        private void LoadGridLayout()
        {
            byte[] layout = RadProgram?.GridLayout;
            if (layout == null || layout.Length == 0)
                return;
            using (var ms = new MemoryStream(layout))
                RadGridView1.LoadLayout(ms);
            RadGridView1.ShowGroupPanel = RadProgram.ShowGroupPanel;
            RadGridView1.EnableFiltering = RadProgram.ShowRowFilter;
            RadGridView1.MasterTemplate.AutoExpandGroups = RadProgram.AutoExpandGroups;
        }

        /// <summary>The dock window the table's program is shown in (that of its window); null when it floats free.</summary>
        private Telerik.WinControls.UI.Docking.DockWindow GetDocTarget()
        {
            return RadProgram?.MdiChild?.GetDocTarget();
        }

        /// <summary>Translates the texts of the table and its pivot after the default pivot is loaded.</summary>
        private void TranslateMe()
        {
            TranslateNow();
            isTranslated = true;
        }

        /// <summary>
        /// Adds the table's own entries to the grid's context menu: download, upload and clear
        /// for attachment columns, column totals and their expression on a header, grouping by
        /// Closed and moving numbers to another company.
        /// </summary>
        private void RadGridView1_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            var cell = e.ContextMenuProvider as GridCellElement;
            clickedColumn = cell?.ColumnInfo;
            if (clickedColumn == null)
                return;
            RadItemOwnerCollection menu = e.ContextMenu.Items;

            if (cell is GridHeaderCellElement)
            {
                AddColumnTotalMenu(menu);
                return;
            }

            if (SelectedRow == null)
                return;
            DataColumnCollection columns = SelectedRow.Table.Columns;
            if (columns.Contains(clickedColumn.Name + "_ERPAttachedFileID"))
                AddContexMenuForDownload(menu, menuDownload_Click, menuUpload_Click, menuClear_Click);
            else if (columns.Contains(clickedColumn.HeaderText + Helper.ERPAttachedDocumentsColumnsName[1]))
                AddContexMenuForDownload(menu, menuDownloadExtra_Click, menuUploadExtra_Click, menuClearExtra_Click);

            if (columns.Contains("Closed") && RadGridView1.Columns.Contains("ServiceClosed"))
            {
                menu.Add(new RadMenuSeparatorItem());
                AddContextMenuItem(menu, "Group by closed", groupByClosedContextMenu_Click);
            }

            if (string.Equals(SelectedRow.Table.TableName, "DDI", StringComparison.OrdinalIgnoreCase))
            {
                menu.Add(new RadMenuSeparatorItem());
                AddContextMenuItem(menu, "Move DDI", showMoveDDIDialog_Click);
            }
        }

        /// <summary>The header's total entries: one per aggregate, one to remove it and one to edit its expression.</summary>
        private void AddColumnTotalMenu(RadItemOwnerCollection menu)
        {
            var totals = new RadMenuItem(Translations.Translation.GetTranslation("Column total"));
            foreach (var function in new[] { GridAggregateFunction.Sum, GridAggregateFunction.Avg, GridAggregateFunction.Count, GridAggregateFunction.Min, GridAggregateFunction.Max, GridAggregateFunction.None })
            {
                var item = new RadMenuItem(Translations.Translation.GetTranslation(function.ToString()));
                var column = clickedColumn;
                item.Click += (s, a) => RadGridLayoutManager.SetColumnTotal(RadGridView1, column.Name, function, column, null);
                totals.Items.Add(item);
            }
            menu.Add(new RadMenuSeparatorItem());
            menu.Add(totals);
            AddContextMenuItem(menu, "Edit expression", EditClickedColumnExpression);
        }
    }
}
