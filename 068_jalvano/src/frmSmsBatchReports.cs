/*
 * Shows an SMS batch report as a master grid of per-company totals, or of single messages when
 * grouping is off. Each query embeds a filter string built from the program's date filter, the
 * widget filters and an optional error exclusion, and passes the date values separately as
 * parameters. A refresh re-queries only when that filter or those parameters have changed, or when
 * toggleState is set. Expanding a company row loads its messages on demand through
 * RowSourceNeeded, and companies with none get their expander hidden. An xlsx export builds a
 * master/detail DataSet or a single ungrouped table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DocumentHelper;
using jalvoTra;
using elbeLix;
using Telerik.WinControls.UI;

namespace jalvano
{
    public partial class frmSmsBatchReports : mdiChild
    {
        /// <summary>
        /// Keyed by the Company cell text; only the presence of a key is used, marking a company
        /// whose detail query came back empty. The dictionary is cleared on every reload.
        /// </summary>
        private readonly Dictionary<string, bool> hExpandRowState = null;
        /// <summary>
        /// The filter text and date parameters of the last master query; OnRefresh compares against
        /// them to skip needless reloads.
        /// </summary>
        private string lastUsedFilters = null;
        private object[] lastDateFilterParameters = null;
        /// <summary>
        /// When true, FilterOnErrors appends "and l.Error is null" to every filter built
        /// afterwards.
        /// </summary>
        public bool isErrorOn = false;
        /// <summary>
        /// Chooses the ungrouped master SQL, turns off detail loading, and switches which columns
        /// FormatColumns styles.
        /// </summary>
        public bool isGroupingOff = false;
        /// <summary>
        /// While set, every OnRefresh reloads, even when the filters are unchanged.
        /// </summary>
        public bool toggleState = false;

        public frmSmsBatchReports()
        {
            InitializeComponent();
            hExpandRowState = new Dictionary<string, bool>();
        }

        public override void OnRefresh(ipoRefreshReason reason)
        {
            var filters = GetAllFilters();
            var isTheSameDateFilter = IsEquals(lastDateFilterParameters, DateFilterParameters);
            // The filters are rebuilt before comparing, because GetMasterTableDataSource
            // overwrites lastUsedFilters and lastDateFilterParameters only when a reload happens.
            if (lastUsedFilters != filters || !isTheSameDateFilter || toggleState)
            {
                hExpandRowState.Clear();
                var dtSMSBatch = GetMasterTableDataSource(filters);
                // Unlike the Load path, this rebinding does not hide the Company column.
                BindMasterTableDataSource(dtSMSBatch);
            }
        }

        public override void OnExportToExcel(DocumentFormatExt documentFormat, bool noGrouping)
        {
            if (documentFormat == DocumentFormatExt.xlsx)
          {
                // This sets isErrorOn before the query is built, so while the export is queried
                // FilterOnErrors appends "l.Error is null". The export then leaves out rows that
                // have an error, and the previous value is restored once the data is built.
                var wasErrorOn = isErrorOn;
                isErrorOn = true;
                DataSet ds = null;
                // isErrorOn was just set, so only isGroupingOff decides the branch.
                if (isErrorOn && isGroupingOff)
                {
                    var filters = GetAllFilters();
                    var sql = GetMasterSmsBatchSqlWithoutGrouping(filters);
                    // Only the date parameters are recorded here, not lastUsedFilters.
                    lastDateFilterParameters = DateFilterParameters;
                    var dtMasterTable = MDIMain.GetDataTable(sql, DateFilterParameters);
                    ds = new DataSet();
                    ds.Tables.Add(dtMasterTable);
                }
                else
                {
                    ds = CreateMasterDetailsDataSet();
                }
                isErrorOn = wasErrorOn;
                // Every column name of every table is whitelisted, then any name containing
                // "Company" is dropped; "CustomerName" stays because it doesn't contain that word.
                var exportWhiteList = ds.Tables.Cast<DataTable>().SelectMany(c => c.Columns.Cast<DataColumn>().Select(col => col.ColumnName)).ToList();
                exportWhiteList.RemoveAll(c => c.Contains("Company"));
                var exportObj = new ExportTo();
                exportObj.ExportDataSetToXlsExcel(documentFormat,ds, exportWhiteList, this.Text);
            }
            else
            {
                base.OnExportToExcel(documentFormat, noGrouping);
            }
        }

        private DataSet CreateMasterDetailsDataSet()
        {
            // The grid's table is copied so the renamed table can join a new DataSet without
            // altering the bound one. The cast requires the DataSource to be a DataTable, or Copy
            // fails on null.
            DataTable dtMasterTable = (dtgSmsBatch.DataSource as DataTable).Copy();
            dtMasterTable.TableName = "MasterSmsBatch";
            var filters = GetAllFilters();
            // One details query covers all companies matching the full filters, rather than one
            // query per company.
            var sql = GetDetailsSmsBatchSql(filters);
            var detailsDataTable = MDIMain.GetDataTable(sql, DateFilterParameters);
            var dataSet = new DataSet();
            dataSet.Tables.Add(dtMasterTable);
            dataSet.Tables.Add(detailsDataTable);
            // Relates master to details by Company, with the default DataRelation constraints on
            // both columns.
            dataSet.Relations.Add(dataSet.Tables[0].Columns["Company"], dataSet.Tables[1].Columns["Company"]);
            return dataSet;
        }

        /// <summary>
        /// Compares element by element through the string forms, using the IsEquals string
        /// extension. A null array or different lengths gives false, so the first refresh after
        /// load always reloads.
        /// </summary>
        private bool IsEquals(object[] obj1, object[] obj2)
        {
            if (obj1 == null || obj2 == null || obj1.Length != obj2.Length)
            {
                return false;
            }
            for (int i = 0; i < obj1.Length; i++)
            {
                if (!obj1[i].ToString().IsEquals(obj2[i].ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        private void frmSmsBatchReports_Load(object sender, EventArgs e)
        {
            // Binds the master data first, then adds the details template, then translates the
            // form's texts.
            var filters = GetAllFilters();
            var dtSMSBatch = GetMasterTableDataSource(filters);
            BindMasterTableData(dtSMSBatch);
            BindSmsBatchDetailsTemplate();
            TranslateNow();
        }

        private string GetAllFilters()
        {
            var filtersFromWidgets = RadProgram.GetWidgetsFilters();
            var dateOnlyFilter = GetDateFilter();
            // With a date filter D and widget filter W this gives "D AND W"; empty widget filters
            // leave D alone. The error clause is appended afterwards.
            var filters = string.IsNullOrWhiteSpace(filtersFromWidgets) ? dateOnlyFilter : $"{dateOnlyFilter} AND {filtersFromWidgets}";
            filters = FilterOnErrors(filters);
            return filters;
        }

        private DataTable GetMasterTableDataSource(string filters)
        {
            lastUsedFilters = filters;
            var sql = isGroupingOff ? GetMasterSmsBatchSqlWithoutGrouping(filters) : GetMasterSmsBatchSql(filters);
            lastDateFilterParameters = DateFilterParameters;
            var dt = MDIMain.GetDataTable(sql, DateFilterParameters);
            return dt;

        }

        private static string GetMasterSmsBatchSql(string filters)
        {
            // Company -1 or NULL shows as 'No Company'; otherwise the name plus the id, e.g. "Name
            // : 12".
            var companyName = "(CASE WHEN l.Company = -1 or l.Company IS NULL THEN 'No Company' ELSE (c.Name + ' : ' + convert(varchar(50), l.Company)) END)";
            // AveragePrice is the mean of the per-row price per message: rows (10, qty 2) and (6,
            // qty 1) give (5 + 6) / 2 = 5.5. The filters are pasted into the SQL text, while the
            // date values travel as parameters.
            var sql = string.Format(@"SELECT  l.Company,{0} CustomerName, COUNT(l.Id) AmountSMSsent, SUM(l.MessageQuantity) as AmountSMSinvoiced ,(SUM(l.SalesRate/l.MessageQuantity)/COUNT(l.Id)) AveragePrice , SUM(l.SalesRate) TotalPrice, isnull(w.Name,'No WLOperator') as WLOperator
                                         FROM[PBXdata].[dbo].[SMSBatch] l WITH(NOLOCK) 
                                         LEFT JOIN [PBXdata].[dbo].[Companies] c WITH (NOLOCK) ON c.Id = l.Company
                                         LEFT JOIN [PBXCommon].[dbo].[WLOperators] w WITH (NOLOCK) ON w.Id = c.WLOperatorID
                                         WHERE {1} 
                                         GROUP BY l.Company,c.Name,w.Name ORDER BY l.Company ASC", companyName, filters);
            return sql;
        }

        private static string GetMasterSmsBatchSqlWithoutGrouping(string filters)
        {
            // One row per message, with Error reduced to 'Error' or an empty string.
            var sql = string.Format(@"SELECT isnull(w.name,'No WLOperator') as WLOperator,  l.Company,(CASE WHEN l.Company = -1 or l.Company IS NULL THEN 'No Company' ELSE (c.Name + ' : ' + convert(varchar(50), l.Company)) END) CustomerName, [From],[To],SentTime,SalesRate,Error = CASE WHEN Error IS NULL THEN '' ELSE 'Error' END, t.Name as DestinationType
                                                 FROM[PBXdata].[dbo].[SMSBatch] l WITH(NOLOCK) 
                                                 LEFT JOIN [PBXdata].[dbo].[Companies] c WITH (NOLOCK) ON c.Id = l.Company
                                                 LEFT JOIN [PBXCommon].[dbo].[WLOperators] w WITH (NOLOCK) ON w.Id = c.WLOperatorID
                                                 LEFT JOIN [PBXData].[dbo].[SMSGatewayDestinationTypes] t WITH (NOLOCK) ON t.ID = l.DestinationType
                                                 WHERE {0}
                                                 ORDER BY l.Company ASC
                                                 ", filters);
            return sql;
        }

        private string GetDateFilter()
        {
            return RadProgram.program.Filter;
        }

        private object[] DateFilterParameters
        {
            get
            {
                var paramKeysList = new List<object>();
                var paramValuesList = new List<object>();
                string date = null;
                RadProgram.FillParameters(paramKeysList, paramValuesList, ref date);
                IncrementToDateOneDay(paramKeysList, paramValuesList);
                paramKeysList.AddRange(paramValuesList);
                return paramKeysList.ToArray();
            }
        }

        private static void IncrementToDateOneDay(List<object> paramkeys, List<object> paramvalues)
        {
            var paramTo = paramkeys.FirstOrDefault(c => c.ToString().IsEquals("@to_date"));
            if (paramTo != null)
            {
                var indx = paramkeys.IndexOf(paramTo);
                // The key's index is reused in the values list, so both lists must keep keys and
                // values at the same positions.
                if (indx > -1 && paramvalues.Count > indx)
                {
                    // A value that is not a DateTime becomes null here and is left as it is.
                    var value = paramvalues[indx] as DateTime?;
                    if (value.HasValue)
                    {
                        paramvalues[indx] = value.Value.Date.AddDays(1);
                    }
                }
            }
        }

        private void BindMasterTableDataSource(DataTable dtSMSBatch)
        {
            this.dtgSmsBatch.DataSource = dtSMSBatch;
            this.dtgSmsBatch.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.AllCells);
            FormatColumns();
        }

        private void BindMasterTableData(DataTable dtSMSBatch)
        {
            BindMasterTableDataSource(dtSMSBatch);
            // Only the initial Load binding hides the Company id column.
            this.dtgSmsBatch.Columns["Company"].IsVisible = false;

            FormatColumns();
        }

        private void FormatColumns()
        {
            // These column names exist only in the matching SQL, so this branch must agree with
            // the query chosen in GetMasterTableDataSource.
            if (!isGroupingOff)
            {
                this.dtgSmsBatch.Columns["AmountSMSsent"].TextAlignment = ContentAlignment.MiddleRight;
                this.dtgSmsBatch.Columns["AmountSMSinvoiced"].TextAlignment = ContentAlignment.MiddleRight;
                this.dtgSmsBatch.Columns["AveragePrice"].TextAlignment = ContentAlignment.MiddleRight;
                this.dtgSmsBatch.Columns["TotalPrice"].TextAlignment = ContentAlignment.MiddleRight;

                this.dtgSmsBatch.Columns["AveragePrice"].FormatString = "{0:N2}";
                this.dtgSmsBatch.Columns["TotalPrice"].FormatString = "{0:N2}";
            }
            else
            {
                this.dtgSmsBatch.Columns["SalesRate"].TextAlignment = ContentAlignment.MiddleRight;
                this.dtgSmsBatch.Columns["SalesRate"].FormatString = "{0:N2}";
            }
        }

        private void BindSmsBatchDetailsTemplate()
        {
            var template = CreateSmsBatchDetailsTemplate();
            this.dtgSmsBatch.Templates.Add(template);
            // The event data provider makes the grid raise RowSourceNeeded when a master row
            // expands, which fills this template on demand.
            template.HierarchyDataProvider = new GridViewEventDataProvider(template);
        }

        private GridViewTemplate CreateSmsBatchDetailsTemplate()
        {
            var template = new GridViewTemplate();
            // These column names must match the cell names set in FillSMSBatchDetailsTemplate.
            template.Columns.Add("From", "From", "From");
            template.Columns.Add("To", "To", "To");
            template.Columns.Add("SentTime", "Sent Time", "SentTime");
            template.Columns.Add("Price", "Price", "Price");
            template.Columns.Add("Count", "Count", "Count");
            template.Columns.Add("Error", "Error", "Error");
            template.Columns.Add("DestinationType", "DestinationType", "DestinationType");
            template.AllowAddNewRow = false;
            template.AllowDeleteRow = false;
            template.AllowEditRow = false;
            template.AllowAutoSizeColumns = true;
            template.AllowDragToGroup = false;
            template.AutoExpandGroups = false;
            template.Columns["Count"].TextAlignment = ContentAlignment.MiddleRight;
            template.Columns["Price"].TextAlignment = ContentAlignment.MiddleRight;
            template.Columns["Price"].FormatString = "{0:N2}";
            return template;
        }

        private void dtgSmsBatch_RowSourceNeeded(object sender, GridViewRowSourceNeededEventArgs e)
        {
            // Ungrouped rows have no details, so nothing is loaded.
            if (isGroupingOff)
            {
                return;
            }
            try
            {
                ShowWaitForm();
                var row = (e.ParentRow.DataBoundItem as DataRowView).Row;
                // A null Company is carried through to the "IS NULL" branch of the detail filter.
                int? company = row.Field<int?>("Company");
                var dtSMSBatch = GetCompanySMSBatch(company);
                FillSMSBatchDetailsTemplate(e, dtSMSBatch);
                // An empty result records the company and redraws its row, so ViewCellFormatting
                // hides the expander.
                if (e.SourceCollection.Count == 0)
                {
                    hExpandRowState[GetKey(e.ParentRow)] = true;
                    e.ParentRow.InvalidateRow();
                }

                // Best-fitting is skipped for 100 or more rows to limit the cost of measuring
                // them.
                if (e.SourceCollection.Count < 100)
                {
                    this.dtgSmsBatch.Templates[0].BestFitColumns(BestFitColumnMode.AllCells | BestFitColumnMode.DisplayedDataCells);
                }
            }
            finally
            {
                // In the finally block, the wait form closes even when the query or the fill
                // throws.
                HideWaitForm();
            }
        }

        private void FillSMSBatchDetailsTemplate(GridViewRowSourceNeededEventArgs e, DataTable dtSMSBatch)
        {
            foreach (DataRow item in dtSMSBatch.Rows)
            {
                GridViewRowInfo row = e.Template.Rows.NewRow();
                row.Cells["From"].Value = item["From"];
                row.Cells["To"].Value = item["To"];
                row.Cells["SentTime"].Value = item["SentTime"];
                // Stored as text with two decimals, e.g. 1.5 becomes "1.50" with a
                // culture-dependent separator.
                row.Cells["Price"].Value = ((decimal)item["SalesRate"]).ToString("N2");
                row.Cells["Count"].Value = item["Count"];
                row.Cells["Error"].Value = item["Error"];
                row.Cells["DestinationType"].Value = item["DestinationType"];

                row.AllowResize = true;
                e.SourceCollection.Add(row);
            }
        }

        private string GetDetailsSmsBatchFilter(int? company)
        {
            var dateFilter = GetDateFilter();

            // Company 12 gives "D AND Company  = 12", and null gives "D AND Company  IS NULL".
            // Widget filters are not included here, unlike the master filter.
            var filter = dateFilter + " AND Company {0}";
            filter = string.Format(filter, company.HasValue ? " = " + company.Value.ToString() : " IS NULL");
            filter = FilterOnErrors(filter);
            return filter;
        }

        private string FilterOnErrors(string filter)
        {
            if (isErrorOn)
                filter = filter + " and l.Error is null";
            return filter;
        }

        private static string GetDetailsSmsBatchSql(string filter)
        {
            // Count is the message quantity, and rows come newest first.
            var sql = string.Format(@"Select l.MessageQuantity as [Count], [Company],[From],[To],SentTime,SalesRate,Error = CASE WHEN Error IS NULL THEN '' ELSE 'Error' END, t.Name as DestinationType FROM [PBXdata].[dbo].[SMSBatch] l WITH (NOLOCK) LEFT JOIN [PBXData].[dbo].[SMSGatewayDestinationTypes] t WITH (NOLOCK) ON t.ID = l.DestinationType WHERE {0} ORDER BY l.SentTime DESC", filter);
            return sql;
        }

        private DataTable GetCompanySMSBatch(int? company)
        {
            var filter = GetDetailsSmsBatchFilter(company);
            var sql = GetDetailsSmsBatchSql(filter);
            // Uses the same shifted date parameters as the master query, so the date filter text
            // binds alike.
            var dt = MDIMain.GetDataTable(sql, DateFilterParameters);
            return dt;

        }

        private string GetKey(GridViewRowInfo parentRow)
        {
            return parentRow.Cells["Company"].Value.ToString();
        }

        private void dtgSmsBatch_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            GridGroupExpanderCellElement item = e.CellElement as GridGroupExpanderCellElement;
            if (item != null && e.CellElement.RowElement is GridDataRowElement)
            {
                // Hidden only for companies known to have no messages. Otherwise it is set Visible
                // again, because a cell element can be reused for another row.
                if (hExpandRowState.ContainsKey(GetKey(e.Row)))
                {
                    item.Expander.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
                    return;
                }
                item.Expander.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
        }

        private void dtgSmsBatch_ChildViewExpanding(object sender, ChildViewExpandingEventArgs e)
        {
            // Blocks expansion when the child rows are empty.
            e.Cancel = e.ParentRow.ChildRows.Count == 0;
        }
    }
}
