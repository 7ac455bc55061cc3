/*
 * Shows a company's mobile call records for one chosen month in a grouped, two-level grid and
 * exports them. Loading and each later year, month, company or refresh change run RefreshData.
 * RefreshData fetches billed call rows from the statistics client, adds one summary row per called
 * number built from incoming call history, and binds the merged "CDR" table to the grid, grouped
 * by invoice text. Child rows are built only when a parent row is expanded: billed lines come from
 * the client, and incoming calls come from the per-number lists cached by the last refresh. The
 * isDate flag is cleared while a load runs, so drop-down changes and refresh requests are ignored
 * until it ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using ApiClients.StatisticsAPI;
using Statistics.Contracts.DTOs;
using TranslationsWinForm;
using Translations;
using CommonDTO;
using DocumentHelper;
using Enums = FileGenerators.Enums;
using FileGenerators;
using Microsoft.Extensions.Logging;
using Serilog;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;

namespace jalvano
{
    /// <summary>
    /// Members such as Grid, client, dsCDR, cTemp, btnDateTime, showNumber and the wait-form calls
    /// are inherited from frmStatisticsBase.
    /// </summary>
    class frmMobile : frmStatisticsBase
    {
        #region Form Load
        /// <summary>
        /// The year and month selectors take the date picker's place in its panel, and their
        /// selections define the month that every query and export uses.
        /// </summary>
        private RadDropDownListElement drpYear = null;
        private RadDropDownListElement drpMonth = null;
        private RadLabelElement lblYear = null;
        private RadLabelElement lblMonth = null;
        /// <summary>
        /// Stays true until the first refresh adds the InvoiceText group descriptor, so the
        /// descriptor is added only once across refreshes.
        /// </summary>
        private bool isLoad = true;
        /// <summary>
        /// Holds the template for incoming-call child rows; while it is null the child templates do
        /// not exist yet, and RefreshData creates and adds both of them only then.
        /// </summary>
        private GridViewTemplate incTemp = null;
        /// <summary>
        /// Grid_RowSourceNeeded sets this after filling child rows, so the next ChildViewExpanded
        /// stretches that one child row to the grid height and clears it.
        /// </summary>
        private bool childRowNeedsSize = false;
        /// <summary>
        /// Created on the first export and reused after that.
        /// </summary>
        private TestLogger logger = null;
        /// <summary>
        /// Keys (see GetKey) of parent rows whose child load returned nothing; the cell formatter
        /// hides their expanders, and each refresh clears the set.
        /// </summary>
        private Dictionary<string, bool> hExpandRowState = new Dictionary<string, bool>();
        /// <summary>
        /// Resolved from the container in the constructor and used only for incoming call history.
        /// </summary>
        private ICallHistoryClient callHistoryClient;
        /// <summary>
        /// Individual incoming calls grouped by called number; each refresh rebuilds it, and it is
        /// read when an incoming summary row is expanded.
        /// </summary>
        private Dictionary<string, List<MobileCDRDTO>> incomingCallsDict;
        #endregion

        #region Method
        public frmMobile()
        {
            callHistoryClient = jalvoTra.IOC.diContainer.Resolve<ICallHistoryClient>();
        }

        /// <summary>
        /// Filters the current groups in place without reloading data, and always reports the
        /// search as handled.
        /// </summary>
        public override bool OnRefreshBySearchBox(string searchtext)
        {
            Search(searchtext);
            return true;
        }

        private void Search(string searchtext)
        {
            // A group stays visible when its header contains the text or any of its rows has an
            // MSISDN containing it, both compared case-insensitively. An empty or null search text
            // keeps every group visible, because the header test then stays true and the row test
            // is never reached.
            foreach (var group in Grid.Groups)
            {
                var isHeaderMath = true;
                if (!string.IsNullOrEmpty(searchtext) &&
                    group.Header.IndexOf(searchtext, StringComparison.OrdinalIgnoreCase) <= -1)
                    isHeaderMath = false;

                group.GroupRow.IsVisible = isHeaderMath || group.Any(x =>
                                               x.Cells["MSISDN"].Value.ToString().IndexOf(searchtext,
                                                   StringComparison.OrdinalIgnoreCase) > -1);
            }
        }
        #endregion
        #region Form Events

        /// <summary>
        /// OnLoad.
        /// </summary>
        /// <param name="e"></param>
        protected async override void OnLoad(EventArgs e)
        {
            // Clearing isDate first keeps OnRefresh from reloading until the initial load sets the
            // flag back.
            isDate = false;
            drpMonth = new RadDropDownListElement();

            // Items are added in calendar order, so SelectedIndex + 1 is the month number that all
            // queries use.
            drpMonth.Items.Add(new RadListDataItem("January"));
            drpMonth.Items.Add(new RadListDataItem("February"));
            drpMonth.Items.Add(new RadListDataItem("March"));
            drpMonth.Items.Add(new RadListDataItem("April"));
            drpMonth.Items.Add(new RadListDataItem("May"));
            drpMonth.Items.Add(new RadListDataItem("June"));
            drpMonth.Items.Add(new RadListDataItem("July"));
            drpMonth.Items.Add(new RadListDataItem("August"));
            drpMonth.Items.Add(new RadListDataItem("September"));
            drpMonth.Items.Add(new RadListDataItem("October"));
            drpMonth.Items.Add(new RadListDataItem("November"));
            drpMonth.Items.Add(new RadListDataItem("December"));

            drpYear = new RadDropDownListElement();
            // Lists years newest first, starting with the current year. The loop runs (current
            // year − 2010) times, so the list goes from the current year down to the year after
            // 2010.
            var year = DateTime.Now.Year;
            for (var i = 2010; i < DateTime.Now.Year; i++)
            {
                drpYear.Items.Add(new RadListDataItem(year.ToString()));
                year--;
            }
            drpYear.DropDownStyle = RadDropDownStyle.DropDownList;

            // Wires up lazy child loading, expander and detail-page formatting, the expansion
            // guard and the child resize before any data is bound.
            Grid.RowSourceNeeded += Grid_RowSourceNeeded;
            Grid.ViewCellFormatting += Grid_ViewCellFormatting;
            Grid.ChildViewExpanding += Grid_ChildViewExpanding;
            Grid.ChildViewExpanded += Grid_ChildViewExpanded;
            Grid.UseScrollbarsInHierarchy = true;

            // The picker's from and to values are set to now; OnRefresh still checks them with
            // IsTrueDate before reloading. The picker's parent panel is then emptied so the year
            // and month labels and drop-downs can fill it.
            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;
            var prnt = (StackLayoutPanel)btnDateTime.Parent;
            prnt.Children.Clear();
            lblYear = new RadLabelElement();
            prnt.Children.Add(lblYear);
            drpYear.MinSize = new Size(100, drpYear.Size.Height);

            prnt.Children.Add(drpYear);
            lblMonth = new RadLabelElement();
            prnt.Children.Add(lblMonth);
            drpMonth.MinSize = new Size(100, drpMonth.Size.Height);
            drpMonth.DropDownStyle = RadDropDownStyle.DropDownList;

            prnt.Children.Add(drpMonth);

            // Selects the newest year and the current month. The handlers are attached only
            // afterwards, so these first selections do not trigger a refresh.
            drpYear.SelectedIndex = 0;
            drpMonth.SelectedIndex = DateTime.Now.Month - 1;

            // Event handler
            drpYear.SelectedIndexChanged += this.drp_SelectedIndexChanged;
            drpMonth.SelectedIndexChanged += this.drp_SelectedIndexChanged;
            // Turns off the Expect: 100-continue handshake for HTTP requests handled through
            // ServicePointManager in this process.
            ServicePointManager.Expect100Continue = false;
            radTableEdit1.UnscribeGridRowExpandEvents();

            // The Admin role is later passed as the show-number flag when child lines are
            // requested.
            Role = jalvoTra.Helper.ValidateEmployeeFunction(EmployeeFunctions.UserMobile) ? "Admin" : "User";
            // IsRibbonButtonsCreated is set only after this first load, so company changes before
            // then do nothing, and TranslateNow only then translates the new year and month
            // controls.
            await RefreshData();
            isDate = true;
            IsRibbonButtonsCreated = true;
            TranslateNow();
        }
        #endregion

        #region Grid Cell Method
        /// <summary>
        /// Only the first expansion after a child-row load is resized; that child row gets the
        /// grid's full height, and the hierarchy scrollbars handle long call lists.
        /// </summary>
        private void Grid_ChildViewExpanded(object sender, ChildViewExpandedEventArgs e)
        {
            if (childRowNeedsSize)
            {
                e.ChildRow.Height = Grid.Height;
                childRowNeedsSize = false;
            }
        }

        /// <summary>
        /// Builds an empty table with a writable PriID column, then one read-only column per column
        /// of a fresh mobile child template, taking its field name, data type and header text as
        /// the caption.
        /// </summary>
        private DataTable CreateDataTable2(RadGridView gw)
        {
            var table = new DataTable();
            table.Columns.Add("PriID");
            table.Columns["PriID"].ReadOnly = false;
            List<GridViewDataColumn> dataColumns = null;
            dataColumns = Exporting_MobileChildTemplate();

            if (dataColumns != null)
            {
                foreach (var colmn in dataColumns)
                {
                    var column = new DataColumn(colmn.FieldName, colmn.DataType);
                    column.ReadOnly = true;
                    column.Caption = colmn.HeaderText;
                    table.Columns.Add(column);
                }
            }

            return table;
        }

        /// <summary>
        /// Scans the top-level rows in order and returns the column list of the template of the
        /// first child row found. Returns null when no row has child rows.
        /// </summary>
        private List<GridViewDataColumn> GetChildColumns(RadGridView gw)
        {
            // look through a set of all the rows for one that has child rows
            foreach (var row in gw.Rows)
            {
                if (row.HasChildRows())
                    foreach (var childRow in row.ChildRows)
                        return childRow.ViewTemplate.Columns.ToList();
            }

            return null;
        }

        /// <summary>
        /// Method to convert a byte array into a DataSet
        /// </summary>
        /// <param name="bytes">The GZip-compressed byte array.</param>
        /// <exception cref="System.ArgumentNullException">Will throw an exception if bytes is a null reference.</exception>
        /// <returns>A decompressed version of a complete DataSet.</returns>
        public static System.Data.DataSet DatasetFromHugeBytes(byte[] bytes)
        {
            // The bytes are read as GZip-compressed XML that carries its own schema, so the table
            // structure and column types come from the data itself.
            using (var srcStream = new System.IO.MemoryStream(bytes))
            {
                var gzipStream = new GZipStream(srcStream, CompressionMode.Decompress);
                var newDataSet = new System.Data.DataSet();
                newDataSet.ReadXml(gzipStream, System.Data.XmlReadMode.ReadSchema);
                gzipStream.Close();
                srcStream.Close();
                return newDataSet;
            }
        }
        #endregion


        #region Export to excel method
        /// <summary>
        /// The server builds the file from the selected year and month, the current search text,
        /// the advanced MSISDN and ServiceCode filters and the local time zone, and the returned
        /// bytes are written unchanged. The CSV format maps to the CSV file type, and any other
        /// format maps to Excel.
        /// </summary>
        public async override void OnExportToExcel(DocumentFormatExt documentFormat, bool noGrouping)
        {
            try
            {
                var fileType = documentFormat == DocumentFormatExt.CSV
                    ? Enums.FileType.CSV
                    : Enums.FileType.EXCEL;
                var year = int.Parse(drpYear.SelectedItem.Text);
                var month = drpMonth.SelectedIndex + 1;
                var title = string.Empty;

                // Cancelling the save dialog returns here; the finally block still calls
                // HideWaitForm even though ShowWaitForm was never reached.
                var filepath = ExportTo.ShowSaveFileDialog(documentFormat, Text, ref title);
                if (string.IsNullOrWhiteSpace(filepath))
                {
                    return;
                }

                ShowWaitForm();

                var zone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfo.Local.Id);
                if (logger == null)
                {
                    logger = new TestLogger(jalvoTra.Logger.Log);
                }

                // !noGrouping turns the caller's flag into the grouping switch passed to the
                // client. A null response ends the export with no file and no message.
                var response = await client.ExportMobileStatisticsByMonth(jalvoTra.Helper.company.Id,
                    fileType, year, month, jalvoTra.RadMain.Instance.SearchText, ASearchMobileValue,
                    ASearchServiceCodeValue, TimeZoneInfo.Local, true, "Data", !noGrouping, logger);
                if (response == null)
                {
                    return;
                }

                // FileMode.Create overwrites any existing file at the chosen path, and the
                // finished file is then passed to ExportTo.Run.
                using (var file = new FileStream(filepath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    var bytes = response.ToArray();
                    file.Write(bytes, 0, bytes.Length);
                    file.Close();
                }
                ExportTo.Run(filepath);
            }
            catch (Exception ex)
            {
                // Any failure, including year text that does not parse, is shown to the user
                // instead of escaping this async void handler.
                jalvoTra.Helper.ShowException(ex);
            }
            finally
            {
                HideWaitForm();
            }
        }

        /// <summary>
        /// Returns the advanced-search MSISDN value, or an empty string when none is set.
        /// </summary>
        private string ASearchMobileValue
        {
            get
            {
                return GetAdvanceSearchParameters("MSISDN");
            }
        }
        private string ASearchServiceCodeValue
        {
            get
            {
                return GetAdvanceSearchParameters("ServiceCode");
            }
        }
        #endregion

        #region Translate method
        /// <summary>
        /// TranslateNow.
        /// </summary>
        public override void TranslateNow()
        {
            // The drop-downs and labels exist only after OnLoad, so they are translated only once
            // IsRibbonButtonsCreated is set; the rest of the form is translated either way.
            if (IsRibbonButtonsCreated)
            {
                this.TranslateRadDropDownListElement(drpMonth);
                lblYear.Text = Translation.GetTranslation("Year");
                lblMonth.Text = Translation.GetTranslation("Month");
            }
            this.TranslateForm();
        }
        #endregion

        #region company changed method
        /// <summary>
        /// Does nothing until OnLoad has finished its first load.
        /// </summary>
        public async override void OnCompanyChanged()
        {
            if (IsRibbonButtonsCreated)
            {
                await RefreshData();
            }
        }
        /// <summary>
        /// OnRefresh.
        /// </summary>
        public async override void OnRefresh(ipoRefreshReason reason)
        {
            // Skips the reload while a load is running (isDate false) or when either picker date
            // fails IsTrueDate.
            if (isDate)
            {
                if (btnDateTime == null) return;
                if (!IsTrueDate(btnDateTime.FromDateValue) || !IsTrueDate(btnDateTime.ToDateValue))
                {
                    return;
                }

                await RefreshData();
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Reloads the whole month: fetches billed rows and then incoming calls, merges both into
        /// dsCDR, binds the result and sets up columns and child templates. isDate stays false
        /// until the outer finally block, which also runs when the inner catch returns early.
        /// </summary>
        private async Task RefreshData()
        {
            // Replaced before any fetch, so a child load cannot read call lists left over from
            // another month.
            incomingCallsDict = new Dictionary<string, List<MobileCDRDTO>>();
            try
            {
                ShowWaitForm();
                isDate = false;
                var descriptor = new GroupDescriptor();
                descriptor.GroupNames.Add("InvoiceText", ListSortDirection.Ascending);
                if (isLoad)
                {
                    Grid.GroupDescriptors.Add(descriptor);
                    isLoad = false;
                }
                try
                {
                    // Billed summary rows for the month, converted into a table named "CDR".
                    dsCDR = await GetDataSource(false);
                    var year = int.Parse(drpYear.SelectedItem.Text);
                    var month = drpMonth.SelectedIndex + 1;
                    // The range runs from the first to the last calendar day of the month, both at
                    // midnight. For a 30-day month, from is day 1 and to is day 30 at 00:00.
                    var daysInMonth = DateTime.DaysInMonth(year, drpMonth.SelectedIndex + 1);
                    var from = new DateTime(year, month, 1);
                    var to = new DateTime(year, month, daysInMonth);

                    var incoming = await callHistoryClient.GetIncomingMobileCallHistoryByCompany(jalvoTra.Helper.company.Id, from, to);
                    if (incoming.Success)
                    {
                        // Sorted newest call first, so each per-number list in incomingCallsDict
                        // ends up in descending start order.
                        var sorted = incoming.Data.OrderByDescending(x => x.Starttime).ToList();
                        foreach (var item in sorted)
                        {
                            // Masks the caller number: a number of eight or more characters has
                            // its last two characters replaced by "xx", so "12345678" becomes
                            // "123456xx"; shorter numbers are left unchanged.
                            item.From = item.From.Length >= 8 ? item.From.Substring(0, item.From.Length - 2) + "xx" : item.From;
                        }

                        var mapped = new List<MobileCDRDTO>();
                        foreach (var item in sorted)
                        {
                            // Each call becomes a row whose MSISDN is the masked caller and whose
                            // ToNumber is the called number, with the incoming service code text
                            // and a zero invoice amount. StartTime falls back to DateTime.MinValue
                            // when the start time is null, and InvoiceText is ToSubscriber with
                            // the length of the prefix string removed from its start.
                            var cdr = new MobileCDRDTO
                            {
                                MSISDN = item.From,
                                ServiceCode = "Indgående opkald",
                                Forbrug = item.Duration,
                                InvoiceAmount = 0.0M,
                                InvoiceCompany = jalvoTra.Helper.GetCompanyName(item.CompanyId),
                                StartTime = item.Starttime ?? DateTime.MinValue,
                                ToNumber = item.To,
                                InvoiceText = item.ToSubscriber.Remove(0, "Fakturatekst: ".Length),
                                Duration = item.BillSec
                            };

                            mapped.Add(cdr);
                        }

                        // Collapses the calls into one summary row per called number, and that
                        // row's MSISDN is the called number. Later calls for the same number add
                        // their Forbrug as TimeSpans and add their Duration, so "00:01:30" plus
                        // "00:02:45" gives "00:04:15". Every call, including the first one for a
                        // number, is also stored in incomingCallsDict under the called number for
                        // the child view.
                        var dict = new Dictionary<string, MobileCDRDTO>();
                        foreach (var item in mapped)
                        {
                            if (dict.TryGetValue(item.ToNumber, out MobileCDRDTO value))
                            {
                                // existing number: accumulate.
                                value.Forbrug = (TimeSpan.Parse(item.Forbrug) + TimeSpan.Parse(value.Forbrug)).ToString();
                                value.Duration += item.Duration;
                                // The list is newest first, so each later call is older and Min
                                // moves the start back to the oldest call.
                                value.StartTime = new DateTime(Math.Min(value.StartTime.Ticks, item.StartTime.Ticks));
                                incomingCallsDict[item.ToNumber].Add(item);
                            }
                            else
                            {
                                // new one.
                                value = new MobileCDRDTO
                                {
                                    MSISDN = item.ToNumber,
                                    ServiceCode = item.ServiceCode,
                                    Forbrug = item.Forbrug,
                                    InvoiceAmount = item.InvoiceAmount,
                                    InvoiceCompany = item.InvoiceCompany,
                                    Duration = item.Duration,
                                    StartTime = item.StartTime,
                                    InvoiceText = item.InvoiceText
                                };
                                dict.Add(value.MSISDN, value);
                                incomingCallsDict.Add(item.ToNumber, new List<MobileCDRDTO> { item });
                            }
                        }

                        // The summary rows go into a "CDR" table that is merged into the billed
                        // data, so incoming numbers appear as ordinary grid rows grouped by
                        // invoice text.
                        var incomingDataset = dict.Values.ToList().ToDataSet("CDR", true);
                        dsCDR.Merge(incomingDataset);
                    }
                    // The stored expander keys describe rows of the old data, so they are
                    // discarded.
                    hExpandRowState.Clear();
                }
                catch (Exception error)
                {
                    // After the error is shown the method returns, and the grid keeps its previous
                    // binding.
                    jalvoTra.Helper.ShowException(error);
                    return;
                }
                if (dsCDR != null)
                {
                    Grid.DataSource = dsCDR.Tables["CDR"].DefaultView;
                    Grid.Columns["Duration"].IsVisible = false;
                    Grid.Columns["CallTypeGroup"].VisibleInColumnChooser = false;
                    Grid.Columns["CallTypeGroup"].IsVisible = false;
                    Grid.Columns["Forbrug"].TextAlignment = ContentAlignment.MiddleRight;

                    if (dsCDR.Tables["CDR"].Columns.Contains("InvoiceAmount"))
                    {
                        // InvoiceAmount is hidden when Mobile is non-empty and Service starts with
                        // "Fastnet"; otherwise the column is right-aligned with two decimals.
                        if (!string.IsNullOrEmpty(Mobile) & Service.StartsWith("Fastnet"))
                        {
                            Grid.Columns["InvoiceAmount"].IsVisible = false;
                        }
                        else
                        {
                            Grid.Columns["InvoiceAmount"].TextAlignment = ContentAlignment.MiddleRight;
                            Grid.Columns["InvoiceAmount"].FormatString = "{0:N2}";
                        }
                    }
                    Grid.AllowAutoSizeColumns = true;
                    Grid.Columns["InvoiceAmount"].FormatString = "{0:N2}";
                    // Child template on which the cost is based
                    if (incTemp == null)
                    {
                        cTemp = CreateMobileChildTemplate();
                        incTemp = CreateIncomingCallChildTemplate();
                        Grid.Templates.Add(cTemp);
                        Grid.Templates.Add(incTemp);

                        //Setting child table data provider.
                        cTemp.HierarchyDataProvider = new GridViewEventDataProvider(cTemp);
                        incTemp.HierarchyDataProvider = new GridViewEventDataProvider(incTemp);
                    }

                    //Hide specified columns in the master grid
                    var columnNames = Program.HiddenColumns.Split(',');
                    jalvoTra.Helper.HideColumnsAndFieldChooser(Grid.MasterTemplate, columnNames);

                    // Expanding the first group briefly lets BestFitColumns measure its data
                    // cells; the group is then collapsed again.
                    if (Grid.Groups.Count > 0)
                    {
                        Grid.Groups[0].Expand();
                        Grid.BestFitColumns(BestFitColumnMode.AllCells);
                        Grid.Groups[0].Collapse();
                    }

                    // Applies the current main search text to the newly built groups.
                    Search(jalvoTra.RadMain.Instance.SearchText);
                }
            }
            finally
            {
                isDate = true;
                HideWaitForm();
            }
        }
        /// <summary>
        /// Returns null when the client gives no response; otherwise the rows become a table named
        /// "CDR". The showNumber field and the getAllLines flag are passed through unchanged.
        /// </summary>
        private async Task<DataSet> GetDataSource(bool getAllLines = false)
        {
            var response = await client.GetCDRMobileByMonth(jalvoTra.Helper.company.Id,
                int.Parse(drpYear.SelectedItem.Text), drpMonth.SelectedIndex + 1, jalvoTra.RadMain.Instance.SearchText,
                ASearchMobileValue, ASearchServiceCodeValue, showNumber, getAllLines);
            if (response == null)
            {
                return null;
            }

            return response.ToDataSet("CDR", true);
        }

        /// <summary>
        /// Defines the billed-call child view, where each column's name and field name are the
        /// same; the view is read-only, unsorted and cannot be grouped by dragging.
        /// </summary>
        private GridViewTemplate CreateMobileChildTemplate()
        {
            var lineTemplate = new GridViewTemplate();
            lineTemplate.Columns.Add("Starttime", "Start Time", "Starttime");
            lineTemplate.Columns.Add("ToNumber", "To Number", "ToNumber");
            lineTemplate.Columns.Add("DestinationName", "Destination Name", "DestinationName");
            lineTemplate.Columns.Add("Forbrug", "Forbrug", "Forbrug");
            lineTemplate.Columns.Add("InvoiceAmount", "Invoice Amount", "InvoiceAmount");
            lineTemplate.Columns.Add("Operator", "Operator", "Operator");
            lineTemplate.AllowAddNewRow = false;
            lineTemplate.AllowDeleteRow = false;
            lineTemplate.AllowEditRow = false;
            lineTemplate.AllowAutoSizeColumns = true;
            lineTemplate.AllowDragToGroup = false;
            lineTemplate.AutoExpandGroups = false;
            lineTemplate.EnableSorting = false;

            return lineTemplate;
        }
        /// <summary>
        /// Defines the incoming-call child view, which shows only the start time, the masked caller
        /// and the duration text.
        /// </summary>
        private GridViewTemplate CreateIncomingCallChildTemplate()
        {
            var lineTemplate = new GridViewTemplate();
            lineTemplate.Columns.Add("Starttime", "Start Time", "Starttime");
            lineTemplate.Columns.Add("FromNumber", "From Number", "FromNumber");
            lineTemplate.Columns.Add("Forbrug", "Forbrug", "Forbrug");
            lineTemplate.AllowAddNewRow = false;
            lineTemplate.AllowDeleteRow = false;
            lineTemplate.AllowEditRow = false;
            lineTemplate.AllowAutoSizeColumns = true;
            lineTemplate.AllowDragToGroup = false;
            lineTemplate.AutoExpandGroups = false;
            lineTemplate.EnableSorting = false;

            return lineTemplate;
        }
        /// <summary>
        /// Returns the column set of a fresh mobile child template, which CreateDataTable2 uses as
        /// its column source.
        /// </summary>
        List<GridViewDataColumn> Exporting_MobileChildTemplate()
        {
            var gt = CreateMobileChildTemplate();
            return gt.Columns.Cast<GridViewDataColumn>().ToList();
        }
        #endregion

        #region find Data via mobile

        /// <summary>
        /// Uses the same month and filters as GetDataSource but asks for line-level data, with
        /// numbers shown only for the Admin role; returns null when the client returns null.
        /// </summary>
        private async Task<DataSet> GetCDRMobileByRange()
        {
            var response = await client.GetCDRMobileLinesByMonth(jalvoTra.Helper.company.Id,
                int.Parse(drpYear.SelectedItem.Text), drpMonth.SelectedIndex + 1, jalvoTra.RadMain.Instance.SearchText,
                ASearchMobileValue, ASearchServiceCodeValue, Role == "Admin");
            if (response == null)
            {
                return null;
            }

            return response.ToDataSet("CDR", true);
        }

        #endregion

        #region Event
        /// <summary>
        /// Reloads when the year or month changes, unless a load is already running.
        /// </summary>
        private async void drp_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (isDate)
                await RefreshData();

        }
        #endregion

        #region Private Method
        /// <summary>
        /// Returns an empty string when RadProgram is null, when there are no parameters or when
        /// the key is absent.
        /// </summary>
        private string GetAdvanceSearchParameters(string searchFieldName)
        {
            if (RadProgram == null)
            {
                return string.Empty;
            }
            var asp = RadProgram.GetAdvanceSearchParameters();
            if (asp != null && asp.ContainsKey(searchFieldName))
                return !string.IsNullOrWhiteSpace(searchFieldName) ? asp[searchFieldName] : string.Empty;

            return string.Empty;
        }
        #endregion
        #region GridEvent
        /// <summary>
        /// Fills a parent row's child rows when it is expanded. Incoming summary rows use the calls
        /// cached in incomingCallsDict under the row's MSISDN. All other rows are fetched from the
        /// client by number, cleaned service code and month. isDate stays false throughout, so a
        /// refresh cannot replace the data while rows are being built.
        /// </summary>
        private async void Grid_RowSourceNeeded(object sender, GridViewRowSourceNeededEventArgs e)
        {
            try
            {
                isDate = false;
                ShowWaitForm();
                var dataItem = e.ParentRow;
                var MSISDN = dataItem.Cells["MSISDN"].Value.ToString();
                var ServiceCode = dataItem.Cells["ServiceCode"].Value.ToString();
                bool showNumber = Role == "Admin";

                // Removes the last parenthesised part of the service code before the query, so
                // "Data (EU)" becomes "Data"; the closing bracket is searched for from the last
                // opening one.
                if (ServiceCode.Contains("("))
                {
                    var start = ServiceCode.LastIndexOf("(");
                    var end = ServiceCode.IndexOf(")", start);
                    var newServiceCode = ServiceCode.Remove(start, end - start + 1);
                    ServiceCode = newServiceCode.Trim();
                }

                var data = new List<MobileCDRDTO>();
                if (ServiceCode == "Indgående opkald")
                {
                    // The lookup works because an incoming summary row's MSISDN holds the called
                    // number, which is the dictionary key; the cached list is used directly, not
                    // copied.
                    data = incomingCallsDict[MSISDN];
                }
                else
                {
                    try
                    {
                        data = await client.GetCDRMobileLinesByMonth(jalvoTra.Helper.company.Id,
                            int.Parse(drpYear.SelectedItem.Text), drpMonth.SelectedIndex + 1, "", MSISDN,
                            ServiceCode, showNumber);
                    }
                    catch (Exception ex)
                    {
                        jalvoTra.Helper.ShowException(ex);
                        // On a fetch error the handler shows it and returns. The finally block
                        // still restores isDate and hides the wait form, and the parent gets no
                        // child rows.
                        return;
                    }
                }

                // Rows whose service code contains the roam-like-home received text, compared in
                // lower case, are left out of both views.
                var cmis = data.Where(x => !x.ServiceCode.ToLower().Contains("telefoni modtaget roam like home"));
                foreach (var cmi in cmis)
                {
                    GridViewRowInfo gRow;
                    if (ServiceCode == "Indgående opkald")
                    {
                        // Incoming rows go into the second template, where FromNumber shows the
                        // masked caller; start times are converted with ToLocalTime and stored as
                        // text.
                        gRow = Grid.Templates[1].Rows.NewRow();
                        gRow.Cells["Starttime"].Value = cmi.StartTime.ToLocalTime().ToString();
                        gRow.Cells["FromNumber"].Value = cmi.MSISDN;
                        gRow.Cells["Forbrug"].Value = cmi.Forbrug;
                    }
                    else
                    {
                        gRow = Grid.Templates[0].Rows.NewRow();
                        gRow.Cells["Starttime"].Value = cmi.StartTime.ToLocalTime().ToString();
                        gRow.Cells["ToNumber"].Value = cmi.ToNumber;
                        gRow.Cells["DestinationName"].Value = cmi.DestinationName;
                        gRow.Cells["Forbrug"].Value = cmi.Forbrug;
                        // The amount is stored preformatted with two decimals.
                        gRow.Cells["InvoiceAmount"].Value = cmi.InvoiceAmount.ToString("N2");
                        gRow.Cells["Operator"].Value = cmi.Operator;
                    }
                    gRow.AllowResize = true;
                    e.SourceCollection.Add(gRow);
                }

                // When no child rows were added, the parent's key is recorded so the formatter
                // hides its expander, and the row is redrawn to apply that.
                if (e.SourceCollection.Count == 0)
                {
                    hExpandRowState[GetKey(e.ParentRow)] = true;
                    e.ParentRow.InvalidateRow();
                }
                // Sets up the one-time height change in Grid_ChildViewExpanded.
                childRowNeedsSize = true;
                // Billed rows are expanded explicitly, and column widths are then fitted in
                // whichever template received the rows.
                if (ServiceCode != "Indgående opkald")
                {
                    e.ParentRow.IsExpanded = true;
                    Grid.Templates[0].BestFitColumns(BestFitColumnMode.AllCells);
                }
                else
                {
                    Grid.Templates[1].BestFitColumns(BestFitColumnMode.AllCells);
                }
            }
            finally
            {
                isDate = true;
                HideWaitForm();
            }
        }

        /// <summary>
        /// Identifies a parent row by its MSISDN and ServiceCode joined by a space, for example
        /// "12345678 Data".
        /// </summary>
        private string GetKey(GridViewRowInfo parentRow)
        {
            return $"{parentRow.Cells["MSISDN"].Value} {parentRow.Cells["ServiceCode"].Value}";
        }

        private void Grid_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            // For expander cells in data rows, hides the expander of any row recorded as having no
            // child rows and shows it for every other row.
            if (e.CellElement is GridGroupExpanderCellElement element &&
                e.CellElement.RowElement is GridDataRowElement)
            {
                if (hExpandRowState.Count > 0 &&
                    hExpandRowState.ContainsKey(GetKey(e.Row)))
                {
                    element.Expander.Visibility = ElementVisibility.Hidden;
                }
                else
                {
                    element.Expander.Visibility = ElementVisibility.Visible;
                }
            }

            // For the detail cell, hides the tab strip above the child views (the parent of the
            // parent of the first page item) so only one view shows. The page is chosen from the
            // parent's bound data: index 1, the incoming template, when the second column equals
            // the incoming service code, and index 0 otherwise.
            if (e.CellElement is GridDetailViewCellElement)
            {
                var pageView = ((GridDetailViewCellElement)e.CellElement).PageViewElement;
                var pageViewItem = pageView.Items.FirstOrDefault();
                if (pageViewItem?.Parent?.Parent != null)
                {
                    pageViewItem.Parent.Parent.Visibility = ElementVisibility.Collapsed;
                }

                var gridRow = ((GridViewRowInfo)((GridViewDetailsRowInfo)((GridRowElement)e.CellElement.Parent)
                    .Data).Owner).DataBoundItem;
                var table = ((DataRowView)gridRow).Row;
                var type2 = table.ItemArray[1].ToString();
                if (type2 == "Indgående opkald")
                {
                    pageView.SelectedItem = pageView.Items[1]; 
                }
                else
                {
                    pageView.SelectedItem = pageView.Items[0];
                }
            }
        }

        /// <summary>
        /// Expansion is cancelled whenever the parent currently has no child rows.
        /// </summary>
        private void Grid_ChildViewExpanding(object sender, ChildViewExpandingEventArgs e)
        {
            e.Cancel = e.ParentRow.ChildRows.Count == 0;
        }
        #endregion

    }
}
