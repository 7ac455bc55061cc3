/*
 * A grid-based table editor control that gathers SQL parameters and filter strings, then reloads
 * its data in the background, or re-filters rows already loaded when doing an offline search. A
 * refresh request goes through OnRefresh, which offers to save pending changes and then calls
 * RefreshDataNow. RefreshDataNow collects the program's SQL parameters and the search words,
 * ComboFilterSQLRefresh turns the search, view, widget, combo and ribbon filters into one filter
 * string per grid view, and RefreshData hands both to CheckNewData on a worker task. For pivot
 * programs the grid is hidden and a pivot grid is created lazily on the first refresh. Fields such
 * as data, olddata, bFirstTime and OnetimeSearch are shared state that these steps read and reset
 * between refreshes.
 */
using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Linq;
using jalvoTra.Helpers;
using System.Threading.Tasks;
using WebOrderModel;
using elbeLix;
using jalvoTra.Mobile;
using TaldeFen.Enums;
using System.Runtime.Caching;
using Autofac;
using jalvoTra.ApiClients;
using MyTableEditData = WebOrderModel.MyTableEditData;
using System.Net.Http;
using System.Net.Http.Headers;
using WPFDialogs.Interfaces;
using DDI.Interfaces;


namespace jalvoTra
{
    public partial class RadTableEdit : ipOfficeUserControl
    {

        /// <summary>
        /// Every service field below is resolved from the IOC container in the constructor, so the
        /// container must be set up before this control is created.
        /// </summary>
        private readonly HttpClient httpClient;
        private readonly global::ApiClients.RoleNodeAPI.IRoleNodeApiClient roleNodeApiClient;
        private readonly global::ApiClients.IdentityAPI.IIdentityApiClient identityApiClient;
        private readonly global::Authentication.ITokenManager tokenManager;
        private readonly global::ApiClients.TaskAPI.ITaskClient taskClient;
        private readonly IErpServiceApiClient erpClient;
        private readonly IDialogHandler dialogHandler;
        private readonly IDDIDialog ddiDialog;
        /// <summary>
        /// Static, so one handler instance is shared by every RadTableEdit in the process.
        /// </summary>
        public static ITableEditEventHandler TableEditEvents;

        /// <summary>
        /// Current loaded table data; when null, ComboFilterSQLRefresh builds a single initial
        /// filter instead of one filter per grid view.
        /// </summary>
        private MyTableEditData data = null;

        private PortingManager portingManager;

        public RadGridView RadGridView1;

        public RadTableEdit()
        {
            // Must run first: RadGridView1 is created here, and the event wiring below would fail
            // on a null grid without it.
            InitializeComponent();

            httpClient = IOC.diContainer.Resolve<HttpClient>();
            roleNodeApiClient = IOC.diContainer.Resolve<global::ApiClients.RoleNodeAPI.IRoleNodeApiClient>();
            identityApiClient = IOC.diContainer.Resolve<global::ApiClients.IdentityAPI.IIdentityApiClient>();
            tokenManager = IOC.diContainer.Resolve<global::Authentication.ITokenManager>();
            taskClient = IOC.diContainer.Resolve<global::ApiClients.TaskAPI.ITaskClient>();
            erpClient = IOC.diContainer.Resolve<IErpServiceApiClient>();
            dialogHandler = IOC.diContainer.Resolve<IDialogHandler>();
            ddiDialog = IOC.diContainer.Resolve<IDDIDialog>();

            // Grid events are attached once per control instance; rows cannot be added directly
            // through the grid because AllowAddNewRow is switched off.
            RadGridView1.EditorRequired += RadGridView1_EditorRequired;
            RadGridView1.ColumnWidthChanged += RadGridView1_ColumnWidthChanged;
            RadGridView1.GroupSummaryEvaluate += RadGridView1_GroupSummaryEvaluate1;
            RadGridView1.KeyDown += RadGridView1_KeyDown;
            RadGridView1.MasterTemplate.AllowAddNewRow = false;
            RadGridView1.Copying += RadGridView1_Copying;

            // Keeps the vertical scroll position a little short of the very end; see
            // VScrollBar_ValueChanged.
            this.RadGridView1.TableElement.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
            // Starts empty so later code can add to it without a null check.
            DeletedExtensions = new List<string>();
        }

        /// <summary>
        /// When false and the grid is in cell-select mode, copying puts only the current cell's
        /// text on the clipboard.
        /// </summary>
        public bool AllowFullRowCopy { get; set; }
        private void RadGridView1_Copying(object sender, GridViewClipboardEventArgs e)
        {

            // The HTML clipboard format is always cancelled, so only the other formats the grid
            // offers get copied.
            if (e.Format == "HTML Format")
            {
                e.Cancel = true;
            }

            if (!AllowFullRowCopy)
            {
                RadGridView c = sender as RadGridView;

                // In cell-select mode the grid's own copy is cancelled and replaced with a
                // plain-text copy of the current cell alone.
                if (c.SelectionMode == GridViewSelectionMode.CellSelect)
                {
                    e.Cancel = true;

                    if (c != null && c.CurrentCell != null)
                    {
                        if (c.CurrentCell.Value != null)
                        {

                            string data = c.CurrentCell.Value.ToString();

                            if (!String.IsNullOrEmpty(data))
                            {
                                Clipboard.SetText(data);
                            }
                            else
                            {
                                // Clipboard.SetText throws on an empty string, so an empty cell
                                // value is copied as a single space.
                                Clipboard.SetText(" ");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pulls the scroll value back when it gets too close to the maximum, and quietly ignores
        /// any exception raised while doing so.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {

                int max = RadGridView1.TableElement.VScrollBar.Maximum;
                int min = RadGridView1.TableElement.VScrollBar.Minimum;
                int large = RadGridView1.TableElement.VScrollBar.LargeChange;
                int val = RadGridView1.TableElement.VScrollBar.Value;

                // Example: Maximum 100 and LargeChange 10 give a threshold of 91, so a value of 95
                // is pulled back to 89, provided 89 is not below Minimum.
                bool enough = val > max - large +1;
                if (enough)
                {
                    int value = max - large -1;

                    if (value >= min)
                    {
                        this.RadGridView1.TableElement.VScrollBar.Value = value;
                    }
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds the parameter list (program SQL parameters, then search words, then filter
        /// parameters) and starts a reload unless a required value is missing or F5-only mode
        /// blocks it.
        /// </summary>
        internal void RefreshDataNow(ipoRefreshReason refreshReason)
        {
            TableEditParam parameters = Helper.GetDefaultParameters();
          

            if (RadProgram.sqlparameters.Count > 0)
            {
                // Pivot default parameters are loaded from the database layout at most once;
                // pivotParametersAreLoaded stops this from repeating on later refreshes.
                if(program.PivotTable && !pivotParametersAreLoaded)
                {
                    if (pivotloader.IsDefaultFromDb())
                    {
                        pivotloader.LoadDefaultSQLParametersFromDBLayout();
                        pivotParametersAreLoaded = true;
                    }                    
                }                    

                parameters.keys.AddRange(RadProgram.sqlparameters.Select(c => c.paramInfo.Name));

                try
                {
                    // Any text parameter that still has no value stops the refresh silently, with
                    // no query and no message.
                    if (RadProgram.sqlparameters.Where(w => w.IsText && w.Value == null).Count() > 0)
                    {
                        return;
                    }
                    parameters.values.AddRange(RadProgram.sqlparameters.Select(c => c.GetValue()));
                }
                catch (Exception ex)
                {
                    Helper.ShowException(ex);
                    return;
                }

                // Parameters are saved only after every value was read without an exception.
                RadProgram.SaveParameters();
            }

            // The whole trimmed search text plus its first four space-separated words go in as
            // separate parameters; a missing word becomes an empty string.
            parameters.keys.Add("@allwords"); parameters.values.Add(SearchWord);
            parameters.keys.Add("@word1"); parameters.values.Add(Getword(SearchWord, 1));
            parameters.keys.Add("@word2"); parameters.values.Add(Getword(SearchWord, 2));
            parameters.keys.Add("@word3"); parameters.values.Add(Getword(SearchWord, 3));
            parameters.keys.Add("@word4"); parameters.values.Add(Getword(SearchWord, 4));

            bool isWildcard = RadMain.Instance.IsWildcardSearch();

            string[] filter = null;

            RadProgram.BindWidgets();
            // BindWidgets runs before the filters are built because ComboFilterSQLRefresh reads
            // widget filters and can add to the parameter lists.
            filter = ComboFilterSQLRefresh(parameters, isWildcard);

            // The pivot caption is set only on the first refresh after creation or after a company
            // change, which sets bFirstTime back to true just below.
            if (program.PivotTable && bFirstTime)
            {
                bFirstTime = false;
                TranslateMDICaption();
            }

            if (refreshReason == ipoRefreshReason.ByCompanyChange)
            {
                bFirstTime = true;
            }


            if (refreshReason == ipoRefreshReason.ForceToRefresh)
            {
                // Clearing olddata makes CanWeUseOldSQL return false, so the previous SQL cannot
                // be reused.
                olddata = null;
            }

            if (refreshReason == ipoRefreshReason.IsForceAll)
            {
                RefreshForceAll = true;
            }

           

            // With PressF5ToRefresh set, only an explicit refresh click reloads data; every other
            // reason has its parameters built and then dropped.
            if (program.PressF5ToRefresh.HasValue && program.PressF5ToRefresh.Value)
            {
                if (refreshReason == ipoRefreshReason.ByRefreshClick)
                {
                    RefreshData(refreshReason, filter, parameters.ToArray());
                }
            }
            else
            {
                RefreshData(refreshReason, filter, parameters.ToArray());
            }
        }

        /// <summary>
        /// Returns the 1-based word number wordno, with runs of spaces treated as one separator.
        /// Example: "a  b c" with wordno 2 gives "b", and wordno 4 gives "".
        /// </summary>
        private string Getword(string data, int wordno)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return "";
            }

            var x = data.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if (!(x.GetLength(0) < wordno))
            {
                return x[wordno - 1];
            }

            return "";
        }

        /// <summary>
        /// Reads RadProgram.Search trimmed; the program object must be set, otherwise this throws.
        /// </summary>
        string SearchWord
        {
            get { return RadProgram.Search.Trim(); }
        }

        /// <summary>
        /// Sets the MDI child caption to the translated menu name, then " - ", then the pivot
        /// report name, but only for pivot programs that have a non-blank report name.
        /// </summary>
        private void TranslateMDICaption()
        {
            if (program != null && program.PivotTable && pivotloader != null && !String.IsNullOrWhiteSpace(pivotloader.ReportName))
                RadProgram.MdiChild.Text = Translations.Translation.GetTranslation(program.MenuName) + " - " + pivotloader.ReportName;
        }

        /// <summary>
        /// Resets ribbon, filter view and search text for the new company and then reloads, unless
        /// the program is marked as not filtered by company.
        /// </summary>
        public override void OnCompanyChanged()
        {
            if (RadProgram.ribclass != null)
            {
                RadProgram.ribclass.OnCompanyChanged();
            }

            if (RadProgram.FilterView != null)
            {
                RadProgram.FilterView.UpdateFilters(program);
            }

            RadProgram.Search = string.Empty;

            if (program.NoCompanyFilter.HasValue && program.NoCompanyFilter.Value) return;


            // The cached data is dropped so the reload cannot reuse rows from the previous
            // company.
            olddata = null;
            OnRefresh(ipoRefreshReason.ByCompanyChange);
        }

        /// <summary>
        /// Entry point for every refresh: saves the grid position, creates the pivot grid on first
        /// use, asks whether to save pending edits, then either re-filters in memory or reloads.
        /// </summary>
        public override void OnRefresh(ipoRefreshReason reason)
        {
            SavePosition();

            // Created once per control; after that radPivotTable is non-null, so this block does
            // not run again.
            if (radPivotTable == null && program.PivotTable)
            {
                radPivotTable = new iPivotGrid();

                RadGridView1.Visible = false;
                radPivotTable.Dock = DockStyle.Fill;
                radPivotTable.Visible = true;
                radPivotTable.ShowRadPivotFields(RadMain.Instance.PivotFieldsVisible);
                pivotloader = new PivotLoader(radPivotTable, RadProgram);
                radPivotTable.PivotGrid.AggregateDescriptorElementCreating += PivotGrid_AggregateDescriptorElementCreating;
                radPivotTable.PivotGrid.FilterDescriptorElementCreating += PivotGrid_FilterDescriptorElementCreating;
                radPivotTable.PivotGrid.GroupDescriptorElementCreating += PivotGrid_GroupDescriptorElementCreating;

                RadProgram.DetailView.AddControl(radPivotTable.FlowPanel);
                this.Controls.Add(radPivotTable);
            }

            RadGridView1.AllowDeleteRow = program.AllowToDelete.HasValue && program.AllowToDelete.Value;

            // The save prompt is skipped for read-only users, so their pending changes are neither
            // saved nor blocking.
            if (HasChanges && !Helper.loginResult.UserLogin.ReadOnlyAccess)
            {
                DialogResult d;
                try
                {
                    d = RadMessageBox.Show(this, "Save changes ?", RadProgram.MdiChild.Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);
                }
                catch (Exception)
                {
                    // If the message box itself fails, the refresh is abandoned instead of risking
                    // the loss of unsaved changes.
                    return;
                }

                switch (d)
                {
                    case DialogResult.Yes:

                        // A failed save cancels the refresh so the edits stay in the grid;
                        // choosing No goes on and reloads, discarding them.
                        if (!OnSave())
                        {
                            return;
                        }

                        break;
                    case DialogResult.No:

                        break;
                    case DialogResult.Cancel:
                        return;
                }

            }

            try
            {
                RadMain.Instance.Cursor = Cursors.WaitCursor;

                if (program.PivotTable)
                {
                    // A pivot table has no in-memory grid filter, so an offline search on it turns
                    // into a normal reload.
                    if (reason == ipoRefreshReason.OfflineSearch)
                    {
                        reason = ipoRefreshReason.ByRefreshClick;
                    }
                }

                // Offline search re-applies filtering to rows already loaded: pending edits are
                // ended, filters cleared, custom filtering switched on, and the view refreshed
                // inside one BeginUpdate/EndUpdate pair.
                if (reason == ipoRefreshReason.OfflineSearch)
                {
                    RadGridView1.EndEdit();

                    RadGridView1.TableElement.BeginUpdate();

                    RadGridView1.FilterDescriptors.Clear();

                    RadGridView1.EnableFiltering = true;

                    RadGridView1.EnableCustomFiltering = true;

                    RadGridView1.MasterTemplate.DataView.Refresh();

                    RadGridView1.TableElement.EndUpdate(false);

                    RadGridView1.TableElement.ViewElement.UpdateRows(true);
                }
                else
                {
                    RefreshDataNow(reason);
                }
            }
            catch (System.Exception ex)
            {
                Helper.ShowException(ex);
            }
            finally
            {
                // The wait cursor is reset even when the refresh throws, but RefreshData keeps
                // running in the background after this point.
                RadMain.Instance.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The three pivot handlers below replace each descriptor's label with the translation of
        /// its field name.
        /// </summary>
        private void PivotGrid_GroupDescriptorElementCreating(object sender, GroupDescriptorElementCreatingEventArgs e)
        {
            e.GroupDescriptorElement.Text = Translations.Translation.GetTranslation(e.GroupDescriptorElement.FieldName);
        }

        private void PivotGrid_FilterDescriptorElementCreating(object sender, FilterDescriptorElementCreatingEventArgs e)
        {
            e.FilterDescriptorElement.Text = Translations.Translation.GetTranslation(e.FilterDescriptorElement.FieldName);
        }

        private void PivotGrid_AggregateDescriptorElementCreating(object sender, AggregateDescriptorElementCreatingEventArgs e)
        {
            e.AggregateDescriptorElement.Text = Translations.Translation.GetTranslation(e.AggregateDescriptorElement.FieldName);
        }

        /// <summary>
        /// Convert any fields with html to WebCell
        /// </summary>
        private void HandleHtmlColumns()
        {
            // Skipped for pivot programs and before any data is loaded.
            if (program.PivotTable)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            var fields = GetHtmlColumnsList();

            if (fields.Count == 0)
            {
                return;
            }

            // Fixed row and header heights are set because auto-sizing rows is switched off for
            // grids that have HTML columns.
            RadGridView1.AutoSizeRows = false;

            RadGridView1.TableElement.TableHeaderHeight = 18;
            RadGridView1.TableElement.RowHeight = 22;

            List<TableDataGridViewTemplate> templates = GetViewTemplates();

            var resizeViews = new Dictionary<GridViewTemplate, List<string>>();

            // resizeViews gets an entry for every template, even one with no HTML columns, so a
            // resize is queued whenever at least one template exists.
            foreach (TableDataGridViewTemplate view in templates)
            {
                resizeViews[view.template] = new List<string>();
                foreach (var fieldname in fields)
                {
                    if (view.template.Columns.Contains(fieldname))
                    {
                        // The root view's columns are converted only on the first pass; child
                        // views are converted on every call.
                        if (view.parent != null || !_isHtmlColumsHandled) ConvertoWebCell(fieldname, view.template);// if view.parent is not exist and _isHtmlColumsHandled is true  we don't need to convert column to web cell !

                        resizeViews[view.template].Add(fieldname);
                    }
                }
            }
            _isHtmlColumsHandled = true;

            // BeginInvoke defers the width change until the current UI message has finished, after
            // the column replacement above.
            if (resizeViews.Count > 0) this.BeginInvoke(new Action<Dictionary<GridViewTemplate, List<string>>>(ResizeHtmlColumns), resizeViews);
        }

        /// <summary>
        /// Find all fields with html from current program and all child programs
        /// </summary>
        /// <returns></returns>
        private List<string> GetHtmlColumnsList()
        {
            // Follows the ChildTableID chain from the current program and joins each level's
            // comma-separated HtmlColumns; names are not trimmed or de-duplicated, so "A, B" gives
            // "A" and " B".
            var htmlColumnsList = new List<string>();
            FillHtmlColumnsList(htmlColumnsList, program.HtmlColumns);

            var currentProgram = program;

            while (currentProgram.ChildTableID.HasValue)
            {
                // First throws if no program in the login result has the child ID, which ends the
                // whole HTML column handling.
                currentProgram = Helper.loginResult.jalvoTras.Where(p => p.ID == currentProgram.ChildTableID.Value).First();

                FillHtmlColumnsList(htmlColumnsList, currentProgram.HtmlColumns);
            }

            return htmlColumnsList;
        }

        private void FillHtmlColumnsList(List<string> htmlColumnsList, string htmlColumns)
        {
            if (!string.IsNullOrWhiteSpace(htmlColumns))
            {
                htmlColumnsList.AddRange(htmlColumns.Split(new Char[] { ',' }).ToList());
            }
        }

        /// <summary>
        /// Convert field fieldname to WebCell
        /// </summary>
        /// <param name="fieldname"></param>
        private void ConvertoWebCell(string fieldname, GridViewTemplate template)
        {
            // Replaces the named column in the given template with a web-browser column that has
            // the same name.
            elbeLix.RadHtmlGrid.WebBrowserColumn webBrowserColumn = new elbeLix.RadHtmlGrid.WebBrowserColumn(fieldname);

            Helper.ReplaceColumnWithThis(template, fieldname, webBrowserColumn);
        }

        /// <summary>
        /// Adjust the width of columns with web cells
        /// </summary>
        /// <param name="gridViewWithHtmlColumns"></param>
        private void ResizeHtmlColumns(Dictionary<GridViewTemplate, List<string>> gridViewWithHtmlColumns)
        {
            // For programs whose SQL name contains "tasks" (any case), HTML columns take half the
            // grid width; for the rest they are 500 wide and capped at half. Example: a 1200-pixel
            // grid gives 600 and 500.
            foreach (KeyValuePair<GridViewTemplate, List<string>> kvp in gridViewWithHtmlColumns)
            {
                foreach (var column in kvp.Value)
                {

                    if (program.SQLName.ToLower().Contains("tasks"))
                    {
                        kvp.Key.Columns[column].MaxWidth = RadGridView1.Width / 2;
                        kvp.Key.Columns[column].Width = RadGridView1.Width / 2;

                    }
                    else
                    {
                        kvp.Key.Columns[column].MaxWidth = RadGridView1.Width / 2;
                        kvp.Key.Columns[column].Width = 500;

                    }
                }
            }
        }

        /// <summary>
        /// Returns the filter strings for the query and adds to param any parameters those strings
        /// use. A one-time search is used once and then cleared.
        /// </summary>
        private string[] ComboFilterSQLRefresh(TableEditParam param, bool wildcard)
        {
            List<string> sqlfilters = new List<string>();
            string add = string.Empty;

            if (!String.IsNullOrWhiteSpace(OnetimeSearch))
            {
                sqlfilters.Add(OnetimeSearch);
                OnetimeSearch = null;
            }

            // add receives the combo filter text, which is prepended to the first filter by
            // AddFilter further down.
            RadProgram.FillParameters(param.keys, param.values, ref add);

            // Custom search replaces every other filter. Its text goes in with double quotes
            // removed, and in wildcard mode it is wrapped in asterisks, so abc becomes "*abc*"
            // with the quotes included.
            if (RadMain.Instance.CustomSearchText.Length > 0 && !string.IsNullOrWhiteSpace(RadProgram.CustomFilter))
            {
                sqlfilters.Add("<customsearch>" + RadProgram.CustomFilter);
         
                param.keys.Add("@customsearch");
                if (wildcard)
                {
                    param.values.Add("\"*" + RadMain.Instance.CustomSearchText.Replace("\"", "") + "*\"");
                }
                else
                {
                    param.values.Add("\"" + RadMain.Instance.CustomSearchText.Replace("\"", "") + "\"");
                }

                param.keys.Add("@customsearchforlike");
                param.values.Add(RadMain.Instance.CustomSearchText);

            }
            else
            {
                // With no data loaded yet, a single filter is built from Filter, widget filters
                // and the program's view filter, falling back to the layout program's filter.
                if (this.data == null)
                {
                    StringBuilder str = new StringBuilder(Filter);

                    string widgetfilters = RadProgram.GetWidgetsFilters(param);
                    if (!string.IsNullOrWhiteSpace(widgetfilters))
                    {
                        str.Append(widgetfilters);
                    }

                    string programfilters = RadProgram.FilterStr;
                    if (string.IsNullOrWhiteSpace(programfilters))
                    {
                        Rad3Program p = RadMain.Instance.GetLayoutProgram(program.ID);

                        if (p != null)
                        {
                            programfilters = p.FilterStr;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(programfilters))
                    {
                        if (str.Length > 0) str.Append(" and ");
                        RadProgram.FillSQLParameters(param.keys, param.values);
                        // LoginId or LoginID in the stored filter is renamed to EmployeeID before
                        // it goes into the SQL text.
                        str.Append("(").Append(programfilters.Replace("LoginId", "EmployeeID").Replace("LoginID", "EmployeeID")).Append(")");

                        bFirstTime = false;
                    }

                    sqlfilters.Add(str.ToString());
                }
                else
                {
                    string search = string.Empty;

                    if ((RadGridView1.DataSource) != null)
                    {
                        search = SearchWord;

                        // Adds one filter string per grid view in template order. Only the root
                        // view gets search, Filter and view conditions; child views get an empty
                        // string that keeps their position.
                        foreach (TableDataGridViewTemplate view in GetViewTemplates())
                        {
                            StringBuilder str = new StringBuilder();

                            if (view.parent == null)
                            {
                                if (search.Length > 0 && view.parent == null)
                                {
                                    // Command types 3 and 7 get no search clause. For the rest,
                                    // every visible string, decimal, double or int column is OR-ed
                                    // into a LIKE match on @searchtext.
                                    if (program.CommandType != 3 && !(program.CommandType == 7))
                                    {
                                        StringBuilder str2 = new StringBuilder();

                                        foreach (DataColumn col in view.data.DataSource.Columns)
                                        {
                                            if ((col.DataType == typeof(string) || col.DataType == typeof(decimal) || col.DataType == typeof(double) || col.DataType == typeof(int))
                                                && view.template.Columns.Contains(col.ColumnName)
                                                && view.template.Columns[col.ColumnName].IsVisible)
                                            {
                                                // A combo column is searched through its name_combo
                                                // text column, and only when its combo entry allows
                                                // table search.
                                                if (view.template.Columns[col.ColumnName] is GridViewComboBoxColumn
                                                    && view.data.Combos != null)
                                                {
                                                    MyjalvoTraCombo dr = view.data.Combos.Where(w => string.Compare(w.ColumnName, col.ColumnName, true) == 0)
                                                        .FirstOrDefault();

                                                    if (dr != null && dr.UseInTableSearch)
                                                    {
                                                        if (str2.Length > 0) str2.Append(" or ");
                                                        str2.AppendFormat("{0}_combo LIKE '%' + @searchtext +'%'", col.ColumnName);
                                                    }
                                                }
                                                else
                                                {
                                                    // A raw *_combo column is skipped when its combo
                                                    // does not allow table search, so it cannot slip in
                                                    // on its own name.
                                                    if (col.ColumnName.EndsWith("_combo")
                                                        && view.data.Combos != null)
                                                    {
                                                        MyjalvoTraCombo dr = view.data.Combos.Where(w => string.Compare(w.ComboTextColumn, col.ColumnName, true) == 0)
                                                        .FirstOrDefault();

                                                        if (dr != null && !dr.UseInTableSearch)
                                                        {
                                                            continue;
                                                        }
                                                    }

                                                    if (col.ColumnName.Equals("AttachFileCount"))
                                                    {
                                                        continue;
                                                    }

                                                    if (col.ColumnName.Equals("NoteCount"))
                                                    {
                                                        continue;
                                                    }

                                                    if (view.data.DataSource.Columns.Contains(col.ColumnName + "_ERPAttachedFileID"))  //don't add fields with links since search only shows result from the parent query
                                                    {
                                                        continue;
                                                    }


                                                    if (str2.Length > 0) str2.Append(" or ");

                                                    // Numeric columns are cast to varchar(20) so the
                                                    // same LIKE pattern works on them.
                                                    if (col.DataType == typeof(string))
                                                        str2.AppendFormat("[{0}] LIKE '%' + @searchtext +'%'", col.ColumnName);
                                                    else
                                                        str2.AppendFormat(" convert(varchar(20),[{0}])  LIKE '%' + @searchtext +'%'", col.ColumnName);
                                                }
                                            }
                                        }

                                        if (str2.Length > 0)
                                        {
                                            if (str.Length > 0) str.Append(" and ");
                                            str.Append("(" + str2.ToString() + ")");
                                        }
                                    }
                                }

                                if (!string.IsNullOrEmpty(Filter))
                                {
                                    if (str.Length > 0) str.Append(" and ");
                                    str.Append("(" + Filter + ")");
                                }

                                var viewFilters = RadProgram.GetFilters(param);
                                if (!string.IsNullOrWhiteSpace(viewFilters))
                                {
                                    RadProgram.FillSQLParameters(param.keys, param.values);

                                    if (str.Length > 0) str.Append(" and ");
                                    str.Append("(" + viewFilters + ")");
                                }
                            }

                            sqlfilters.Add(str.ToString());
                        }
                    }

                    // send search text as SQL parameter
                    if (search.Length > 0)
                    {
                        param.keys.Add("@searchtext");
                        param.values.Add(search);
                    }

                    // add filters from combos
                    AddFilter(sqlfilters, add);

                    // add filters from Ribbon ComboBox
                    string ribbonFilters = RadProgram.GetRibbonFilters();

                    AddFilter(sqlfilters, ribbonFilters);
                }
            }

            return sqlfilters.ToArray();
        }

        /// <summary>
        /// Prepends filter to the first entry with " and ". Example: ["x=1"] with "y=2" becomes
        /// ["y=2 and x=1"]; an empty list just gets the filter, and a blank first entry is replaced
        /// by it.
        /// </summary>
        private void AddFilter(List<string> sqlfilters, string filter)
        {
            if (!string.IsNullOrWhiteSpace(filter))
            {
                if (sqlfilters.Count == 0)
                {
                    sqlfilters.Add(filter);
                }
                else // replace the first string with add and search string
                {
                    string org = sqlfilters[0];
                    sqlfilters[0] = filter + (!string.IsNullOrWhiteSpace(org) ? " and " + org : string.Empty);
                }
            }
        }


        /// <summary>
        /// Loads data on a worker task. RadProgram.IsExecuting stops a second load from starting
        /// while one is running, and the finally block clears the flag and hides the wait icon.
        /// </summary>
        internal async void RefreshData(ipoRefreshReason refreshReason, string[] filter, params object[] parameters)
        {
            if (!Helper.IsControlValid(this))
                return;

            if (RadProgram == null)
                return;

            // For the program whose ID is 91, an all-blank filter set is rejected unless
            // bFirstTime is still set.
            if (RadProgram.program.ID == 91 && IsArrayEmpty(filter) && !bFirstTime)
            {
                Helper.ShowException(RadMain.Instance, new ArgumentException("Tasks cannot run without any filter. Please select some filters first!"));
                return;
            }

            if (RadProgram.IsExecuting)
                return;
            RadProgram.IsExecuting = true;
            RadProgram.ShowWaitIcon();
            // Everything inside runs on a thread pool thread, so UI work must go through Invoke,
            // as the AfterOpen call below does.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(RadProgram.Search))
                    {
                        // A non-blank search text drops the filter array, so CheckNewData gets
                        // null for the filters.
                        filter = null;
                    }

                    if (RadProgram.program.ExecuteBeforeOpen.HasValue && RadProgram.program.ExecuteBeforeOpen.Value)
                    {
                        // When BeforeOpen commands report failure, the load is skipped, but the
                        // finally block still runs.
                        bool ok = await RadProgram.LoadAndExecuteCommands(true, CommandEvent.BeforeOpen, this.program, false);
                        if (!ok)
                        {
                            return;
                        }
                    }

                    // CheckNewData runs for every reason except OfflineSearch.
                    if ((int)refreshReason != (int)ipoRefreshReason.OfflineSearch ||
                        refreshReason == ipoRefreshReason.ByRefreshClick)
                    {
                        CheckNewData(data, refreshReason, filter, parameters);
                    }
                }
                catch (Exception ex)
                {
                    if (RadProgram != null)
                    {
                        RadProgram.IsExecuting = true;
                    }

                    Helper.ShowException(RadMain.Instance, ex);
                }
                finally
                {
                    if (RadProgram != null)
                    {
                        RadProgram.IsExecuting = false;
                        RadProgram.HideWaitIcon();
                    }

                    if(RadProgram.program.ExecuteAfterOpen.HasValue && RadProgram.program.ExecuteAfterOpen.Value)
                    {
                        // AfterOpen commands are marshalled to the UI thread and run even if the
                        // load failed or was skipped.
                        this.Invoke(new Action(async () => 
                        {
                            await RadProgram.LoadAndExecuteCommands(true, CommandEvent.AfterOpen, this.program); 
                        }));
                        
                    }
                }

            });
        }

        /// <summary>
        /// True for null, for an empty array, or when every entry is null, empty or whitespace.
        /// </summary>
        private bool IsArrayEmpty(string[] filter)
        {
            if (filter == null) return true;

            foreach (string s in filter)
                if (!string.IsNullOrWhiteSpace(s))
                    return false;

            return true;
        }

        /// <summary>
        /// Data from the previous load; set to null to stop CanWeUseOldSQL from reusing its SQL.
        /// </summary>
        internal MyTableEditData olddata = null;
        /// <summary>
        /// Filter array from the previous load, compared entry by entry in CanWeUseOldSQL.
        /// </summary>
        string[] oldfilter = null;

        /// <summary>
        /// Check whether the previous SQL can be used for the given filters
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private bool CanWeUseOldSQL(string[] filter)
        {
            // Reuse needs previous data that has non-blank SQL, and every filter entry equal to
            // the old one at the same index.
            if (olddata == null || string.IsNullOrWhiteSpace(olddata.SQL))
            {
                return false;
            }

            for (int i = 0; i < filter.Length; i++)
            {
                // Extra new entries must be blank, and extra old entries are ignored. Example: old
                // ["a"] and new ["a", ""] count as equal.
                if (oldfilter.Length <= i)
                {
                    if (!string.IsNullOrWhiteSpace(filter[i])) return false;
                }
                else
                {
                    if (!StringExtentions.IsEquals(oldfilter[i], filter[i])) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gives the ribbon class a look at the data before it is bound, when both the program and
        /// its ribbon class exist.
        /// </summary>
        private void NotifyRibbonClassBeforeDatabind(MyTableEditData data)
        {
            if (RadProgram != null && RadProgram.ribclass != null)
            {
                RadProgram.ribclass.OnHandleBeforeDatabind(data);
            }
        }

        private bool IsFilterInitialized = false;

        /// <summary>
        /// Extra SQL condition, wrapped in parentheses and AND-ed into the root view's filter.
        /// </summary>
        public string Filter = string.Empty;

        public elbeLix.iPivotGrid radPivotTable = null;
        private PivotLoader pivotloader = null;
        private byte[] valueBits = null;
        private List<string> DeletedExtensions = null;
        public bool isTranslated = false;

        bool PreventAutoSize = false;

        /// <summary>
        /// Set by an IsForceAll refresh in RefreshDataNow.
        /// </summary>
        bool RefreshForceAll = false;


        /// <summary>
        /// Becomes true after the first HTML column pass, so later passes leave the root view's
        /// columns unconverted.
        /// </summary>
        private bool _isHtmlColumsHandled = false;

        /// <summary>
        /// One-shot filter that ComboFilterSQLRefresh puts first in the list and then sets back to
        /// null.
        /// </summary>
        public string OnetimeSearch = null;

        private DataTable copyData = null;
        /// <summary>
        /// True until the first pivot caption update or the first program filter is applied; a
        /// company change sets it back to true.
        /// </summary>
        private bool bFirstTime = true;
        private DataSet curdata = null;


        private bool AllowCheckComboRefresh = false;

        private List<GridColumnLayout> gridColumnLayout = null;

        System.Windows.Forms.Timer timer = null;

        public bool NeedRefresh = false;
        private Dictionary<int, byte[]> ScreenShotImage = null;

        private bool DisableEditing = false;

        GridViewColumn clickedColumn = null;
        object oldCellValue = null;

        private bool? _isGridContainTombStoneColumn = null;
        ObjectCache cache = MemoryCache.Default;

        private bool isDefaultPivotLoaded = false;
        /// <summary>
        /// Stops pivot default parameters from being reloaded from the database layout on every
        /// refresh.
        /// </summary>
        private bool pivotParametersAreLoaded = false;

        RadPrintDocument radPrintDocument = new RadPrintDocument();
        private GridPrintStyle style = new GridPrintStyle();
        private List<DataRow> _timeDataTypes = null;

        private System.ComponentModel.IContainer components = null;
    }
}
